using System.Configuration;
using System.Windows.Forms;
using Microsoft.Win32;

internal sealed partial class CustomSettingsProvider
{
    /// <summary>
    /// Every setting is a value of HKEY_CURRENT_USER\Software\&lt;company&gt;\&lt;product&gt;; the key is
    /// created when it is missing.
    /// </summary>
    private RegistryKey Lookup(SettingsProperty property)
    {
        return Registry.CurrentUser.CreateSubKey($"Software\\{Application.CompanyName}\\{this.ApplicationName}");
    }
}
