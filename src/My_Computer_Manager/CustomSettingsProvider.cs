/*
 * Serves as a settings provider for .NET application settings, reading and writing each setting's
 * serialized value through the object Lookup returns for that setting's property, keyed by the
 * setting's name. Reads build fresh, clean values, and writes skip null serialized values.
 */
using System.Configuration;
using System.Windows.Forms;

internal sealed partial class CustomSettingsProvider : SettingsProvider
{
    public CustomSettingsProvider()
    {
    }

    public override string ApplicationName
    {
        get
        {
            return Application.ProductName;
        }

        // Assignments are discarded, so the name always follows Application.ProductName.
        set
        {
        }
    }

    public override string Name
    {
        get
        {
            return f.dn(-1037103852);
        }
    }

    public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config)
    {
        // The name argument is ignored, and the base is initialized under the application name
        // instead.
        base.Initialize(this.ApplicationName, config);
    }

    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
    {
        foreach (SettingsPropertyValue settingsPropertyValue in collection)
        {
            // A value whose serialized form is null is not written, so the value already stored
            // for it stays in place.
            if (settingsPropertyValue.SerializedValue != null)
            {
                this.Lookup(settingsPropertyValue.Property).SetValue(
                    settingsPropertyValue.Name,
                    settingsPropertyValue.SerializedValue);
            }
        }
    }

    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
    {
        SettingsPropertyValueCollection settingsPropertyValueCollection = new SettingsPropertyValueCollection();
        foreach (SettingsProperty settingsProperty in collection)
        {
            SettingsPropertyValue settingsPropertyValue = new SettingsPropertyValue(settingsProperty);
            // Marked clean because the value has just been read from storage and carries no
            // unsaved change.
            settingsPropertyValue.IsDirty = false;
            settingsPropertyValue.SerializedValue = this.Lookup(settingsProperty).GetValue(settingsProperty.Name);

            settingsPropertyValueCollection.Add(settingsPropertyValue);
        }

        return settingsPropertyValueCollection;
    }
}
