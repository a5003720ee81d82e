/*
 * Static helpers used by the program's forms. They split command lines into arguments, map file
 * extensions to registry class names, turn "path,index" icon strings into bitmaps through shell32
 * and System.Drawing, show the system icon picker, export registry keys to .reg files by running
 * regedit, and apply the system message box font to forms. Icon loading runs from GetImage through
 * ExtractIcon and GetIconObject, which wrap native icon handles as Icon objects. Every registry
 * export path ends in the private Export, which quotes both arguments with QuoteArgument. The
 * class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace My_Computer_Manager
{
    static class HelperMethods
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int ExtractIconEx(string sFile, int iIndex, out IntPtr piLargeVersion,
            out IntPtr piSmallVersion, int amountIcons);

        [DllImport("shell32.dll")]
        private static extern IntPtr ExtractAssociatedIcon(IntPtr hInst, StringBuilder lpIconPath, out ushort lpiIcon);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int DestroyIcon(IntPtr hIcon);

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int PickIconDlg(IntPtr hwndOwner, StringBuilder lpstrFile, int nMaxFile, ref int lpdwIconIndex);

        /// <summary>
        /// Spaces inside double quotes do not split, and one pair of surrounding quotes is stripped
        /// from each piece. For example, "C:\My Dir\a.exe"  -x gives C:\My Dir\a.exe and -x, and
        /// the empty piece from the doubled space is dropped.
        /// </summary>
        public static string[] CommandLineToArgs(string commandLine)
        {
            // The lambda changes this flag, so the split works only because Split calls the
            // controller once per character, from left to right.
            var inQuotes = false;
            return commandLine
                .Split(c =>
                {
                    if (c == '"')
                    {
                        inQuotes = !inQuotes;
                    }
                    return !inQuotes && c == ' ';
                })
                .Select(arg => arg.Trim().TrimMatchingQuotes('"'))
                .Where(arg => !string.IsNullOrEmpty(arg)).ToArray();
        }
        
        /// <summary>
        /// Lazily yields the text between characters for which the controller returns true, and
        /// leaves out the separators themselves.
        /// </summary>
        static IEnumerable<String> Split(this string str, Func<Char, Boolean> controller)
        {
            Int32 nextPiece = 0;

            for (int c = 0; c < str.Length; c++)
            {
                if (controller(str[c]))
                {
                    yield return str.Substring(nextPiece, c - nextPiece);
                    nextPiece = c + 1;
                }
            }
            // The last piece is always yielded, even when it is empty, such as after a trailing
            // separator.
            yield return str.Substring(nextPiece);
        }

        /// <summary>
        /// Matches the culture's English name, ignoring case, and returns null when no culture has
        /// that name.
        /// </summary>
        public static System.Globalization.CultureInfo GetCultureInfo(string language)
        {
            return System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures).
                                                FirstOrDefault(r => r.EnglishName.Equals(language, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// For ".txt" the result is the default value of HKEY_CLASSES_ROOT\.txt. An extension with
        /// no key or no default value is returned unchanged, and so is any input without a leading
        /// dot.
        /// </summary>
        public static string GetProgID(string fileExt)
        {
            string progID = fileExt;
            if (fileExt.StartsWith("."))
            {
                // Opened only for reading, so an absent extension key stays absent.
                using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(fileExt))
                    if (registryKey != null && registryKey.GetValue(null) != null)
                    {
                        progID = registryKey.GetValue(null).ToString();
                    }
            }
            else
            {
                progID = fileExt;
            }
            return progID;
        }

        /// <summary>
        /// Calls Icon's non-public (IntPtr, bool) constructor through reflection, passing true for
        /// the flag. If that constructor cannot be found, Invoke is called on null and throws.
        /// </summary>
        private static System.Drawing.Icon GetIconObject(IntPtr handle)
        {
            Type[] types = { typeof(IntPtr), typeof(bool) };
            return (System.Drawing.Icon)typeof(System.Drawing.Icon).GetConstructor(
                        System.Reflection.BindingFlags.Instance |
                        System.Reflection.BindingFlags.NonPublic, null, types, null).Invoke(
                            new object[] { handle, true });
        }
        
        /// <summary>
        /// With a count of 1, ExtractIconEx gives one large and one small handle for the icon at
        /// that index.
        /// </summary>
        static System.Drawing.Icon ExtractIcon(string file, int number, bool largeIcon)
        {
            ExtractIconEx(file, number, out var large, out var small, 1);
            // Only the handle asked for is wrapped below; the other one is released here.
            DestroyIcon(largeIcon ? small : large);
            
            // Any exception while wrapping the handle becomes a null result, which tells GetImage
            // to try another source.
            try { return largeIcon ? GetIconObject(large) : GetIconObject(small); }
            catch { return null; }
        }

        /// <summary>
        /// Strips one pair only when both ends hold the quote, so "a" becomes a, while "a stays as
        /// it is and "" becomes an empty string.
        /// </summary>
        static string TrimMatchingQuotes(this string input, char quote)
        {
            if ((input.Length >= 2) && (input[0] == quote) && (input[input.Length - 1] == quote))
                return input.Substring(1, input.Length - 2);
            else
                return input;
        }

        /// <summary>
        /// Accepts either an icon resource string such as %SystemRoot%\system32\shell32.dll,3 or a
        /// plain file path. Every failure, including any thrown exception, returns the built-in
        /// picture resource.
        /// </summary>
        public static System.Drawing.Image GetImage(string icon)
        {
            try
            {
                if (!string.IsNullOrEmpty(icon))
                {
                    if (icon.Contains(","))
                    {
                        string[] iconInfo = icon.Split(',');
                        if (!string.IsNullOrEmpty(iconInfo[0]))
                        {
                            // A missing or non-numeric index leaves index at 0, which selects the
                            // first icon in the file.
                            Int32.TryParse(iconInfo[1], out var index);
                            System.Drawing.Icon img = ExtractIcon(Environment.ExpandEnvironmentVariables(iconInfo[0]).
                                                TrimMatchingQuotes('"'), index, true);
                            if (img != null)
                            {
                                return img.ToBitmap();
                            }

                            // This fallback is given the path as it was written, without
                            // environment variables expanded or quotes trimmed.
                            System.Drawing.Icon extractedIcon = System.Drawing.Icon.ExtractAssociatedIcon(iconInfo[0]);
                            if (extractedIcon != null)
                            {
                                return extractedIcon.ToBitmap();
                            }
                        }
                    }
                    // A "path,index" string that produced no image also reaches this check, but
                    // with its whole text including the ",index" part.
                    if (System.IO.File.Exists(icon))
                    {
                        try
                        {
                            System.Drawing.Icon extractedIcon = System.Drawing.Icon.ExtractAssociatedIcon(icon);
                            return extractedIcon != null ? extractedIcon.ToBitmap() : My_Computer_Manager.Properties.Resources.picture;
                        }
                        catch(ArgumentException)
                        {
                            // The call writes the icon's source path back, which can be up to
                            // MAX_PATH (260) characters long.
                            StringBuilder strb = new StringBuilder(icon, 260);
                            // The native call is used when the managed call rejects the path with
                            // ArgumentException; the icon index it writes back is discarded.
                            IntPtr intptr = ExtractAssociatedIcon(IntPtr.Zero, strb, out var _);
                            System.Drawing.Icon extractedIcon = GetIconObject(intptr);
                            if (extractedIcon != null)
                            {
                                return extractedIcon.ToBitmap();
                            }
                        }
                    }
                }
                return My_Computer_Manager.Properties.Resources.picture;
            }
            catch (Exception)
            {
                return My_Computer_Manager.Properties.Resources.picture;
            }
        }

        /// <summary>
        /// With no icon given, the picker opens on shell32.dll in the system folder at index 0. The
        /// result uses the same "path,index" form that GetImage reads.
        /// </summary>
        public static string PickIconDialog(string icon)
        {
            int index = 0;
            if (string.IsNullOrEmpty(icon))
            {
                icon = Environment.GetFolderPath(Environment.SpecialFolder.System);
                icon += @"\shell32.dll";
            }
            if(icon.Contains(","))
            {
                string[] iconInfo = icon.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                icon = iconInfo[0];
                // int.Parse throws on an index that is not a number.
                index = int.Parse(iconInfo[1]);
            }
            StringBuilder strb_file = new StringBuilder(Environment.ExpandEnvironmentVariables(icon.TrimMatchingQuotes('"')), 500);
            // The dialog may rewrite both the buffer and the index in place, so the values read
            // back after this call are the user's choice.
            PickIconDlg(IntPtr.Zero, strb_file, strb_file.Capacity, ref index);
            return string.Format("{0},{1}", strb_file, index);
        }

        /// <summary>
        /// Returns the last non-empty segment between separators, so C:\Users\Bob\ gives Bob and C:
        /// gives C. An empty path has no segments, so Last throws.
        /// </summary>
        public static string GetDirectoryName(string path)
        {
            return path.Split(new[] { System.IO.Path.DirectorySeparatorChar, 
                      System.IO.Path.VolumeSeparatorChar }, StringSplitOptions.RemoveEmptyEntries).Last();
        }

        public static void ExportRegistry(string registryPath)
        {
            SaveFileDialog save = new SaveFileDialog { Filter = @"Registry files(*.reg)|*.reg" };
            if (save.ShowDialog().Equals(DialogResult.OK))
            {
                Export(save.FileName, registryPath);
            }
        }

        /// <summary>
        /// Extends RegistryKey to export child node also
        /// </summary>
        /// <param name="registryKey"></param>
        /// <param name="exportPath"></param>
        public static void Export(this RegistryKey registryKey, string exportPath)
        {
            // RegistryKey.ToString gives the key's full name, such as HKEY_CURRENT_USER\Software,
            // which is the form regedit expects.
            Export(exportPath, registryKey.ToString());
        }

        /// <summary>
        /// Exports list of Registry paths passed into .reg file.
        /// </summary>
        /// <param name="registryCollection"></param>
        public static void ExportRegistryAll(List<string> registryCollection)
        {
            SaveFileDialog save = new SaveFileDialog { Filter = @"Registry files(*.reg)|*.reg" };

            if (save.ShowDialog().Equals(DialogResult.OK))
            {
                string destination = save.FileName;
                // The first key is exported straight into the destination file. Each later key
                // goes to a temporary file, and its lines are appended to the destination.
                for(int i = 0; i < registryCollection.Count; i++)
                {
                    string registryPath = registryCollection[i];
                    string tempPath = Path.GetTempFileName();


                    // A temporary file is created on every pass, including the first, and is
                    // deleted at the end of each pass.
                    if (!i.Equals(0))
                    {
                        Export(tempPath, registryPath);

                        string[] textLines = File.ReadAllLines(tempPath);

                        using (StreamWriter stream = new StreamWriter(destination, true, Encoding.Unicode))
                        {
                            for (int j = 2; j < textLines.Length; j++)
                            {
                                stream.WriteLine(textLines[j]);
                            }
                        }
                    }
                    else
                    {
                        Export(destination, registryPath);
                    }
                    File.Delete(tempPath);
                }
            }
        }

        private static void Export(string exportPath, string registryPath)
        {
            Process process = new Process();
            try
            {
                process.StartInfo.FileName = "regedit.exe";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.Arguments = string.Format("/e {0} {1}", QuoteArgument(exportPath), QuoteArgument(registryPath));
                process.Start();
                process.WaitForExit();
                process.Dispose();
            }
            catch (Exception)
            {
                process.Dispose();
            }
        }

        /// <summary>
        /// Uses the Windows argument quoting rules: backslashes are doubled only before a quote or
        /// before the closing quote, and an embedded quote gets a backslash. So C:\dir\ becomes
        /// "C:\dir\\" and a"b becomes "a\"b". Null gives "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value ?? string.Empty)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (ch == '"')
                {
                    quoted.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    quoted.Append('\\', backslashes);
                }
                backslashes = 0;
                quoted.Append(ch);
            }
            // Trailing backslashes are doubled so that the closing quote is not read as escaped.
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }

        public static void FixFonts(Form form)
        {
            form.Font = System.Drawing.SystemFonts.MessageBoxFont;
            SetFont(form.Controls);
        }

        /// <summary>
        /// Recurses through nested controls. Each one gets a new Font in the message box font
        /// family that keeps its own point size and style.
        /// </summary>
        private static void SetFont(System.Collections.IEnumerable controls)
        {
            foreach (Control c in controls)
            {
                System.Drawing.Font font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.FontFamily, c.Font.SizeInPoints, c.Font.Style, System.Drawing.GraphicsUnit.Point);
                c.Font = font;
                if (c.HasChildren)
                {
                    SetFont(c.Controls);
                }
            }
        }
    }
}
