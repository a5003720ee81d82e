using System;
using System.Windows.Forms;
using My_Computer_Manager.Properties;
using NLocalizer;

namespace My_Computer_Manager
{
    /// <summary>
    /// The main window. Lists the shortcuts in My Computer and Control Panel, and adds, edits,
    /// removes and exports them.
    /// </summary>
    public partial class FormMain : Form
    {
        public FormMain()
        {
            InitializeComponent();
            // Called after InitializeComponent so that every control already exists.
            HelperMethods.FixFonts(this);
        }

        #region Methods

        /// <summary>
        /// Invoked when the form loads on the screen. Translates the program into the chosen
        /// language, then reads and lists the shortcuts.
        /// </summary>
        /// <param name="sender">The object which fired the event.</param>
        /// <param name="e">The event arguments.</param>
        private void FormMain_Load(object sender, EventArgs e)
        {
            Translator.Translation.CurrentLanguage = Settings.Default.Language;
            Translator.Translate();
            Translator.Translate(this);

            Shortcut.GetShortcuts();
            this.FillList();
        }

        /// <summary>
        /// Shows Shortcut.Shortcuts in the list: the image, the name and where each appears.
        /// </summary>
        private void FillList()
        {
            this.listViewShortcuts.BeginUpdate();
            this.listViewShortcuts.Items.Clear();
            this.imageList.Images.Clear();

            foreach (Shortcut shortcut in Shortcut.Shortcuts)
            {
                this.imageList.Images.Add(shortcut.Image);
                ListViewItem item = new ListViewItem(shortcut.Name, this.imageList.Images.Count - 1) { Tag = shortcut };
                item.SubItems.Add(shortcut.ShortcutPlace.Equals(Shortcut.ShortcutLocation.MyComputer) ? "My Computer" : "Control Panel");
                this.listViewShortcuts.Items.Add(item);
            }

            this.listViewShortcuts.EndUpdate();
        }

        /// <summary>
        /// The shortcut of the selected item, or null when nothing is selected.
        /// </summary>
        private Shortcut SelectedShortcut
        {
            get { return this.listViewShortcuts.SelectedItems.Count > 0 ? (Shortcut)this.listViewShortcuts.SelectedItems[0].Tag : null; }
        }

        /// <summary>
        /// Shows ShortcutDialog, which adds a shortcut when shortcut is null and edits it otherwise,
        /// and lists the change when it returns OK.
        /// </summary>
        /// <param name="fileDialog">Whether a new shortcut is browsed for as a file or a folder.</param>
        /// <param name="shortcut">The shortcut to edit, or null to add one.</param>
        private void ShowShortcutDialog(bool fileDialog, Shortcut shortcut)
        {
            using (ShortcutDialog shortcutDialog = new ShortcutDialog { FileDialog = fileDialog, ShortcutEdit = shortcut })
            {
                if (shortcutDialog.ShowDialog(this).Equals(DialogResult.OK))
                    this.FillList();
            }
        }

        private void toolStripButtonAddFile_Click(object sender, EventArgs e)
        {
            this.ShowShortcutDialog(true, null);
        }

        private void toolStripButtonAddFolder_Click(object sender, EventArgs e)
        {
            this.ShowShortcutDialog(false, null);
        }

        private void toolStripButtonEdit_Click(object sender, EventArgs e)
        {
            // The dialog takes the browse mode from the shortcut's own type.
            if (this.SelectedShortcut != null)
                this.ShowShortcutDialog(false, this.SelectedShortcut);
        }

        private void toolStripButtonRemove_Click(object sender, EventArgs e)
        {
            if (this.SelectedShortcut != null && this.SelectedShortcut.Remove())
                this.FillList();
        }

        private void toolStripButtonExport_Click(object sender, EventArgs e)
        {
            this.SelectedShortcut?.Export();
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            Shortcut.GetShortcuts();
            this.FillList();
        }

        #endregion
    }
}
