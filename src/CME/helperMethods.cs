/*
 * Creates, lists, edits and removes custom shell entries in the registry. Each entry is a key
 * under HKEY_CLASSES_ROOT\CLSID, named by a GUID that shares a fixed prefix, and holds a display
 * name, an icon, an open command and a delete command. A subkey named by the same GUID under
 * HKEY_LOCAL_MACHINE links the entry into My Computer or Control Panel. listview_mc_generator
 * finds entries by that prefix and link, and item_details and delete_item map a list row back to
 * its key by display name. The open command is written in one of two forms, chosen by OS major
 * version, and item_details parses both.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace CME
{
    /// <summary>
    /// Static helpers called by the forms. They write through registryIO, which is rooted at
    /// HKEY_CLASSES_ROOT, and through registryIOLM, which is rooted at HKEY_LOCAL_MACHINE.
    /// </summary>
    class helpermethods
    {
        /// <summary>
        /// HKEY_LOCAL_MACHINE paths. A subkey named by an entry's GUID under one of them links that
        /// entry into My Computer or Control Panel.
        /// </summary>
        private const string mc_namespace_location = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\MyComputer\\NameSpace";
        private const string cp_namespace_location = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\ControlPanel\\NameSpace";
        /// <summary>
        /// Compared as an exact string, unexpanded. listview_mc_generator shows the folder image
        /// for any entry whose DefaultIcon equals this text.
        /// </summary>
        private const string default_icon = "%SystemRoot%\\System32\\shell32.dll,4";

        /// <summary>
        /// Gives a display name taken from a path. For "file" this is the file name without its
        /// extension. Any other type gives the last piece of the path.
        /// </summary>
        public static string name_extractor(string path,string type = "folder")
        {
            if (type == "file")
            {
                return Path.GetFileNameWithoutExtension(path);
            }
            // Splits on the directory and volume separators and drops empty pieces. On Windows,
            // "C:\Users\Docs\" gives "Docs" and "D:\" gives "D". An empty path leaves no pieces,
            // so Last throws.
            return path.Split(new char[] { Path.DirectorySeparatorChar,Path.VolumeSeparatorChar },StringSplitOptions.RemoveEmptyEntries).Last();
        }

        /// <summary>
        /// Maps an extension such as ".abc" to the default value of HKEY_CLASSES_ROOT\.abc, for
        /// example "abcfile", which is the key that holds DefaultIcon. It returns the input
        /// unchanged when the key or its default value is missing, or when the input has no leading
        /// dot.
        /// </summary>
        public static string generate_fileExtName(string fileExt)
        {
            string fileExtName = fileExt;
            if (fileExt.StartsWith("."))
            {
                // Opened only for reading, so an absent extension key stays absent.
                using (RegistryKey extensionKey = Registry.ClassesRoot.OpenSubKey(fileExt))
                    if (extensionKey != null && extensionKey.GetValue(null) != null)
                    {
                        fileExtName = extensionKey.GetValue(null).ToString();
                    }
            }
            else
            {
                fileExtName = fileExt;
            }
            return fileExtName;
        }

        /// <summary>
        /// Registers a new entry: it picks a free GUID, rejects a duplicate display name, and then
        /// writes the CLSID subkeys and the NameSpace links. Nothing is written until both the name
        /// check and the duplicate check pass.
        /// </summary>
        public static  void add_item(string name,string path,string icon = "",string arguments = "" , string type = "folder",bool addToMC = true,bool addToCP = false)
        {
            // Trimming first means a name or path made only of spaces becomes "" and fails the
            // check below.
            name = name.Trim();
            arguments = arguments.Trim();
            path = path.Trim();
            icon = icon.Trim();

            if (name != null && name != "" && path != null && path != "")
            {
                
                int rand;
                Random random;
                string guid_name;
                // Draws five-digit numbers from 10000 to 99998 until HKEY_CLASSES_ROOT\CLSID holds
                // no key with the resulting GUID.
                do
                {
                    random = new Random();
                    rand = random.Next(10000,99999);
                    // "ABCD1DE" plus five digits gives the twelve-character last group, for
                    // example "...-ABCD1DE12345}". The other methods find entries by this fixed
                    // prefix.
                    guid_name = "{FD4DF9E0-E3DE-11CE-BFCF-ABCD1DE"+rand+"}";

                }
                while(registryIO.registry_exist_check("CLSID\\"+guid_name));

                // The duplicate check covers each chosen view.
                if (addToMC)
                {
                    string[] namespaceArray = registryIOLM.get_subkeys(mc_namespace_location);
                    foreach (string subkey in namespaceArray)
                    {
                        if (subkey.StartsWith("{"))
                        {
                            RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + subkey);
                            // The match is exact and case-sensitive, so "Docs" and "docs" count as
                            // different names. NameSpace subkeys that do not start with "{" are
                            // skipped.
                            if (clsidKey != null && clsidKey.GetValue(null) != null && name == clsidKey.GetValue(null).ToString())
                            {
                                MessageBox.Show("File or Folder shortcut with same name already exist in My Computer.", "File shortcut already exist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                // Returns before anything is written, so a rejected name leaves no
                                // keys behind.
                                return;
                            }  
                        }
                        
                    }
                }
                if (addToCP)
                {
                    string[] namespaceArray = registryIOLM.get_subkeys(cp_namespace_location);
                    foreach (string subkey in namespaceArray)
                    {
                        if (subkey.StartsWith("{"))
                        {
                            // A NameSpace subkey with no matching CLSID key is skipped, as in the
                            // My Computer branch above.
                            object displayName = Registry.ClassesRoot.OpenSubKey("CLSID\\" + subkey)?.GetValue(null);
                            if (displayName != null && name == displayName.ToString())
                            {
                                MessageBox.Show("File or Folder shortcut with same name already exist in Control Panel.", "File shortcut already exist", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        
                    }
                }
                
                // The default value of the CLSID key is the display name. The duplicate check, the
                // list and delete_item all read it from here.
                registryIO.registry_value_writer("CLSID\\" + guid_name,name);

                string commonFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                
                    // The delete command below runs this script with the entry's GUID.
                    string path_delete_vbs = commonFolderPath + "\\ZalroVia\\My Computer Manager\\MyComputerManagerDelete.vbs";


                    // An explicit icon always wins. Without one, a file takes its extension's
                    // registered icon or, failing that, its own path, and a folder takes
                    // default_icon.
                    if (icon == "")
                    {
                        if (type == "file")
                        {
                            string fileExt = Path.GetExtension(path);
                            string directDefaultIcon = "";
                            // An .exe skips the lookup and falls through to its own path. The icon
                            // is then drawn from the executable itself.
                            if (!string.Equals(fileExt, ".exe", StringComparison.OrdinalIgnoreCase))
                            {
                                string fileExtName = generate_fileExtName(fileExt);
                                RegistryKey defaultIconKey = Registry.ClassesRoot.OpenSubKey(fileExtName + "\\DefaultIcon");
                                // A key with no default value gives no icon, as a missing key does.
                                if (defaultIconKey?.GetValue(null) != null)
                                    directDefaultIcon = defaultIconKey.GetValue(null).ToString();
                            }

                            if (directDefaultIcon != "")
                            {
                                registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", directDefaultIcon);
                            }
                            else
                            {
                                // Also used when the extension has no registered DefaultIcon
                                // value.
                                registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", path);
                            }
                            
                        }
                        else
                        {
                            registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", default_icon);
                        }
                    }
                    else
                    {
                        registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", icon);
                    }
                        // Only major versions 5 and 6 rewrite the path into a command. Any other
                        // version stores the trimmed path as it is.
                        switch (Environment.OSVersion.Version.Major)
                    {
                        case 5:
                            if (type == "file")
                            {
                                if (arguments != "")
                                {
                                    path = '"' + path + '"' + " " + arguments;
                                }
                                else
                                {
                                    path = '"' + path + '"';
                                }
                            }
                            else
                            {
                                // "C:\Data" becomes "explorer /root,C:\Data". item_details and
                                // listview_mc_generator strip this prefix again at the first
                                // comma.
                                path = "explorer /root," + path;
                            }
                            break;
                        // Here the form depends on arguments, not on type. With no arguments, even
                        // a file gets "explorer /root,", so "C:\a.exe" becomes "explorer
                        // /root,C:\a.exe".
                        case 6:
                            if (arguments != "")
                            {
                                path = '"' + path + '"' + " " + arguments;
                            }
                            else
                            {
                                path = "explorer /root," + path;
                            }
                            break;
                        default:
                            break;
                    }
                    // The default value and the ThreadingModel value go under the same
                    // InProcServer32 key.
                    registryIO.registry_value_writer("CLSID\\" + guid_name + "\\InProcServer32", "shell32.dll");
                    registryIO.registry_value_writer("CLSID\\" + guid_name + "\\InProcServer32", "Apartment", "ThreadingModel");
                    registryIO.registry_value_writer("CLSID\\" + guid_name + "\\Shell\\Open\\Command", path);
                    // This builds wscript "<common files>\...\MyComputerManagerDelete.vbs"
                    // "{GUID}". The quotes keep paths with spaces as single arguments.
                    registryIO.registry_value_writer("CLSID\\" + guid_name + "\\Shell\\Delete\\Command", "wscript " + '"' + path_delete_vbs + '"' + " " + '"' + guid_name + '"');
                    // Creates the key only; no value is written under it.
                    registryIO.registry_key_writer("CLSID\\" + guid_name + "\\ShellEx\\PropertySheetHandlers\\{FD4DF9E0-E3DE-11CE-BFCF-ABCD1DE12345}");
                    RegistryKey shellFolderKey = Registry.ClassesRoot.CreateSubKey("CLSID\\" + guid_name + "\\ShellFolder");
                    // Passing a byte array stores a binary value.
                    shellFolderKey.SetValue("Attribute", new byte[] { 0, 0, 0, 0 });
                    shellFolderKey.Close();
                    if (addToMC)
                    {
                        // This link is written last. If creating it fails,
                        // registryIOLM.registry_key_writer returns null and the CLSID keys stay
                        // unlinked, so listview_mc_generator will not show the entry.
                        registryIOLM.registry_key_writer(mc_namespace_location + "\\" + guid_name);
                    }
                    if (addToCP)
                    {
                        registryIOLM.registry_key_writer(cp_namespace_location + "\\" + guid_name);
                    }
                    
                
            }
            else
            {
                MessageBox.Show("You must browse for item you want to add and it is required to give a name to it.","name or item location missing",MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
            }

        }

        /// <summary>
        /// Rebuilds the list from the registry. Each linked entry becomes a row holding its name
        /// and view, with an icon keyed by the name.
        /// </summary>
        public static void listview_mc_generator(ListView listview_items)
        {
            listview_items.Items.Clear();
            ImageList iconimagelist = new ImageList();
            string[] subkeys = Registry.ClassesRoot.OpenSubKey("CLSID", false).GetSubKeyNames();
            foreach (string subkey in subkeys)
            {

                // Keys without the shared prefix, meaning every CLSID this program did not create,
                // are ignored.
                if (subkey.Contains("{FD4DF9E0-E3DE-11CE-BFCF-ABCD1DE"))
                {
                    RegistryKey myComputerLink = Registry.LocalMachine.OpenSubKey(mc_namespace_location + "\\" + subkey);
                    RegistryKey controlPanelLink = Registry.LocalMachine.OpenSubKey(cp_namespace_location + "\\" + subkey);
                    // An entry with no NameSpace link in either view is skipped, even though its
                    // CLSID key exists.
                    if (myComputerLink != null || controlPanelLink != null)
                    {
                        RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + subkey, false);

                        RegistryKey shell = clsidKey.OpenSubKey("Shell\\Open\\Command", false);
                        string path = "";
                        if (shell != null && clsidKey.GetValue(null) != null)
                        {
                            path = shell.GetValue(null).ToString();
                        }

                        string name = "";
                        string icon = "";
                        if (clsidKey.GetValue(null) != null)
                        {
                            name = clsidKey.GetValue(null).ToString();

                        }
                        RegistryKey icon_info = Registry.ClassesRoot.OpenSubKey("CLSID\\" + subkey + "\\DefaultIcon", false);
                        if (icon_info != null)
                        {


                            // Both "" and null read the key's default value.
                            if (icon_info.GetValue("") != null)
                            {
                                icon = icon_info.GetValue("").ToString();
                            }
                        }



                        // A DefaultIcon naming an existing file is used directly. Otherwise the
                        // target is parsed out of the open command, and the warning image is used
                        // if that target is not a file. A value such as "x.dll,3" is not an
                        // existing file, so it falls through to the command.
                        if (icon != default_icon)
                        {
                            if (File.Exists(icon))
                            {
                                iconimagelist.Images.Add(name, System.Drawing.Icon.ExtractAssociatedIcon(icon));

                            }
                            else
                            {
                                if (path.Contains("explorer /root,"))
                                {
                                    // "explorer /root,C:\Dir" gives "C:\Dir", commas and all. A
                                    // quoted file command gives the path between its quotes.
                                    path = path.Substring(path.IndexOf(',') + 1);
                                }
                                else if (path.StartsWith("\"") && path.IndexOf('"', 1) > 0)
                                {
                                    path = path.Substring(1, path.IndexOf('"', 1) - 1);
                                }

                                if (File.Exists(path))
                                {
                                    iconimagelist.Images.Add(name, System.Drawing.Icon.ExtractAssociatedIcon(path));

                                }
                                else
                                {
                                    // Also reached for folder targets, since File.Exists is false
                                    // for a directory.
                                    iconimagelist.Images.Add(name, Properties.Resources.warning_16);
                                }
                            }




                        }
                        else
                        {
                            // Reached only when DefaultIcon equals default_icon exactly.
                            iconimagelist.Images.Add(name, Properties.Resources.folder);
                        }
                        // The same ImageList serves both views, so a row's ImageKey resolves in
                        // either one.
                        iconimagelist.ColorDepth = ColorDepth.Depth32Bit;
                        listview_items.LargeImageList = iconimagelist;
                        listview_items.SmallImageList = iconimagelist;






                        ListViewItem li = new ListViewItem(name);
                        // An entry linked in both views is shown as "My Computer". delete_item and
                        // item_details compare against this exact text.
                        if (myComputerLink != null)
                        {
                            li.SubItems.Add("My Computer");
                        }
                        else
                        {
                            li.SubItems.Add("Control Panel");
                        }
                        // The image was added under the display name above, so the key matches it.
                        li.ImageKey = name;
                        listview_items.Items.Add(li);
                        clsidKey.Close();
                        shell?.Close();
                        icon_info?.Close();
                    }
                    myComputerLink?.Close();
                    controlPanelLink?.Close();



                }

            }





        }

        /// <summary>
        /// Deletes the first prefixed entry whose display name equals name and which is linked in
        /// the given view. It removes the NameSpace link first, then the whole CLSID tree. Any
        /// location other than "My Computer" or "Control Panel" deletes nothing.
        /// </summary>
        public static void delete_item(string name,string location)
        {

            string[] subkeys = Registry.ClassesRoot.OpenSubKey("CLSID", false).GetSubKeyNames();
            foreach (string subkey in subkeys)
            {

                if (subkey.Contains("{FD4DF9E0-E3DE-11CE-BFCF-ABCD1DE"))
                {
                    RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey("CLSID\\"+subkey);
                    
                    if (clsidKey.GetValue(null) != null && name == clsidKey.GetValue(null).ToString())
                    {
                        // If this entry has no link in that view, the scan goes on. A same-named
                        // entry in the other view is then left untouched.
                        if(location== "My Computer" && registryIOLM.registry_key_delete(mc_namespace_location + "\\" + subkey))
                        {
                            Registry.ClassesRoot.DeleteSubKeyTree("CLSID\\" + subkey);
                            return;
                        }
                        else if (location == "Control Panel" && registryIOLM.registry_key_delete(cp_namespace_location + "\\" + subkey))
                        {
                            Registry.ClassesRoot.DeleteSubKeyTree("CLSID\\" + subkey);
                            return;
                        }
                        
                    }

                }

            }
        }


        /// <summary>
        /// Rewrites the display name, the icon and the open command of an existing entry. It uses
        /// the same rules as add_item, so the stored forms stay readable by item_details. The
        /// NameSpace links, InProcServer32 and the delete command are not changed.
        /// </summary>
        public static void edit_item(string guid_name,string name, string path, string arguments,string icon,string location,string type = "folder")
        {
            name = name.Trim();
            arguments = arguments.Trim();
            path = path.Trim();
            icon = icon.Trim();
            if (name != null && name != "" && path != null && path != "")
            {

                RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + guid_name, false);
                // Proceeds only if the entry still has a display name; otherwise nothing is
                // written.
                if (clsidKey.GetValue(null) != null)
                {
                   
                    registryIO.registry_value_writer("CLSID\\" + guid_name, name);

                    if (icon == "")
                    {
                        if (type == "file")
                        {
                            string fileExt = Path.GetExtension(path);
                            string directDefaultIcon = "";
                            if (!string.Equals(fileExt, ".exe", StringComparison.OrdinalIgnoreCase))
                            {
                                string fileExtName = generate_fileExtName(fileExt);
                                RegistryKey defaultIconKey = Registry.ClassesRoot.OpenSubKey(fileExtName + "\\DefaultIcon");
                                if (defaultIconKey?.GetValue(null) != null)
                                    directDefaultIcon = defaultIconKey.GetValue(null).ToString();
                            }

                            if (directDefaultIcon != "")
                            {
                                registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", directDefaultIcon);
                            }
                            else
                            {
                                registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", path);
                            }
                        }
                        else
                        {
                            registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", default_icon);
                        }
                    }
                    else
                    {
                        registryIO.registry_value_writer("CLSID\\" + guid_name + "\\DefaultIcon", icon);

                    }
                    // Same formatting as add_item. On major version 6 a file with no arguments is
                    // stored as "explorer /root,<path>".
                    switch (Environment.OSVersion.Version.Major)
                    {
                        case 5:
                            if (type == "file")
                            {
                                if (arguments != "")
                                {
                                    path = '"' + path + '"' + " " + arguments;
                                }
                                else
                                {
                                    path = '"' + path + '"';
                                }
                            }
                            else
                            {
                                path = "explorer /root," + path;
                            }
                            break;
                        case 6:
                            if (arguments != "")
                            {
                                path = '"' + path + '"' + " " + arguments;
                            }
                            else
                            {
                                path = "explorer /root," + path;
                            }
                            break;
                        default:
                            break;
                    }

                    registryIO.registry_value_writer("CLSID\\" + guid_name + "\\" + "Shell\\Open\\Command", path);

                }
                

            }
            else
            {
                MessageBox.Show("You must browse for item you want to add and it is required to give a name to it.", "name or item location missing", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Finds the entry behind the first selected row by display name and opens the file or
        /// folder edit dialog. It returns true only when the dialog ends with OK, after the list is
        /// rebuilt. A selection is required, since SelectedItems[0] is read.
        /// </summary>
        public static bool item_details(ListView listViewItems)
        {
            string old_name = listViewItems.SelectedItems[0].Text;
            string old_location = listViewItems.SelectedItems[0].SubItems[1].Text;

            

            string[] subkeys = Registry.ClassesRoot.OpenSubKey("CLSID", false).GetSubKeyNames();
            foreach (string subkey in subkeys)
            {

                if (subkey.Contains("{FD4DF9E0-E3DE-11CE-BFCF-ABCD1DE"))
                {
                    RegistryKey clsidKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + subkey);
                    // Only the name is matched. If the dialog is cancelled, the scan continues to
                    // any later entry with the same name.
                    if (clsidKey.GetValue(null) != null && old_name == clsidKey.GetValue(null).ToString())
                    {
                        RegistryKey iconKey = clsidKey.OpenSubKey("DefaultIcon");
                        string icon = "";
                        if (iconKey != null && iconKey.GetValue(null) != null)
                            icon = iconKey.GetValue(null).ToString();
                        string old_path = "";
                        RegistryKey shellCommand = clsidKey.OpenSubKey("Shell\\Open\\Command");
                        if (shellCommand != null && shellCommand.GetValue(null) != null)
                        {
                            old_path = shellCommand.GetValue(null).ToString();
                        }
                        if (old_path != "")
                        {
                            // Arguments are whatever follows the path's closing quote and a space:
                            // "\"C:\a.exe\" -x" gives "-x". At least one character must follow
                            // the space.
                            int closingQuote = old_path.IndexOf('"', 1);
                            string arguments = "";
                            if (closingQuote != -1 && old_path.Length > (closingQuote + 2))
                            {
                                arguments = old_path.Substring(closingQuote + 2);
                            }
                            // An "explorer /root," command has the folder path after its comma,
                            // commas and all.
                            if (old_path.StartsWith("explorer /root,"))
                            {
                                old_path = old_path.Substring(old_path.IndexOf(',') + 1);
                            }
                            else if (closingQuote > 0)
                            {
                                // Strips the surrounding quotes. A bare path, with no quote, is
                                // kept as it is.
                                old_path = old_path.Substring(1, closingQuote - 1);
                            }
                            // Having arguments is enough to treat the entry as a file. For
                            // example, "\"C:\a.exe\" -x" parses to path "C:\a.exe" with arguments
                            // "-x". A stored "explorer /root,C:\a.exe" is also a file once its
                            // prefix is stripped.
                            if (arguments != "" || File.Exists(old_path))
                            {
                                //method for showing form and call update method

                                EditFileDialog editDialog = new EditFileDialog(subkey, old_name, old_path, arguments, icon, old_location);


                                if (editDialog.ShowDialog() == DialogResult.OK)
                                {

                                    listview_mc_generator(listViewItems);
                                    return true;
                                }
                            }
                            else if (Directory.Exists(old_path))
                            {
                                // Reached only when there are no arguments and the parsed path is
                                // an existing directory. If neither test holds, no dialog opens.
                                EditFolderDialog editDialog = new EditFolderDialog(subkey, old_name, old_path, icon, old_location);
                                if (editDialog.ShowDialog() == DialogResult.OK)
                                {

                                    listview_mc_generator(listViewItems);
                                    return true;
                                }
                            }
                        }
                    }

                }

            }
            // Reached when no entry matched, when every dialog was cancelled, or when a path was
            // neither a file nor a directory.
            return false;
        }
    }
}
