/*
 * Tests Shortcut against the registry: GetShortcuts reading CLSID entries that Seed.Add writes,
 * Create writing a whole entry, Edit moving it between namespaces, and Remove and RemoveShortcut
 * deleting it. Each test starts with a Seed whose temporary folder holds an empty tool.exe and
 * notes.txt, which serve as file targets. Read reloads the list on every call, so it always
 * reflects the registry at that moment. Seed.Clsid and Seed.NameSpace give back null when a key is
 * absent, which the removal tests rely on.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace My_Computer_Manager.Tests
{
    public class ShortcutTests : IDisposable
    {
        private readonly Seed seed = new Seed();

        public ShortcutTests()
        {
            File.WriteAllText(this.Path("tool.exe"), "");
            File.WriteAllText(this.Path("notes.txt"), "");
        }

        public void Dispose() => this.seed.Dispose();

        private string Path(string name) => System.IO.Path.Combine(this.seed.Folder, name);

        /// <summary>
        /// Lets the constant InlineData name the temporary folder through the "{folder}"
        /// placeholder.
        /// </summary>
        private string Fill(string text) => text.Replace("{folder}", this.seed.Folder);

        private static Shortcut Read(string guid)
        {
            // Reloads first, so a shortcut seeded or changed after the last load is seen;
            // SingleOrDefault gives null when the GUID is absent.
            Shortcut.GetShortcuts();
            return Shortcut.Shortcuts.SingleOrDefault(shortcut => shortcut.GUID == guid);
        }

        /// <summary>
        /// Four command forms: a quoted path with arguments, a quoted path alone, explorer.exe
        /// /root with a quoted folder, and an unquoted path. For example, "\"{folder}/tool.exe\"
        /// -v" splits into the path and "-v" as a File.
        /// </summary>
        [Theory]
        [InlineData("\"{folder}/tool.exe\" -v", "{folder}/tool.exe", "-v", Shortcut.FileSystemObject.File)]
        [InlineData("\"{folder}/tool.exe\"", "{folder}/tool.exe", "", Shortcut.FileSystemObject.File)]
        [InlineData("explorer.exe /root,\"{folder}\"", "{folder}", "", Shortcut.FileSystemObject.Folder)]
        [InlineData("{folder}/tool.exe", "{folder}/tool.exe", "", Shortcut.FileSystemObject.File)]
        public void GetShortcutsReadsEachCommandForm(string command, string location, string arguments, Shortcut.FileSystemObject type)
        {
            Shortcut shortcut = Read(this.seed.Add("Seeded", this.Fill(command)));

            Assert.Equal(this.Fill(location), shortcut.Location);
            Assert.Equal(arguments, shortcut.Arguments);
            Assert.Equal(type, shortcut.Type);
        }

        [Fact]
        public void GetShortcutsLeavesOutEntriesWithoutANameOrAnOpenCommand()
        {
            // One entry lacks a name and the other an open command; neither should come back from
            // the list.
            string nameless = this.seed.Add(null, "\"/tmp/x/tool.exe\" -v");
            string commandless = this.seed.Add("Seeded", null);

            Assert.Null(Read(nameless));
            Assert.Null(Read(commandless));
        }

        /// <summary>
        /// The .exe is written as a direct command, quoted only when it has arguments, while the
        /// .txt file and the folder are opened through explorer.exe /root.
        /// </summary>
        [Theory]
        [InlineData(Shortcut.FileSystemObject.File, "{folder}/tool.exe", "-v", "\"{folder}/tool.exe\" -v")]
        [InlineData(Shortcut.FileSystemObject.File, "{folder}/tool.exe", "", "{folder}/tool.exe")]
        [InlineData(Shortcut.FileSystemObject.File, "{folder}/notes.txt", "", "explorer.exe /root,\"{folder}/notes.txt\"")]
        [InlineData(Shortcut.FileSystemObject.Folder, "{folder}", "", "explorer.exe /root,\"{folder}\"")]
        public void CreateWritesTheWholeShortcutWithTheCommandForItsTarget(Shortcut.FileSystemObject type, string location, string arguments, string command)
        {
            // Loaded first so the list exists for Create to add the new shortcut to, as the final
            // assertion checks.
            Shortcut.GetShortcuts();
            var shortcut = new Shortcut { Name = "Created", Location = this.Fill(location), Arguments = arguments, Icon = "icon.dll,1", Type = type, ShortcutPlace = Shortcut.ShortcutLocation.ControlPanel };

            shortcut.Create();

            // Create copies the program here; the delete verb runs that copy with the shortcut's
            // GUID.
            string copy = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "ZalroVia", "My Computer Manager", "My Computer Manager.exe");
            Assert.True(File.Exists(copy));
            using (RegistryKey clsid = Seed.Clsid(shortcut.GUID))
            {
                Assert.Equal("Created", clsid.GetValue(null));
                Assert.Equal("icon.dll,1", clsid.OpenSubKey("DefaultIcon").GetValue(null));
                Assert.Equal("shell32.dll", clsid.OpenSubKey("InProcServer32").GetValue(null));
                Assert.Equal("Apartment", clsid.OpenSubKey("InProcServer32").GetValue("ThreadingModel"));
                Assert.Equal(this.Fill(command), clsid.OpenSubKey(@"Shell\open\command").GetValue(null));
                Assert.Equal("Open", clsid.OpenSubKey(@"Shell\open").GetValue(null));
                Assert.Equal("Delete", clsid.OpenSubKey(@"Shell\delete").GetValue(null));
                Assert.Equal($"\"{copy}\" {shortcut.GUID}", clsid.OpenSubKey(@"Shell\delete\command").GetValue(null));
                // Attribute must be a DWORD holding 0, not a string.
                Assert.Equal(RegistryValueKind.DWord, clsid.OpenSubKey("ShellFolder").GetValueKind("Attribute"));
                Assert.Equal(0, clsid.OpenSubKey("ShellFolder").GetValue("Attribute"));
            }
            // ShortcutPlace ControlPanel puts the GUID under the Control Panel namespace.
            Assert.NotNull(Seed.NameSpace(Seed.ControlPanel, shortcut.GUID));
            Assert.Contains(shortcut, Shortcut.Shortcuts);
        }

        [Theory]
        [InlineData(Shortcut.FileSystemObject.File, "{folder}/page.mcmtest", "types.dll,2")]
        // A type whose DefaultIcon key has no value, and a type that is not registered.
        [InlineData(Shortcut.FileSystemObject.File, "{folder}/page.mcmbare", "{folder}/page.mcmbare")]
        [InlineData(Shortcut.FileSystemObject.File, "{folder}/page.mcmnone", "{folder}/page.mcmnone")]
        [InlineData(Shortcut.FileSystemObject.Folder, "{folder}", "%SystemRoot%\\System32\\shell32.dll,4")]
        public void CreateGivesAShortcutWithoutAnIconTheIconOfItsType(Shortcut.FileSystemObject type, string location, string icon)
        {
            // Three cases of file type: .mcmtest has an icon, .mcmbare has an empty DefaultIcon
            // key, and .mcmnone is not registered at all.
            Registry.ClassesRoot.CreateSubKey(".mcmtest").SetValue("", "mcmtest.file");
            Registry.ClassesRoot.CreateSubKey(@"mcmtest.file\DefaultIcon").SetValue("", "types.dll,2");
            Registry.ClassesRoot.CreateSubKey(".mcmbare").SetValue("", "mcmbare.file");
            Registry.ClassesRoot.CreateSubKey(@"mcmbare.file\DefaultIcon").Close();
            Shortcut.GetShortcuts();
            // No Icon is given, so Create has to pick one; no ShortcutPlace is set either.
            var shortcut = new Shortcut { Name = "Created", Location = this.Fill(location), Arguments = "", Type = type };

            try
            {
                shortcut.Create();
                // Looking up the icon of an unregistered type must not register it.
                Assert.Null(Registry.ClassesRoot.OpenSubKey(".mcmnone"));
            }
            finally
            {
                // With false, a key that is already missing does not throw, so every case can
                // clean up the same list.
                foreach (string key in new[] { ".mcmtest", "mcmtest.file", ".mcmbare", "mcmbare.file", ".mcmnone" })
                    Registry.ClassesRoot.DeleteSubKeyTree(key, false);
            }

            // types.dll,2 comes from the registered type, both types without an icon fall back to
            // the file's own path, and a folder gets shell32.dll,4.
            using (RegistryKey clsid = Seed.Clsid(shortcut.GUID))
                Assert.Equal(this.Fill(icon), clsid.OpenSubKey("DefaultIcon").GetValue(null));
        }

        [Fact]
        public void EditMovesAControlPanelShortcutBackToMyComputer()
        {
            // Seeded under the Control Panel with an explorer.exe folder command.
            Shortcut shortcut = Read(this.seed.Add("Seeded", $"explorer.exe /root,\"{this.seed.Folder}\"", Seed.ControlPanel));
            shortcut.ShortcutPlace = Shortcut.ShortcutLocation.MyComputer;

            Assert.True(shortcut.Edit());

            // The GUID has to move, not be copied: it is under My Computer only.
            Assert.NotNull(Seed.NameSpace(Seed.MyComputer, shortcut.GUID));
            Assert.Null(Seed.NameSpace(Seed.ControlPanel, shortcut.GUID));
        }

        [Fact]
        public void RemoveOfAShortcutWhoseKeysAreGoneSaysSoAndKeepsIt()
        {
            string guid = this.seed.Add("Seeded", "\"/tmp/x/tool.exe\" -v");
            Shortcut shortcut = Read(guid);
            // The CLSID key is deleted after reading, so the object in the list no longer matches
            // the registry.
            Registry.ClassesRoot.DeleteSubKeyTree($"CLSID\\{guid}");
            string title = null;
            bool removed = true;

            // The text of the message shown during removal is captured for the assertion.
            Ui.Answer(() => removed = shortcut.Remove(), message => title = message.Text);

            Assert.False(removed);
            Assert.Equal(Messages.AccessDenied, title);
            // A failed removal keeps the shortcut in the list.
            Assert.Contains(shortcut, Shortcut.Shortcuts);
        }

        [Fact]
        public void RemoveShortcutRemovesAControlPanelShortcut()
        {
            string guid = this.seed.Add("Seeded", "\"/tmp/x/tool.exe\" -v", Seed.ControlPanel);
            string title = null;

            // Removal goes by GUID alone, with no Shortcut object read first.
            Ui.Answer(() => Shortcut.RemoveShortcut(guid), message => title = message.Text);

            Assert.Equal(Messages.ShortcutRemovedTitle, title);
            Assert.Null(Seed.Clsid(guid));
            // Both the CLSID entry and the Control Panel namespace entry are gone.
            Assert.Null(Seed.NameSpace(Seed.ControlPanel, guid));
        }
    }
}
