/*
 * Drives FormMain through its toolbar and list against shortcuts written straight into the
 * registry by Seed, then checks both the listed rows and the registry keys. xUnit builds a new
 * instance of this class for each test, so each test gets its own Seed and its own form. Dispose
 * closes the form and then has Seed delete every key and file the test made. Dialogs that a button
 * opens modally are filled in and accepted through Ui.Answer, which runs them from a timer while
 * the click is still blocked.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace My_Computer_Manager.Tests
{
    public class FormMainTests : IDisposable
    {
        /// <summary>
        /// Built before the form. Its snapshot of the existing namespace GUIDs lets Dispose delete
        /// shortcuts added through the form's dialogs as well as seeded ones.
        /// </summary>
        private readonly Seed seed = new Seed();
        private readonly FormMain form = new FormMain();

        public void Dispose()
        {
            this.form.Dispose();
            this.seed.Dispose();
        }

        /// <summary>
        /// Looked up by control name because the list field is private to FormMain. Find throws
        /// unless exactly one control has that name.
        /// </summary>
        private ListView List => Ui.Find<ListView>(this.form, "listViewShortcuts");

        /// <summary>
        /// Null when no row has that text, which lets tests assert a removal with Assert.Null.
        /// </summary>
        private ListViewItem Item(string name) => this.List.Items.Cast<ListViewItem>().FirstOrDefault(item => item.Text == name);

        /// <summary>
        /// Items is keyed by each item's Name. PerformClick runs the button's Click handler on this
        /// thread before returning.
        /// </summary>
        private void Click(string button) => Ui.Find<ToolStrip>(this.form, "toolStrip").Items[button].PerformClick();

        /// <summary>
        /// Selecting the row is what SelectedShortcut reads in the Edit, Remove and Export
        /// handlers. This throws if the name is not listed.
        /// </summary>
        private void Select(string name) => this.Item(name).Selected = true;

        [Fact]
        public void ListsEachShortcutWithWhereItAppears()
        {
            // One shortcut goes in each namespace, so both results of FillList's second-column
            // choice are checked.
            this.seed.Add("Seeded tool", "\"/tmp/x/tool.exe\" -v", Seed.MyComputer);
            this.seed.Add("Seeded folder", $"explorer.exe /root,\"{this.seed.Folder}\"", Seed.ControlPanel);

            // Show raises Load, which reads the shortcuts and fills the list. Nothing is listed
            // before this.
            this.form.Show();

            Assert.Equal("My Computer", this.Item("Seeded tool").SubItems[1].Text);
            Assert.Equal("Control Panel", this.Item("Seeded folder").SubItems[1].Text);
            // FillList adds one image per shortcut in list order, so the row's ImageIndex points
            // at that shortcut's image.
            Assert.NotNull(this.List.SmallImageList.Images[this.Item("Seeded tool").ImageIndex]);
        }

        [Fact]
        public void RefreshListsShortcutsAddedSinceTheWindowOpened()
        {
            this.form.Show();
            // Added after Load has already read the registry, so only Refresh's second read can
            // list it.
            this.seed.Add("Added later", "\"/tmp/x/tool.exe\" -v");

            this.Click("toolStripButtonRefresh");

            Assert.NotNull(this.Item("Added later"));
        }

        [Fact]
        public void AddFileAddsTheShortcutAndListsIt()
        {
            // An empty file in the test's temporary folder serves as the location. Seed.Dispose
            // deletes it with the folder.
            string file = Path.Combine(this.seed.Folder, "tool.exe");
            File.WriteAllText(file, "");
            this.form.Show();

            // The click blocks in ShowDialog until this step accepts the dialog. FillList then
            // runs because the dialog returned OK.
            Ui.Answer(() => this.Click("toolStripButtonAddFile"), dialog =>
            {
                Ui.Find<TextBox>(dialog, "textBoxName").Text = "Added tool";
                Ui.Find<TextBox>(dialog, "textBoxLocation").Text = file;
                Ui.Find<TextBox>(dialog, "textBoxArguments").Text = "-v";
                Ui.Find<TextBox>(dialog, "textBoxIcon").Text = file;
                Ui.Find<Button>(dialog, "buttonAccept").PerformClick();
            });

            // Single throws if the dialog added no shortcut with this name, or more than one.
            Shortcut added = Shortcut.Shortcuts.Single(shortcut => shortcut.Name == "Added tool");
            Assert.NotNull(this.Item("Added tool"));
            using (var clsid = Seed.Clsid(added.GUID))
                Assert.Equal($"\"{file}\" -v", clsid.OpenSubKey(@"Shell\open\command").GetValue(null));
            // No place was chosen in the dialog, and the shortcut landed in the My Computer
            // namespace.
            Assert.NotNull(Seed.NameSpace(Seed.MyComputer, added.GUID));
        }

        [Fact]
        public void AddFolderAddsAFolderShortcut()
        {
            this.form.Show();

            Ui.Answer(() => this.Click("toolStripButtonAddFolder"), dialog =>
            {
                Ui.Find<TextBox>(dialog, "textBoxName").Text = "Added folder";
                Ui.Find<TextBox>(dialog, "textBoxLocation").Text = this.seed.Folder;
                Ui.Find<TextBox>(dialog, "textBoxIcon").Text = @"%SystemRoot%\System32\shell32.dll,4";
                Ui.Find<Button>(dialog, "buttonAccept").PerformClick();
            });

            Shortcut added = Shortcut.Shortcuts.Single(shortcut => shortcut.Name == "Added folder");
            Assert.Equal(Shortcut.FileSystemObject.Folder, added.Type);
            using (var clsid = Seed.Clsid(added.GUID))
                Assert.Equal($"explorer.exe /root,\"{this.seed.Folder}\"", clsid.OpenSubKey(@"Shell\open\command").GetValue(null));
        }

        [Fact]
        public void EditRenamesTheShortcutAndMovesItToControlPanel()
        {
            // Seed.Add puts the shortcut under My Computer unless a place is given.
            string guid = this.seed.Add("Seeded tool", "\"/tmp/x/tool.exe\" -v");
            this.form.Show();
            this.Select("Seeded tool");

            Ui.Answer(() => this.Click("toolStripButtonEdit"), dialog =>
            {
                Ui.Find<TextBox>(dialog, "textBoxName").Text = "Renamed tool";
                Ui.Find<TextBox>(dialog, "textBoxIcon").Text = @"%SystemRoot%\System32\shell32.dll,4";
                // Index 1 moves the shortcut to Control Panel. The asserts below show the GUID
                // stays the same while its namespace key moves.
                Ui.Find<ComboBox>(dialog, "comboBoxShortcutLocation").SelectedIndex = 1;
                Ui.Find<Button>(dialog, "buttonAccept").PerformClick();
            });

            Assert.Equal("Control Panel", this.Item("Renamed tool").SubItems[1].Text);
            using (var clsid = Seed.Clsid(guid))
                Assert.Equal("Renamed tool", clsid.GetValue(null));
            Assert.Null(Seed.NameSpace(Seed.MyComputer, guid));
            Assert.NotNull(Seed.NameSpace(Seed.ControlPanel, guid));
        }

        [Fact]
        public void RemoveDeletesTheSelectedShortcut()
        {
            string guid = this.seed.Add("Seeded tool", "\"/tmp/x/tool.exe\" -v");
            this.form.Show();
            this.Select("Seeded tool");

            // FillList runs only when Remove reports success. The asserts check that the row, the
            // CLSID key and the namespace key are all gone.
            this.Click("toolStripButtonRemove");

            Assert.Null(this.Item("Seeded tool"));
            // Clsid returns null here because OpenSubKey gives null for a key that no longer
            // exists.
            Assert.Null(Seed.Clsid(guid));
            Assert.Null(Seed.NameSpace(Seed.MyComputer, guid));
        }

        [Fact]
        public void ExportWritesTheClsidAndNameSpaceKeysToTheChosenFile()
        {
            // regedit.exe, the stand-in that Export runs, is built next to the tests.
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + ":" + Environment.GetEnvironmentVariable("PATH"));
            string guid = this.seed.Add("Seeded tool", "\"/tmp/x/tool.exe\" -v");
            string file = Path.Combine(this.seed.Folder, "export.reg");
            this.form.Show();
            this.Select("Seeded tool");

            // The save dialog's controls are found by kind and caption, not by name: the editable
            // combo box takes the path and the button captioned Save confirms it.
            Ui.Answer(() => this.Click("toolStripButtonExport"), dialog =>
            {
                Ui.Find<ComboBox>(dialog, box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                Ui.Find<Button>(dialog, button => button.Text == "Save").PerformClick();
            });

            // The exported file is read as UTF-16. Assert.Single checks that exactly one line is
            // the header, so a second export appended to the file would fail here.
            string[] lines = File.ReadAllLines(file, Encoding.Unicode);
            Assert.Single(lines, "Windows Registry Editor Version 5.00");
            // Compared without regard to case, since key paths can differ only in case, e.g. Seed
            // writes CLSID while the expected line says clsid. Quotes inside a value appear
            // escaped as \".
            Assert.Equal(new[]
            {
                "Windows Registry Editor Version 5.00",
                "",
                $"[HKEY_CLASSES_ROOT\\clsid\\{guid}]",
                "@=\"Seeded tool\"",
                "",
                $"[HKEY_CLASSES_ROOT\\clsid\\{guid}\\shell]",
                "",
                $"[HKEY_CLASSES_ROOT\\clsid\\{guid}\\shell\\open]",
                "",
                $"[HKEY_CLASSES_ROOT\\clsid\\{guid}\\shell\\open\\command]",
                "@=\"\\\"/tmp/x/tool.exe\\\" -v\"",
                "",
                $"[HKEY_LOCAL_MACHINE\\software\\microsoft\\windows\\currentversion\\explorer\\mycomputer\\namespace\\{guid}]",
                "",
            }, lines, StringComparer.OrdinalIgnoreCase);
        }

        [Fact]
        public void EditRemoveAndExportDoNothingWithoutASelection()
        {
            // No row is selected, so SelectedShortcut is null in all three handlers.
            string guid = this.seed.Add("Seeded tool", "\"/tmp/x/tool.exe\" -v");
            this.form.Show();

            this.Click("toolStripButtonEdit");
            this.Click("toolStripButtonRemove");
            this.Click("toolStripButtonExport");

            // No modal window opened, and the seeded row and CLSID key are both still there.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), open => open.Modal);
            Assert.NotNull(this.Item("Seeded tool"));
            Assert.NotNull(Seed.Clsid(guid));
        }
    }
}
