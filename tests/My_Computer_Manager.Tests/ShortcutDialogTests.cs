/*
 * Drives a ShortcutDialog through its controls and checks what it flags, writes to the registry
 * and shows. Each test gets a fresh Seed, which supplies the temporary Folder and the CLSID
 * lookup, and a fresh dialog with FileDialog set. The constructor loads the shortcut list from the
 * registry before any test touches the dialog. Modal windows are handled through Ui.Answer, which
 * receives the action that opens them and one handler for each window the test expects to deal
 * with.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace My_Computer_Manager.Tests
{
    public class ShortcutDialogTests : IDisposable
    {
        private readonly Seed seed = new Seed();
        private readonly ShortcutDialog dialog = new ShortcutDialog { FileDialog = true };

        /// <summary>
        /// Fills Shortcut.Shortcuts from the current registry so the dialog starts from the seeded
        /// state.
        /// </summary>
        public ShortcutDialogTests() => Shortcut.GetShortcuts();

        public void Dispose()
        {
            this.dialog.Dispose();
            this.seed.Dispose();
        }

        /// <summary>
        /// Looks a text box up by its control name inside the dialog rather than through a field.
        /// </summary>
        private TextBox Box(string name) => Ui.Find<TextBox>(this.dialog, name);

        [Fact]
        public void AcceptKeepsTheDialogOpenWhileAFieldIsFlaggedAndAddsOnceAllAreGiven()
        {
            // The error provider is private, so reflection reads it to check the message set on
            // each field.
            var errorProvider = (ErrorProvider)typeof(ShortcutDialog)
                .GetField("errorProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.dialog);
            string[] flags = null;
            DialogResult result = DialogResult.None;

            Ui.Answer(() => result = this.dialog.ShowDialog(),
                empty => this.dialog.buttonAccept.PerformClick(),
                flagged =>
                {
                    // Read in the order name, location, icon, which is the order of the expected
                    // messages in the first assertion.
                    flags = new[] { "textBoxName", "textBoxLocation", "textBoxIcon" }.Select(box => errorProvider.GetError(this.Box(box))).ToArray();
                    this.Box("textBoxName").Text = "Added";
                    this.Box("textBoxLocation").Text = System.IO.Path.Combine(this.seed.Folder, "tool.exe");
                    this.Box("textBoxIcon").Text = "icon.dll,1";
                    this.dialog.buttonAccept.PerformClick();
                });

            // The location message is compared as a literal string, while the other two come from
            // Messages.
            Assert.Equal(new[] { Messages.EmptyNameError, "Provide location of file on your hard drive.", Messages.IconMissing }, flags);
            Assert.Equal(DialogResult.OK, result);
            // A CLSID key for the edited shortcut's GUID shows the second click wrote the
            // shortcut, not just closed the dialog.
            Assert.NotNull(Seed.Clsid(this.dialog.ShortcutEdit.GUID));
        }

        [Fact]
        public void BrowseTakesTheNameOfTheChosenFileAndItAsTheIconWhenItsTypeHasNone()
        {
            // An empty file with an extension that only this test registers, so its type is known
            // exactly.
            string file = System.IO.Path.Combine(this.seed.Folder, "page.mcmbare");
            System.IO.File.WriteAllText(file, "");
            // The type's DefaultIcon key is there, with no value in it.
            Registry.ClassesRoot.CreateSubKey(".mcmbare").SetValue("", "mcmbare.file");
            // Only the existence of the DefaultIcon key matters here, so it is closed at once
            // without a value.
            Registry.ClassesRoot.CreateSubKey(@"mcmbare.file\DefaultIcon").Close();
            // Shown modeless so Browse can open its file dialog on top of it.
            this.dialog.Show();

            try
            {
                Ui.Answer(() => this.dialog.buttonBrowse.PerformClick(), files =>
                {
                    // The file name box is the one editable combo box in the file dialog.
                    Ui.Find<ComboBox>(files, box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    Ui.Find<Button>(files, button => button.Text == "Open").PerformClick();
                });
            }
            finally
            {
                // Runs even if the file dialog handling fails, so the made-up type does not stay
                // registered.
                Registry.ClassesRoot.DeleteSubKeyTree(".mcmbare");
                Registry.ClassesRoot.DeleteSubKeyTree("mcmbare.file");
            }

            // The name drops the extension: "page.mcmbare" gives "page".
            Assert.Equal("page", this.Box("textBoxName").Text);
            // With no icon value for the type, the full path of the chosen file becomes the icon.
            Assert.Equal(file, this.Box("textBoxIcon").Text);
        }

        [Theory]
        [InlineData("", "{System}\\shell32.dll,0")]
        [InlineData("x.dll,3", "x.dll,3")]
        public void BrowseIconGivesBackTheIconThatThePickerKeeps(string typed, string expected)
        {
            // The picker is the shell32 stand-in built next to the program, which keeps what it is given.
            this.dialog.Show();
            this.Box("textBoxIcon").Text = typed;

            // An empty box gives "shell32.dll,0" from the system folder, and "x.dll,3" comes back
            // unchanged.
            this.dialog.buttonBrowseIcon.PerformClick();

            Assert.Equal(expected.Replace("{System}", Environment.GetFolderPath(Environment.SpecialFolder.System)), this.Box("textBoxIcon").Text);
            // Picking an icon also loads an image into the preview.
            Assert.NotNull(Ui.Find<PictureBox>(this.dialog, "pictureBoxIcon").Image);
        }
    }
}
