/*
 * Writes shortcuts into the registry the way the shell keeps them: a CLSID key holding the name
 * and open command, plus an empty GUID key under a NameSpace. Because a Seed snapshots the
 * existing GUIDs when it is built, its Dispose removes every shortcut that appeared since, whoever
 * made it. Ui runs modal dialogs from a timer and finds controls by name or by a test. The
 * assembly attribute turns off parallel test runs, since the tests share these registry keys and
 * static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace My_Computer_Manager.Tests
{
    /// <summary>
    /// Shortcuts written into the registry as the shell keeps them. Dispose removes them, and every
    /// other shortcut and copy that the test made.
    /// </summary>
    internal sealed class Seed : IDisposable
    {
        /// <summary>
        /// Both paths are relative to HKEY_LOCAL_MACHINE. Add's place argument and NameSpace take
        /// one of them.
        /// </summary>
        public const string MyComputer = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\MyComputer\NameSpace";
        public const string ControlPanel = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\ControlPanel\NameSpace";

        /// <summary>
        /// Compared without regard to case because registry key names ignore case.
        /// </summary>
        private readonly HashSet<string> before = new HashSet<string>(Guids(), StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A new temporary folder for each Seed. Dispose deletes it and everything in it.
        /// </summary>
        public readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// A null name skips the default value, and a null command skips the Shell\open\command
        /// key. The result is a braced GUID, the form used for key names under CLSID.
        /// </summary>
        public string Add(string name, string command, string place = MyComputer)
        {
            string guid = $"{{{Guid.NewGuid()}}}";
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey($"CLSID\\{guid}"))
            {
                if (name != null)
                    key.SetValue("", name);
                if (command != null)
                    key.CreateSubKey(@"Shell\open\command").SetValue("", command);
            }
            // The empty key named by the GUID is what places the shortcut. Close releases the
            // returned handle.
            Registry.LocalMachine.CreateSubKey($"{place}\\{guid}").Close();
            return guid;
        }

        public static RegistryKey Clsid(string guid) => Registry.ClassesRoot.OpenSubKey($"CLSID\\{guid}");

        public static RegistryKey NameSpace(string place, string guid) => Registry.LocalMachine.OpenSubKey($"{place}\\{guid}");

        /// <summary>
        /// Yields GUIDs from both namespaces. A missing NameSpace key adds none, and a GUID under
        /// both places is yielded twice.
        /// </summary>
        private static IEnumerable<string> Guids()
        {
            foreach (string place in new[] { MyComputer, ControlPanel })
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(place))
                    foreach (string guid in key?.GetSubKeyNames() ?? new string[0])
                        yield return guid;
        }

        public void Dispose()
        {
            // ToList finishes reading the names, and closes the NameSpace keys, before anything is
            // deleted. Passing false lets keys that the test already removed pass without an
            // exception.
            foreach (string guid in Guids().Where(guid => !this.before.Contains(guid)).ToList())
            {
                Registry.ClassesRoot.DeleteSubKeyTree($"CLSID\\{guid}", false);
                Registry.LocalMachine.DeleteSubKeyTree($"{MyComputer}\\{guid}", false);
                Registry.LocalMachine.DeleteSubKeyTree($"{ControlPanel}\\{guid}", false);
            }
            Directory.Delete(this.Folder, true);
            // A folder of that name under the current working directory is removed too, if one
            // exists.
            if (Directory.Exists("ZalroVia"))
                Directory.Delete("ZalroVia", true);
        }
    }

    internal static class Ui
    {
        /// <summary>
        /// Runs act, and answers the modal windows that it opens from a timer on this thread, which
        /// their own message loop runs: each tick hands the open one to the next step, and once the
        /// steps are done it is closed, so that the test ends.
        /// </summary>
        public static void Answer(Action act, params Action<Form>[] steps)
        {
            int step = 0;
            // The Windows Forms timer ticks through the message loop of this thread, so it keeps
            // firing while ShowDialog's own loop runs inside act.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                    // With one step, the first tick fills in the dialog. If the dialog is still
                    // open on a later tick, that tick closes it, so the ShowDialog inside act
                    // returns.
                    if (form != null && step < steps.Length)
                        steps[step++](form);
                    else
                        form?.Close();
                };
                // Started before act because act blocks until its dialogs close. Disposing the
                // timer stops it once act returns.
                timer.Start();
                act();
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants, and throws unless exactly one control has the name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            // Direct children are checked before descending, and only as far as needed. Returns
            // null when nothing matches.
            return parent.Controls.OfType<T>().Where(match)
                .Concat(parent.Controls.Cast<Control>().Select(child => Find(child, match)))
                .FirstOrDefault(control => control != null);
        }
    }
}
