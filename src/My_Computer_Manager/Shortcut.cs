/*
 * Reads, creates, edits, removes and exports shell namespace entries that appear under My Computer
 * or the Control Panel. Each entry is a CLSID key under HKEY_CLASSES_ROOT holding a name, an icon
 * and an open command, plus an empty key named after the same GUID under one of two
 * HKEY_LOCAL_MACHINE NameSpace keys. GetShortcuts rebuilds the static Shortcuts list from the
 * registry. Create and Remove add items to and remove items from that list, so GetShortcuts must
 * have run first or the list is null. Edit and Export depend on GUID and RegistryPath, which only
 * GetShortcut or Create fill in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.IO;

namespace My_Computer_Manager
{
    public class Shortcut
    {
        /// <summary>
        /// Shared list of every entry found by GetShortcuts. Create appends to it and Remove takes
        /// items out of it, but RemoveShortcut does not change it.
        /// </summary>
        public static List<Shortcut> Shortcuts;

        public enum ShortcutLocation { MyComputer, ControlPanel };
        public enum FileSystemObject { File, Folder };

        /// <summary>
        /// GUID keeps its braces, for example "{...}", because it is joined directly into registry
        /// paths. RegistryPath is the full key name starting with HKEY_CLASSES_ROOT, so it can be
        /// passed to Registry.SetValue as it is.
        /// </summary>
        public string RegistryPath, GUID, Icon, Name, Command, Location, Arguments;

        public ShortcutLocation ShortcutPlace;
        public FileSystemObject Type;
        public Image Image;

        /// <summary>
        /// Replaces the list rather than adding to it, so calling this again does not create
        /// duplicates. Subkeys that do not start with "{" are skipped. Entries that GetShortcut
        /// rejects are dropped. If a NameSpace key is missing, that placement adds nothing.
        /// </summary>
        public static void GetShortcuts()
        {
            Shortcuts = new List<Shortcut>();

            using (var registryKey = Registry
                .LocalMachine
                .OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace"))
            {
                if (registryKey != null)
                {
                    foreach (var shortcut in registryKey.GetSubKeyNames()
                        .Where(shortcutKey => shortcutKey.StartsWith("{"))
                        .Select(shortcutKey => GetShortcut(shortcutKey)).Where(shortcut => shortcut != null))
                    {
                        // GetShortcut cannot tell which NameSpace key led to it, so the placement
                        // is set here from the key being scanned.
                        shortcut.ShortcutPlace = ShortcutLocation.MyComputer;
                        Shortcuts.Add(shortcut);
                    }
                }
            }

            using (var registryKey = Registry
                .LocalMachine
                .OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace"))
            {
                if (registryKey != null)
                {
                    foreach (var shortcut in registryKey.GetSubKeyNames()
                        .Where(shortcutKey => shortcutKey.StartsWith("{"))
                        .Select(shortcutKey => GetShortcut(shortcutKey)).Where(shortcut => shortcut != null))
                    {
                        shortcut.ShortcutPlace = ShortcutLocation.ControlPanel;
                        Shortcuts.Add(shortcut);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the CLSID key is missing, has no default name, has no
        /// Shell\open\command default value, or yields no image. Location and Arguments are taken
        /// back out of the stored command string, which reverses the formats Create and Edit write.
        /// </summary>
        private static Shortcut GetShortcut(string guid)
        {
            Shortcut shortcut = new Shortcut { GUID = guid };

            using (var clsidKey = Registry.ClassesRoot.OpenSubKey($"CLSID\\{guid}"))
            {
                if (clsidKey != null)
                {
                    shortcut.RegistryPath = clsidKey.ToString();

                    if (clsidKey.GetValue(null) != null)
                        shortcut.Name = clsidKey.GetValue(null).ToString();
                    else return null;

                    using (var iconKey = clsidKey.OpenSubKey("DefaultIcon"))
                        if (iconKey?.GetValue(null) != null)
                            shortcut.Icon = iconKey.GetValue(null).ToString();

                    using (var commandKey = clsidKey.OpenSubKey("Shell\\open\\command"))
                    {
                        if (commandKey != null)
                        {
                            if (commandKey.GetValue(null) != null)
                                shortcut.Command = commandKey.GetValue(null).ToString();
                            else return null;
                        }
                        else return null;
                    }

                    // Arguments starts empty rather than null, so an entry without arguments gets
                    // its Type from the checks on disk below.
                    shortcut.Arguments = "";
                    if (!shortcut.Command.StartsWith("explorer.exe /root"))
                    {
                        if (shortcut.Command.StartsWith("\""))
                        {
                            // end is counted in the string after the opening quote, so it also
                            // equals the length of the quoted path. Example: for "\"C:\\a.exe\"
                            // -x" (13 characters), end is 8 and Location is C:\a.exe.
                            int end = shortcut.Command.Substring(1).IndexOf("\"", StringComparison.Ordinal);
                            shortcut.Location = shortcut.Command.Substring(1, end);

                            // end + 3 skips the opening quote, the closing quote and one space. In
                            // the example, 11 <= 12, so Arguments becomes "-x". A command that
                            // ends right after the closing quote gets no arguments.
                            if (end + 3 <= shortcut.Command.Length - 1)
                                shortcut.Arguments = shortcut.Command.Substring(end + 3);
                        }
                    }
                    else
                    {
                        // For a value such as explorer.exe /root,"C:\Folder", the text between the
                        // first pair of quotes is the target path.
                        string[] strs = shortcut.Command.Split('"');

                        if (strs.Length > 1)
                            shortcut.Location = strs[1];
                    }

                    // Any arguments force File without checking the disk. Otherwise the existing
                    // object decides. An unquoted command, or a path that no longer exists, leaves
                    // Type at its default of File and makes Location the whole command.
                    if (!string.IsNullOrEmpty(shortcut.Arguments))
                        shortcut.Type = FileSystemObject.File;

                    else if (Directory.Exists(shortcut.Location))
                        shortcut.Type = FileSystemObject.Folder;

                    else if (File.Exists(shortcut.Location))
                        shortcut.Type = FileSystemObject.File;
                    else
                        shortcut.Location = shortcut.Command;

                    // An entry whose icon cannot be turned into an image is not listed at all,
                    // even when all its other values are valid.
                    shortcut.Image = HelperMethods.GetImage(shortcut.Icon);
                    shortcut.RegistryPath = clsidKey.ToString();

                    if (shortcut.Image != null)
                        return shortcut;
                }
            }

            return null;
        }

        /// <summary>
        /// Registers a new entry from the Name, Location, Arguments, Type, Icon and ShortcutPlace
        /// already set on this object, then adds it to Shortcuts. Registry writes are not caught,
        /// so access errors reach the caller.
        /// </summary>
        public void Create()
        {
            // Guid.ToString gives the bare form, so the extra braces produce the {xxxxxxxx-...}
            // form used for CLSID key names.
            GUID = $"{{{Guid.NewGuid()}}}";

            using (var clsidKey = Registry.ClassesRoot.OpenSubKey($"CLSID\\{GUID}"))
            {
                // If a CLSID key with this GUID already exists, nothing is written and the method
                // calls itself again with a fresh GUID.
                if (clsidKey == null)
                {
                    // The running executable is copied to a fixed folder under Common Program
                    // Files so the delete verb written below has a stable program to run. If a
                    // copy is already there, it and its Languages folder are left as they are.
                    string commonProgramFiles = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "ZalroVia");

                    if (!Directory.Exists(commonProgramFiles))
                        Directory.CreateDirectory(commonProgramFiles);

                    commonProgramFiles = Path.Combine(commonProgramFiles, "My Computer Manager");
                    if (!Directory.Exists(commonProgramFiles))
                        Directory.CreateDirectory(commonProgramFiles);

                    // destinationPath is taken before commonProgramFiles is pointed at the
                    // Languages subfolder, so it still names the copied executable.
                    var destinationPath = Path.Combine(commonProgramFiles, "My Computer Manager.exe");

                    if (!File.Exists(destinationPath))
                    {
                        File.Copy(Application.ExecutablePath, destinationPath);

                        DirectoryInfo directoryInfo = new DirectoryInfo(Path.Combine(Application.StartupPath, "Languages"));

                        if (directoryInfo.Exists)
                        {
                            commonProgramFiles = Path.Combine(commonProgramFiles, "Languages");
                            if (!Directory.Exists(commonProgramFiles))
                                Directory.CreateDirectory(commonProgramFiles);

                            // CopyTo without overwrite throws if a file with that name already
                            // exists in the target Languages folder.
                            foreach (FileInfo file in directoryInfo.GetFiles())
                                file.CopyTo(Path.Combine(commonProgramFiles, file.Name));
                        }
                    }

                    RegistryPath = $"HKEY_CLASSES_ROOT\\CLSID\\{GUID}";

                    // An icon chosen by the caller is kept. Otherwise a non-.exe file takes the
                    // DefaultIcon of its registered type, falling back to the file itself. Folders
                    // get icon index 4 from shell32.dll.
                    if (string.IsNullOrEmpty(Icon))
                    {
                        if (Type.Equals(FileSystemObject.File))
                        {
                            var extension = Path.GetExtension(Location);
                            if (!string.Equals(extension, ".exe", StringComparison.OrdinalIgnoreCase))
                            {
                                var progID = HelperMethods.GetProgID(extension);
                                using (var registryKey = Registry.ClassesRoot.OpenSubKey($"{progID}\\DefaultIcon"))
                                {
                                    if (registryKey?.GetValue(null) != null)
                                        Icon = registryKey.GetValue(null).ToString();
                                }
                            }

                            Icon = !string.IsNullOrEmpty(Icon) ? Icon : Location;
                        }
                        else
                        {
                            Icon =
                                "%SystemRoot%\\System32\\shell32.dll,4";
                        }
                    }

                    // Files with arguments are run as "path" args and .exe files are run directly.
                    // Any other file, an extensionless path or a folder is opened through
                    // explorer.exe /root, which is the form GetShortcut recognises.
                    Command = Location;
                    if (Type.Equals(FileSystemObject.File) && Path.HasExtension(Location))
                    {
                        var extension = Path.GetExtension(Location);

                        Command = !string.IsNullOrEmpty(Arguments) ?
                            $"\"{Location}\" {Arguments}" :
                            (extension != null && extension.ToLower().Equals(".exe") ? Location : $"explorer.exe /root,\"{Location}\"");

                    }
                    else
                    {
                        Command = $"explorer.exe /root,\"{Location}\"";
                    }


                    Registry.SetValue(RegistryPath, "", Name);

                    Registry.SetValue(RegistryPath + "\\DefaultIcon", "", Icon);

                    // These values register the CLSID with shell32.dll as its in-process server,
                    // using the apartment threading model.
                    Registry.SetValue(RegistryPath + "\\InProcServer32", "", "shell32.dll");
                    Registry.SetValue(RegistryPath + "\\InProcServer32", "ThreadingModel", "Apartment");

                    Registry.SetValue(RegistryPath + "\\Shell\\open\\command", "", Command);
                    Registry.SetValue(RegistryPath + "\\Shell\\open", "", "Open");

                    Registry.SetValue(RegistryPath + "\\Shell\\delete", "", "Delete");
                    // The delete verb runs the copied executable with the GUID as its only
                    // argument.
                    Registry.SetValue(RegistryPath + "\\Shell\\delete\\command", "", $"\"{destinationPath}\" {GUID}");

                    Registry.SetValue(RegistryPath + "\\ShellFolder", "Attribute", 0, RegistryValueKind.DWord);

                    // Only the empty NameSpace key decides where the entry appears. The CLSID data
                    // is the same for both placements.
                    if (ShortcutPlace.Equals(ShortcutLocation.MyComputer))
                        Registry.LocalMachine.CreateSubKey(
                            "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\" + GUID).Close();
                    else
                        Registry.LocalMachine.CreateSubKey(
                            "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\" + GUID).Close();

                    Shortcuts.Add(this);
                    return;
                }

                Create();
            }
        }

        /// <summary>
        /// Rewrites the name, icon and open command under the existing RegistryPath, then moves the
        /// NameSpace key if ShortcutPlace has changed. Returns false only for
        /// UnauthorizedAccessException. Other exceptions reach the caller.
        /// </summary>
        public bool Edit()
        {
            // Uses the same icon fallback as Create, so clearing Icon before calling this picks a
            // new default.
            if (string.IsNullOrEmpty(Icon))
            {
                if (Type.Equals(FileSystemObject.File))
                {
                    var extension = Path.GetExtension(Location);

                    if (!string.Equals(extension, ".exe", StringComparison.OrdinalIgnoreCase))
                    {
                        var progID = HelperMethods.GetProgID(extension);
                        using (var registryKey = Registry.ClassesRoot.OpenSubKey($"{progID}\\DefaultIcon"))
                        {
                            if (registryKey?.GetValue(null) != null)
                                Icon = registryKey.GetValue(null).ToString();
                        }
                    }

                    Icon = !string.IsNullOrEmpty(Icon) ? Icon : Location;
                }
                else
                {
                    Icon =
                        "%SystemRoot%\\System32\\shell32.dll,4";
                }
            }

            // Unlike Create, the command format here is chosen by what currently exists on disk,
            // not by Type. A path that is neither a file nor a folder is stored unchanged as the
            // command.
            if (File.Exists(Location))
            {
                var extension = Path.GetExtension(Location);

                Command = !string.IsNullOrEmpty(Arguments) ?
                    $"\"{Location}\" {Arguments}" :
                    (extension != null && extension.ToLower().Equals(".exe") ? Location : $"explorer.exe /root,\"{Location}\"");

            }
            else if (Directory.Exists(Location))
            {
                Command = $"explorer.exe /root,\"{Location}\"";
            }
            else
            {
                Command = Location;
            }


            try
            {
                Registry.SetValue(RegistryPath + "\\DefaultIcon", "", Icon);
                Registry.SetValue(RegistryPath, "", Name);
                Registry.SetValue(RegistryPath + "\\Shell\\open\\command", "", Command);

                // The key is opened only to test whether it exists and is closed at once. If the
                // entry is under My Computer but should now be under the Control Panel, the old
                // key is deleted and the new one is created.
                var myComputerKey =
                    Registry.LocalMachine.OpenSubKey(
                        $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\{GUID}");
                myComputerKey?.Close();
                if (myComputerKey != null && ShortcutPlace.Equals(ShortcutLocation.ControlPanel))
                {
                    Registry.LocalMachine.DeleteSubKeyTree(
                        $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\{GUID}");
                    Registry.LocalMachine.CreateSubKey(
                        $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\{GUID}").Close();
                }

                var controlPanelKey =
                    Registry.LocalMachine.OpenSubKey(
                        $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\{GUID}");
                controlPanelKey?.Close();
                // This is the reverse move. Because the first block has already run, at most one
                // of the two moves applies for a given ShortcutPlace.
                if (controlPanelKey != null && ShortcutPlace.Equals(ShortcutLocation.MyComputer))
                {
                    Registry.LocalMachine.DeleteSubKeyTree(
                        $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\{GUID}");
                    Registry.LocalMachine.CreateSubKey(
                        $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\{GUID}").Close();
                }

                return true;

            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show(Messages.Uneditable, Messages.AccessDenied,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// Deletes the CLSID tree first and then the NameSpace key for the current placement. If
        /// either deletion throws, a message is shown, the item stays in Shortcuts and false is
        /// returned, even though the CLSID key may already be gone.
        /// </summary>
        public bool Remove()
        {
            try
            {
                Registry.ClassesRoot.DeleteSubKeyTree("CLSID\\" + GUID);
                Registry.LocalMachine.DeleteSubKeyTree(ShortcutPlace.Equals(ShortcutLocation.MyComputer)
                    ? $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\{GUID}"
                    : $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\{GUID}");

                Shortcuts.Remove(this);
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(Messages.Unremovable, Messages.AccessDenied,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// Exports the CLSID key together with the NameSpace key for the current placement. Nothing
        /// is exported when that NameSpace key does not exist, for example when ShortcutPlace no
        /// longer matches the registry.
        /// </summary>
        public void Export()
        {
            RegistryKey namespaceKey = ShortcutPlace.Equals(ShortcutLocation.MyComputer)
                ? Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\" + GUID)
                : Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\" + GUID);

            if (namespaceKey != null)
            {
                // RegistryKey.ToString gives the full key name, in the same rooted form as
                // RegistryPath.
                HelperMethods.ExportRegistryAll(new List<string> { RegistryPath, namespaceKey.ToString() });
                namespaceKey.Close();
            }
        }

        /// <summary>
        /// Removes an entry by GUID alone, without a Shortcut object or the Shortcuts list. The
        /// success message is shown even when none of the keys existed.
        /// </summary>
        public static void RemoveShortcut(string guid)
        {
            try
            {

                // Each key is opened only to test whether it exists, then closed before its tree
                // is deleted.
                RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + guid);

                if (clsidKey != null)
                {
                    clsidKey.Close();
                    Registry.ClassesRoot.DeleteSubKeyTree("CLSID\\" + guid);
                }

                // Only one NameSpace key is removed. If the GUID is under My Computer, the Control
                // Panel key is not checked.
                if (Registry.LocalMachine.OpenSubKey($"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\{guid}") is RegistryKey myComputerKey)
                {
                    myComputerKey.Close();
                    Registry.LocalMachine.DeleteSubKeyTree($"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace\\{guid}");
                }
                else if (Registry.LocalMachine.OpenSubKey($"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\{guid}") is RegistryKey controlPanelKey)
                {
                    controlPanelKey.Close();
                    Registry.LocalMachine.DeleteSubKeyTree(
                        $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace\\{guid}");
                }

                MessageBox.Show(Messages.ShortcutRemovedDesc, Messages.ShortcutRemovedTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (UnauthorizedAccessException)
            {
                // Both access exceptions show the same message. Any other exception reaches the
                // caller.
                MessageBox.Show(Messages.Unremovable, Messages.AccessDenied,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Error);
            }
            catch (System.Security.SecurityException)
            {
                MessageBox.Show(Messages.Unremovable, Messages.AccessDenied,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }
}
