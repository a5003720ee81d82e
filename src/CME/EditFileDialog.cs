/*
 * Lets the user edit one file shortcut entry in a modal WinForms dialog. The constructor only
 * stores the entry's values, and FileDialog_Load copies them into the text boxes and sets _xp when
 * the OS major version is 5. Apply (buttonAddFile_Click) checks the path, then the extension when
 * _xp is set, then the icon, and passes the field texts with the stored guid name and location to
 * helpermethods.edit_item. Cancel needs no handler, because its DialogResult and the form's
 * CancelButton close the dialog on a click or on Esc.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CME.Properties;

namespace CME
{
    /// <summary>
    /// Modal editor for one existing file shortcut entry. Values passed to the constructor fill the
    /// fields on Load, and Apply saves them under the same guid name and location.
    /// </summary>
    public class EditFileDialog : Form
    {
        /// <summary>
        /// These values are set once in the constructor and read only by FileDialog_Load. Edits in
        /// the text boxes never flow back into them.
        /// </summary>
        private readonly string _name; 
        private readonly string _command; 
        private readonly string _arguments; 
        private readonly string _icon; 
        private readonly string _location; 
        /// <summary>
        /// The guid name and location are never shown to the user. They pass unchanged to
        /// helpermethods.edit_item, so the saved entry keeps its identity and place.
        /// </summary>
        private readonly string _guidName;
        /// <summary>
        /// This flag stays false until FileDialog_Load runs, and buttonAddFile_Click reads it to
        /// require an .exe path.
        /// </summary>
        bool _xp; 

        private System.ComponentModel.IContainer components;
        private TextBox textBoxPath;
        private Button buttonBrowse;
        private TextBox textBoxName;
        private TextBox textBoxArguments;
        private Label labelName;
        private Label labelPath;
        private Label labelArguments;
        private Button buttonAddFile;
        private Button buttonCancel;
        private OpenFileDialog openFileDialogBrowse;
        private Button buttonBrowseIcon;
        private TextBox textBoxIcon;
        private Label labelIconPath;
        private OpenFileDialog openFileDialogBrowseIcon;

        public EditFileDialog(string guidName, string name, string command, string arguments, string icon, string location)
        {
            // The values are only stored here because the text boxes don't exist until
            // InitializeComponent creates them.
            _location = location;
            _name = name;
            _command = command;
            _arguments = arguments;
            _icon = icon;
            _guidName = guidName;
           
            InitializeComponent();
        }

        private void FileDialog_Load(object sender, EventArgs e)
        {
            textBoxName.Text = _name;
            textBoxPath.Text = _command;
            textBoxArguments.Text = _arguments;
            textBoxIcon.Text = _icon;
            // Only major version 5 turns on XP mode. Later versions keep the default browse filter
            // and accept any file type.
            switch (Environment.OSVersion.Version.Major)
            {
                case 5: //xp
                    {
                        _xp = true;
                        openFileDialogBrowse.Filter = Resources.EditFileDialog_Executable_files_exe;
                        break;
                    }
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialogBrowse.ShowDialog() == DialogResult.OK)
            {
                textBoxPath.Text = openFileDialogBrowse.FileName;
                // Choosing a file replaces any name the user typed with one derived from the new
                // path.
                textBoxName.Text = helpermethods.name_extractor(openFileDialogBrowse.FileName, "file");
            }
        }

        private void buttonAddFile_Click(object sender, EventArgs e)
        {
            // An empty path skips the existence check.
            if (textBoxPath.Text.Trim() != "")
            {
                // File.Exists returns false for a directory, so a folder path is refused as not
                // found.
                if (!File.Exists(textBoxPath.Text.Trim()))
                {
                    MessageBox.Show(Resources.EditFileDialog_Specified_file_not_found, Resources.EditFileDialog_File_not_found,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            
            // This check runs after the existence check, so in XP mode an existing file is still
            // refused unless it ends in .exe. For example, C:\tools\run.bat passes the first check
            // and fails here.
            if (_xp)
            {
                FileInfo fileInfo = new FileInfo(textBoxPath.Text.Trim());
                // Ordinal ignore-case comparison, so ".EXE" and ".exe" are both accepted.
                if (!string.Equals(fileInfo.Extension, ".exe", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show(Resources.EditFileDialog_Specified_file_is_not_allowed, Resources.EditFileDialog_File_not_allowed,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            
            if (textBoxIcon.Text.Trim() != "")
            {
                // Paths into shell32.dll keep the unexpanded %SystemRoot% variable, which
                // File.Exists would not find. A substring match also lets an icon index follow the
                // path.
                if (!textBoxIcon.Text.Trim().Contains(@"%SystemRoot%\System32\shell32.dll") && !File.Exists(textBoxIcon.Text.Trim()))
                {
                    DialogResult dialogResult = MessageBox.Show(Resources.EditFileDialog_Specified_icon_not_found, Resources.EditFileDialog_Icon_not_found,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    // Yes saves the missing icon anyway. No stops before saving.
                    if (dialogResult == DialogResult.No)
                    {
                        return;
                    }
                }
            }
            
            // The fields are saved as typed, not trimmed, although the checks above use trimmed
            // copies.
            helpermethods.edit_item(_guidName, textBoxName.Text, textBoxPath.Text, textBoxArguments.Text, textBoxIcon.Text, _location, "file");
            // Only a click that got this far closes the dialog with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Unlike buttonBrowse_Click, picking an icon changes only the icon box and leaves the name
        /// alone.
        /// </summary>
        private void buttonBrowseIcon_Click(object sender, EventArgs e)
        {
            if (openFileDialogBrowseIcon.ShowDialog() == DialogResult.OK)
            {
                textBoxIcon.Text = openFileDialogBrowseIcon.FileName;
            }
        }

        /// <summary>
        /// The components container is released only when disposing is true, which is when the call
        /// comes from Dispose() rather than from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the Load event and the Click events of Browse,
        /// Apply and Browse Icon. The path browser gets no filter here, while the icon browser
        /// offers .ico files or all files.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFileDialog));
            this.textBoxPath = new TextBox();
            this.buttonBrowse = new Button();
            this.textBoxName = new TextBox();
            this.textBoxArguments = new TextBox();
            this.labelName = new Label();
            this.labelPath = new Label();
            this.labelArguments = new Label();
            this.buttonAddFile = new Button();
            this.buttonCancel = new Button();
            this.openFileDialogBrowse = new OpenFileDialog();
            this.buttonBrowseIcon = new Button();
            this.textBoxIcon = new TextBox();
            this.labelIconPath = new Label();
            this.openFileDialogBrowseIcon = new OpenFileDialog();
            this.SuspendLayout();
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(90, 47);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(275, 23);
            this.textBoxPath.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowse.Image")));
            this.buttonBrowse.Location = new System.Drawing.Point(371, 43);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(114, 31);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(90, 15);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(395, 23);
            this.textBoxName.TabIndex = 2;
            // 
            // textBoxArguments
            // 
            this.textBoxArguments.Location = new System.Drawing.Point(90, 80);
            this.textBoxArguments.Name = "textBoxArguments";
            this.textBoxArguments.Size = new System.Drawing.Size(395, 23);
            this.textBoxArguments.TabIndex = 3;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(15, 18);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(41, 16);
            this.labelName.TabIndex = 4;
            this.labelName.Text = "Name";
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(15, 50);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(33, 16);
            this.labelPath.TabIndex = 5;
            this.labelPath.Text = "Path";
            // 
            // labelArguments
            // 
            this.labelArguments.AutoSize = true;
            this.labelArguments.Location = new System.Drawing.Point(14, 82);
            this.labelArguments.Name = "labelArguments";
            this.labelArguments.Size = new System.Drawing.Size(70, 16);
            this.labelArguments.TabIndex = 6;
            this.labelArguments.Text = "Arguments";
            // 
            // buttonAddFile
            // 
            this.buttonAddFile.Image = ((System.Drawing.Image)(resources.GetObject("buttonAddFile.Image")));
            this.buttonAddFile.Location = new System.Drawing.Point(251, 150);
            this.buttonAddFile.Name = "buttonAddFile";
            this.buttonAddFile.Size = new System.Drawing.Size(114, 31);
            this.buttonAddFile.TabIndex = 7;
            this.buttonAddFile.Text = "Apply";
            this.buttonAddFile.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonAddFile.UseVisualStyleBackColor = true;
            this.buttonAddFile.Click += new EventHandler(this.buttonAddFile_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.Location = new System.Drawing.Point(371, 150);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(114, 31);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonBrowseIcon
            // 
            this.buttonBrowseIcon.Image = ((System.Drawing.Image)(resources.GetObject("buttonBrowseIcon.Image")));
            this.buttonBrowseIcon.Location = new System.Drawing.Point(371, 110);
            this.buttonBrowseIcon.Name = "buttonBrowseIcon";
            this.buttonBrowseIcon.Size = new System.Drawing.Size(114, 31);
            this.buttonBrowseIcon.TabIndex = 11;
            this.buttonBrowseIcon.Text = "Browse Icon";
            this.buttonBrowseIcon.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.buttonBrowseIcon.UseVisualStyleBackColor = true;
            this.buttonBrowseIcon.Click += new EventHandler(this.buttonBrowseIcon_Click);
            // 
            // textBoxIcon
            // 
            this.textBoxIcon.Location = new System.Drawing.Point(90, 114);
            this.textBoxIcon.Name = "textBoxIcon";
            this.textBoxIcon.Size = new System.Drawing.Size(275, 23);
            this.textBoxIcon.TabIndex = 10;
            // 
            // labelIconPath
            // 
            this.labelIconPath.AutoSize = true;
            this.labelIconPath.Location = new System.Drawing.Point(15, 118);
            this.labelIconPath.Name = "labelIconPath";
            this.labelIconPath.Size = new System.Drawing.Size(32, 16);
            this.labelIconPath.TabIndex = 9;
            this.labelIconPath.Text = "Icon";
            // 
            // openFileDialogBrowseIcon
            // 
            this.openFileDialogBrowseIcon.Filter = "Icon files(*.ico)|*.ico|All files|*.*";
            // 
            // EditFileDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(497, 194);
            this.Controls.Add(this.buttonBrowseIcon);
            this.Controls.Add(this.textBoxIcon);
            this.Controls.Add(this.labelIconPath);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAddFile);
            this.Controls.Add(this.labelArguments);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxArguments);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxPath);
            this.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditFileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit File Shortcut";
            this.Load += new EventHandler(this.FileDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
