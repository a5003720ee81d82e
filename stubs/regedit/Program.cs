// Stand-in for Windows' regedit.exe, with only "/e <file> <key>": it writes the key and every
// subkey below it to a .reg file in UTF-16 with a BOM, as regedit's export does.
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 3 || !args[0].Equals("/e", StringComparison.OrdinalIgnoreCase))
            return 1;

        int slash = (args[2] + "\\").IndexOf('\\');
        RegistryKey root;
        switch (args[2].Substring(0, slash).ToUpperInvariant())
        {
            case "HKEY_CLASSES_ROOT": root = Registry.ClassesRoot; break;
            case "HKEY_CURRENT_USER": root = Registry.CurrentUser; break;
            case "HKEY_LOCAL_MACHINE": root = Registry.LocalMachine; break;
            case "HKEY_USERS": root = Registry.Users; break;
            default: return 1;
        }

        using (RegistryKey key = slash < args[2].Length ? root.OpenSubKey(args[2].Substring(slash + 1)) : root)
        {
            if (key == null)
                return 1;

            using (StreamWriter writer = new StreamWriter(args[1], false, Encoding.Unicode))
            {
                writer.WriteLine("Windows Registry Editor Version 5.00");
                writer.WriteLine();
                Write(writer, key);
            }
        }
        return 0;
    }

    static void Write(StreamWriter writer, RegistryKey key)
    {
        writer.WriteLine($"[{key.Name}]");
        foreach (string name in key.GetValueNames())
        {
            string line = name.Length == 0 ? "@=" : $"\"{Escape(name)}\"=";
            object value = key.GetValue(name);
            // Only DWORD values get their own form in this stub; every other kind, binary and
            // multi-string included, is written as the quoted ToString text, unlike regedit, which
            // writes such values as hex data.
            writer.WriteLine(key.GetValueKind(name) == RegistryValueKind.DWord
                ? line + $"dword:{(int)value:x8}"
                : line + $"\"{Escape(value.ToString())}\"");
        }
        writer.WriteLine();

        foreach (string subKeyName in key.GetSubKeyNames())
            using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                Write(writer, subKey);
    }

    static string Escape(string text)
    {
        return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }
}
