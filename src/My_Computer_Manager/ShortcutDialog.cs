using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using My_Computer_Manager.Properties;

namespace My_Computer_Manager
{
    /// <summary>
    /// This is the dialog used for adding or editing shortcuts.
    /// Simply provides a visual interface for getting the fields for
    /// the Shortcut class instance, and error checking.
    /// </summary>
    public partial class ShortcutDialog : Form
    {
        public ShortcutDialog()
        {
            InitializeComponent();
            // Called after InitializeComponent so that every control already exists.
            HelperMethods.FixFonts(this);
        }

        #region Methods

        /// <summary>
        /// Invoked when the form loads on the screen. Used for common functionality including
        /// initializing combo box.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void ShortcutDialog_Load(object sender, EventArgs e)
        {
            // A null ShortcutEdit means add mode. Otherwise the fields are filled from the
            // shortcut being edited.
            if (this.ShortcutEdit == null)
            {
                this.Text = Messages.AddShortcutTitle;
                this.comboBoxShortcutLocation.SelectedIndex = 0; //Set as My Computer.
            }
            else
            {
                this.Text = Messages.EditShortcutTitle;
                this.textBoxName.Text = this.ShortcutEdit.Name;
                this.textBoxLocation.Text = this.ShortcutEdit.Location;
                this.textBoxArguments.Text = this.ShortcutEdit.Arguments;
                this.textBoxIcon.Text = this.ShortcutEdit.Icon;
                this.pictureBoxIcon.Image = this.ShortcutEdit.Image;
                // Index 0 is "My Computer" and 1 is "Control Panel", matching the designer item
                // order. Any place other than MyComputer maps to 1.
                this.comboBoxShortcutLocation.SelectedIndex = this.ShortcutEdit.ShortcutPlace.Equals(Shortcut.ShortcutLocation.MyComputer) ? 0 : 1;
                // Edit mode takes the browse mode from the stored type. In add mode the caller
                // sets FileDialog before showing the form.
                this.FileDialog = this.ShortcutEdit.Type.Equals(Shortcut.FileSystemObject.File);
            }

            NLocalizer.Translator.Translate(this);
        }

        /// <summary>
        /// Sealed so the Text assignment in InitializeComponent, run from the constructor, cannot
        /// reach a derived override.
        /// </summary>
        public sealed override string Text { get { return base.Text; } set { base.Text = value; } }
        /// <summary>
        /// Creates or shows a browsing dialog for files/folders/applications, followed by filling of respective fields.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (this.FileDialog)
            {
                if (this.openFileDialog.ShowDialog().Equals(DialogResult.OK))
                {
                    this.textBoxLocation.Text = this.openFileDialog.FileName;
                    // Picking a file replaces any typed name with the file name without its
                    // extension.
                    this.textBoxName.Text = Path.GetFileNameWithoutExtension(openFileDialog.FileName);
                    string fileExtension = Path.GetExtension(openFileDialog.FileName);
                    // An ".exe" extension, whatever its letter case, skips the registry lookup, so
                    // the file itself is used as the icon source.
                    if (!string.Equals(fileExtension, ".exe", StringComparison.OrdinalIgnoreCase))
                    {
                        string progId = HelperMethods.GetProgID(fileExtension);
                        // The type's DefaultIcon default value gives its icon location. When the
                        // key or its default value is missing, the icon text is left as it was.
                        using (Microsoft.Win32.RegistryKey regKeyIcon = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(string.Format("{0}\\DefaultIcon", progId)))
                            if (regKeyIcon?.GetValue(null) != null)
                            {
                                this.textBoxIcon.Text = regKeyIcon.GetValue(null).ToString();
                            }
                    }

                    // Icon text already present is kept. The chosen file becomes the icon source
                    // only when the box is empty.
                    this.textBoxIcon.Text = !string.IsNullOrEmpty(this.textBoxIcon.Text) ? this.textBoxIcon.Text : this.openFileDialog.FileName;
                    this.pictureBoxIcon.Image = HelperMethods.GetImage(this.textBoxIcon.Text);
                }
            }
            else
            {
                if (this.folderBrowserDialog.ShowDialog().Equals(DialogResult.OK))
                {
                    this.textBoxLocation.Text = this.folderBrowserDialog.SelectedPath;
                    this.textBoxName.Text = HelperMethods.GetDirectoryName(this.folderBrowserDialog.SelectedPath);
                    // Folders get a fixed icon in "path,index" form. The environment variable
                    // stays unexpanded in the text.
                    this.textBoxIcon.Text = @"%SystemRoot%\System32\shell32.dll,4";
                    this.pictureBoxIcon.Image = HelperMethods.GetImage(this.textBoxIcon.Text);
                }
            }
        }

