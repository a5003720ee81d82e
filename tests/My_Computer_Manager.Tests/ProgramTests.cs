using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using My_Computer_Manager.Properties;
using Xunit;

namespace My_Computer_Manager.Tests
{
    public class ProgramTests : IDisposable
    {
        private readonly Seed seed = new Seed();
        private readonly string languages = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");
        private readonly string removedTitle = Messages.ShortcutRemovedTitle;

        public void Dispose()
        {
            Messages.ShortcutRemovedTitle = this.removedTitle;
            NLocalizer.Translator.Translation.CurrentLanguage = null;
            Directory.Delete(this.languages, true);
            this.seed.Dispose();
        }

        [Fact]
        public void DeleteVerbRemovesTheShortcutAndSaysSoInTheChosenLanguage()
        {
            Directory.CreateDirectory(this.languages);
            File.WriteAllLines(Path.Combine(this.languages, "Test.lang"), new[]
            {
                "Messages.ShortcutRemovedTitle=Raccourci supprimé.",
                "ShortcutDialog.labelName=Nom du raccourci",
            });
            // The language is stored as the program's own settings provider stores it.
            var language = new SettingsPropertyValue(Settings.Default.Properties["Language"]) { SerializedValue = "Test" };
            new CustomSettingsProvider().SetPropertyValues(null, new SettingsPropertyValueCollection { language });
            // As when the program starts, no setting has been read yet.
            Settings.Default.Reload();
            string guid = this.seed.Add("Seeded", "\"/tmp/x/tool.exe\" -v");
            string title = null;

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
        }
    }
}
