namespace My_Computer_Manager
{
    partial class ShortcutDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelLocation = new System.Windows.Forms.Label();
            this.textBoxLocation = new System.Windows.Forms.TextBox();
            this.labelArguments = new System.Windows.Forms.Label();
            this.textBoxArguments = new System.Windows.Forms.TextBox();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.textBoxIcon = new System.Windows.Forms.TextBox();
            this.labelIcon = new System.Windows.Forms.Label();
            this.comboBoxShortcutLocation = new System.Windows.Forms.ComboBox();
            this.labelShortcutLocation = new System.Windows.Forms.Label();
            this.buttonBrowseIcon = new System.Windows.Forms.Button();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 9);
            this.labelName.MaximumSize = new System.Drawing.Size(312, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(312, 30);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Type the name of the shortcut,  this is what will appear in My Computer or Contro" +
    "l Panel.";
            // 
            // textBoxName
            // 
            this.errorProvider.SetIconPadding(this.textBoxName, 2);
            this.textBoxName.Location = new System.Drawing.Point(15, 52);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(310, 21);
            this.textBoxName.TabIndex = 1;
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(12, 76);
            this.labelLocation.MaximumSize = new System.Drawing.Size(314, 0);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(302, 30);
            this.labelLocation.TabIndex = 2;
            this.labelLocation.Text = "Choose the location of application or script to carry out the action associated " +
    "with this shortcut.";
            // 
            // textBoxLocation
            // 
            this.errorProvider.SetIconPadding(this.textBoxLocation, 2);
            this.textBoxLocation.Location = new System.Drawing.Point(15, 118);
            this.textBoxLocation.Name = "textBoxLocation";
            this.textBoxLocation.Size = new System.Drawing.Size(200, 21);
            this.textBoxLocation.TabIndex = 3;
            // 
            // labelArguments
            // 
            this.labelArguments.AutoSize = true;
            this.labelArguments.Location = new System.Drawing.Point(15, 146);
            this.labelArguments.MaximumSize = new System.Drawing.Size(314, 0);
            this.labelArguments.Name = "labelArguments";
            this.labelArguments.Size = new System.Drawing.Size(306, 45);
            this.labelArguments.TabIndex = 5;
            this.labelArguments.Text = "Type the command line arguments pass to the application or script; Include \"%1\" " +
    "(with quotes) to pass the location of file.";
            // 
            // textBoxArguments
            // 
            this.textBoxArguments.Location = new System.Drawing.Point(15, 204);
            this.textBoxArguments.Name = "textBoxArguments";
            this.textBoxArguments.Size = new System.Drawing.Size(310, 21);
            this.textBoxArguments.TabIndex = 6;
            // 
            // buttonAccept
            // 
            this.buttonAccept.Location = new System.Drawing.Point(144, 392);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(88, 30);
            this.buttonAccept.TabIndex = 7;
            this.buttonAccept.Text = "Accept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(238, 392);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 30);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxIcon
            // 
            this.errorProvider.SetIconPadding(this.textBoxIcon, 2);
            this.textBoxIcon.Location = new System.Drawing.Point(15, 304);
            this.textBoxIcon.Name = "textBoxIcon";
            this.textBoxIcon.Size = new System.Drawing.Size(310, 21);
            this.textBoxIcon.TabIndex = 12;
            // 
            // labelIcon
            // 
            this.labelIcon.AutoSize = true;
            this.labelIcon.Location = new System.Drawing.Point(14, 234);
            this.labelIcon.MaximumSize = new System.Drawing.Size(314, 0);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(249, 15);
            this.labelIcon.TabIndex = 9;
            this.labelIcon.Text = "Browse for icon associated with this shortcut.";
            // 
            // comboBoxShortcutLocation
            // 
            this.comboBoxShortcutLocation.FormattingEnabled = true;
            this.comboBoxShortcutLocation.Items.AddRange(new object[] {
            "My Computer",
            "Control Panel"});
            this.comboBoxShortcutLocation.Location = new System.Drawing.Point(15, 363);
            this.comboBoxShortcutLocation.Name = "comboBoxShortcutLocation";
            this.comboBoxShortcutLocation.Size = new System.Drawing.Size(310, 23);
            this.comboBoxShortcutLocation.TabIndex = 13;
            // 
            // labelShortcutLocation
            // 
            this.labelShortcutLocation.AutoSize = true;
            this.labelShortcutLocation.Location = new System.Drawing.Point(12, 337);
            this.labelShortcutLocation.MaximumSize = new System.Drawing.Size(314, 0);
            this.labelShortcutLocation.Name = "labelShortcutLocation";
            this.labelShortcutLocation.Size = new System.Drawing.Size(203, 15);
            this.labelShortcutLocation.TabIndex = 14;
            this.labelShortcutLocation.Text = "Location where shortcut will appear.";
            // 
            // buttonBrowseIcon
            // 
            this.buttonBrowseIcon.Image = global::My_Computer_Manager.Properties.Resources.folder_explore;
            this.buttonBrowseIcon.Location = new System.Drawing.Point(53, 263);
            this.buttonBrowseIcon.Name = "buttonBrowseIcon";
            this.buttonBrowseIcon.Size = new System.Drawing.Size(87, 31);
            this.buttonBrowseIcon.TabIndex = 11;
            this.buttonBrowseIcon.Text = "Browse";
            this.buttonBrowseIcon.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonBrowseIcon.UseVisualStyleBackColor = true;
            this.buttonBrowseIcon.Click += new System.EventHandler(this.buttonBrowseIcon_Click);
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(15, 263);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxIcon.TabIndex = 10;
            this.pictureBoxIcon.TabStop = false;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Image = global::My_Computer_Manager.Properties.Resources.folder_explore;
            this.buttonBrowse.Location = new System.Drawing.Point(238, 113);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(87, 31);
            this.buttonBrowse.TabIndex = 4;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ShortcutDialog
            // 
            this.AcceptButton = this.buttonAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(348, 434);
            this.Controls.Add(this.labelShortcutLocation);
            this.Controls.Add(this.comboBoxShortcutLocation);
            this.Controls.Add(this.textBoxIcon);
            this.Controls.Add(this.buttonBrowseIcon);
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.labelIcon);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.textBoxArguments);
            this.Controls.Add(this.labelArguments);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxLocation);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShortcutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add or Edit Command";
            this.Load += new System.EventHandler(this.ShortcutDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public bool FileDialog;
        public Shortcut ShortcutEdit;
        public System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        public System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.TextBox textBoxLocation;
        public System.Windows.Forms.Button buttonBrowse;
        public System.Windows.Forms.Label labelArguments;
        private System.Windows.Forms.TextBox textBoxArguments;
        public System.Windows.Forms.Button buttonAccept;
        public System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.TextBox textBoxIcon;
        public System.Windows.Forms.Button buttonBrowseIcon;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        public System.Windows.Forms.Label labelIcon;
        private System.Windows.Forms.ComboBox comboBoxShortcutLocation;
        public System.Windows.Forms.Label labelShortcutLocation;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