        /// <summary>
        /// Shows a windows dialog (Icon Wizard) for browsing icons, followed by filling of field.
        /// Note the format of textBoxIcon field.
        /// File path or %SystemRoot%\System32\shell32.dll,4 OR %ProgramFiles%\Common Files\microsoft shared\VS7Debug\msdbg2.dll,1
        /// The paths can be environment variables and icon location or index must not be omitted.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonBrowseIcon_Click(object sender, EventArgs e)
        {
            // The current icon text is passed in as the starting selection, and the returned text
            // replaces it.
            this.textBoxIcon.Text = HelperMethods.PickIconDialog(this.textBoxIcon.Text);
            this.pictureBoxIcon.Image = HelperMethods.GetImage(this.textBoxIcon.Text);
        }

        /// <summary>
        /// Error checking in fields and calling of Shortcut class methods to create or edit existing shortcuts.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void buttonAccept_Click(object sender, EventArgs e)
        {
            //Time for some error handling and validation.
            bool hasErrors = false;

            // Whitespace-only text counts as empty, but the untrimmed text is what gets saved.
            if (string.IsNullOrEmpty(this.textBoxName.Text.Trim()))
            {
                this.errorProvider.SetError(this.textBoxName, Messages.EmptyNameError);
                hasErrors = true;
            }
            else
            {
                this.errorProvider.SetError(this.textBoxName, "");
            }

            if (string.IsNullOrEmpty(this.textBoxLocation.Text.Trim()))
            {
                this.errorProvider.SetError(this.textBoxLocation, string.Format(CultureInfo.InvariantCulture, Messages.FileFolderMissing, this.FileDialog ? "file" : "folder"));
                hasErrors = true;
            }
            else
            {
                this.errorProvider.SetError(this.textBoxLocation, "");
            }

            if (string.IsNullOrEmpty(this.textBoxIcon.Text.Trim()))
            {
                this.errorProvider.SetError(this.textBoxIcon, Messages.IconMissing);
                hasErrors = true;
            }
            else
            {
                this.pictureBoxIcon.Image = HelperMethods.GetImage(this.textBoxIcon.Text);
                // The text may have been typed by hand, so the icon is loaded again and a path
                // that yields no image counts as missing.
                hasErrors = hasErrors || this.pictureBoxIcon.Image == null;
                this.errorProvider.SetError(this.textBoxIcon, this.pictureBoxIcon.Image == null ? Messages.IconMissing : ""); //Presence of image check because wrong text may left the image hanging in the air.
            }

            if (hasErrors)
            {
                // None keeps the form open so the user can correct the flagged fields.
                this.DialogResult = DialogResult.None;
                return;
            }

            // Runs only once every check has passed, removing all error icons together.
            this.errorProvider.Clear();

            if (this.ShortcutEdit == null)
            {
                // The Shortcut is built only after validation. ShortcutEdit then holds it for the
                // caller.
                this.ShortcutEdit = new Shortcut
                    {
                        Name = this.textBoxName.Text,
                        Location = this.textBoxLocation.Text,
                        Arguments = this.textBoxArguments.Text,
                        Icon = this.textBoxIcon.Text,
                        ShortcutPlace = this.comboBoxShortcutLocation.SelectedIndex.Equals(0) ? Shortcut.ShortcutLocation.MyComputer : Shortcut.ShortcutLocation.ControlPanel,
                        Type = this.FileDialog ? Shortcut.FileSystemObject.File : Shortcut.FileSystemObject.Folder,
                        Image = this.pictureBoxIcon.Image,
                    };

                this.ShortcutEdit.Create();
            }
            else
            {
                this.ShortcutEdit.Name = this.textBoxName.Text;
                this.ShortcutEdit.Location = this.textBoxLocation.Text;
                this.ShortcutEdit.Arguments = this.textBoxArguments.Text;
                this.ShortcutEdit.Icon = this.textBoxIcon.Text;
                this.ShortcutEdit.ShortcutPlace = this.comboBoxShortcutLocation.SelectedIndex.Equals(0) ? Shortcut.ShortcutLocation.MyComputer : Shortcut.ShortcutLocation.ControlPanel;
                this.ShortcutEdit.Type = this.FileDialog ? Shortcut.FileSystemObject.File : Shortcut.FileSystemObject.Folder;
                this.ShortcutEdit.Image = this.pictureBoxIcon.Image;

                if (!this.ShortcutEdit.Edit())
                {
                    this.DialogResult = DialogResult.Cancel; //An error occurred somewhere during editing.
                    return;
                }
            }

            //Everything done properly, close the form.
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
