/*
 * Runs Program.Main with a shortcut's GUID as its only argument. Checks that Main deletes that
 * shortcut and shows its message in a language stored through the program's own settings provider.
 * The test writes a language file under Languages beside the test binaries, where the translator
 * looks. Afterwards it checks translated text on a new ShortcutDialog and FormMain. Dispose
 * restores the translated static string, clears the translator's language, deletes the folder, and
 * restores or removes the user's Language registry value.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using My_Computer_Manager.Properties;
using Xunit;

namespace My_Computer_Manager.Tests
{
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// The key that CustomSettingsProvider.Lookup opens: Software, then the company name, then
        /// the application name.
        /// </summary>
        private const string SettingsKey = @"Software\ZalroVia\My Computer Manager";
        private readonly Seed seed = new Seed();
        private readonly string languages = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
        /// <summary>
        /// Translator.Translate overwrites this public static field for every later test, so the
        /// original is kept here and put back in Dispose.
        /// </summary>
        private readonly string removedTitle = Messages.ShortcutRemovedTitle;
        // The user's own language setting, which the test overwrites and Dispose puts back.
        private readonly object language = Registry.GetValue(@"HKEY_CURRENT_USER\" + SettingsKey, "Language", null);

        public void Dispose()
        {
            Messages.ShortcutRemovedTitle = this.removedTitle;
            // With no current language, Lines yields nothing, so any later translation does
            // nothing.
            NLocalizer.Translator.Translation.CurrentLanguage = null;
            Directory.Delete(this.languages, true);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                if (this.language == null)
                    key.DeleteValue("Language", false);
                else
                    key.SetValue("Language", this.language);
            this.seed.Dispose();
        }

        [Fact]
        public void DeleteVerbRemovesTheShortcutAndSaysSoInTheChosenLanguage()
        {
            Directory.CreateDirectory(this.languages);
            // Lines splits each line at the last dot before '=', so "ShortcutDialog.labelName=Nom
            // du raccourci" becomes { ShortcutDialog, labelName, Nom du raccourci }.
            File.WriteAllLines(Path.Combine(this.languages, "Test.lang"), new[]
            {
                "Messages.ShortcutRemovedTitle=Raccourci supprimé.",
                "ShortcutDialog.labelName=Nom du raccourci",
                "FormMain.toolStripButtonAddFile=Ajouter fichier",
            });
            // The language is stored as the program's own settings provider stores it.
            var language = new SettingsPropertyValue(Settings.Default.Properties["Language"]) { SerializedValue = "Test" };
            new CustomSettingsProvider().SetPropertyValues(null, new SettingsPropertyValueCollection { language });
            // As when the program starts, no setting has been read yet.
            Settings.Default.Reload();
            string guid = this.seed.Add("Seeded", "\"/tmp/x/tool.exe\" -v");
            string title = null;

            // Main is non-public and static, so it is invoked by reflection. The step records the
            // title of the modal window Main opens, and a later tick closes that window.
            Ui.Answer(
                () => typeof(Program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new[] { guid } }),
                message => title = message.Text);

            Assert.Equal("Raccourci supprimé.", title);
            Assert.Null(Seed.Clsid(guid));
            Assert.Null(Seed.NameSpace(Seed.MyComputer, guid));
            using (var dialog = new ShortcutDialog())
            {
                dialog.Show();
                Assert.Equal("Nom du raccourci", dialog.labelName.Text);
            }
            using (var form = new FormMain())
            {
                form.Show();
                // FormMain_Load loads the language from Settings and calls Translate(this), which
                // sets this button's Text through the field of the same name.
                Assert.Equal("Ajouter fichier", Ui.Find<ToolStrip>(form, "toolStrip").Items["toolStripButtonAddFile"].Text);
            }
        }
    }
}
