// Stand-in for the NLocalizer library, which is not served here. It reads
// Languages/<CurrentLanguage>.lang beside the running exe, one "Target.Member=Text" a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace NLocalizer
{
    public class Translation
    {
        public string CurrentLanguage { get; set; }
    }

    public static class Translator
    {
        public static Translation Translation { get; } = new Translation();

        /// <summary>
        /// Sets each public static string field Member of the loaded class named Target.
        /// </summary>
        public static void Translate()
        {
            foreach (var line in Lines())
            {
                var fields = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(assembly => !assembly.IsDynamic)
                    .SelectMany(ExportedTypes)
                    .Where(type => type.Name == line[0])
                    .Select(type => type.GetField(line[1], BindingFlags.Public | BindingFlags.Static))
                    .Where(field => field != null && field.FieldType == typeof(string));
                foreach (var field in fields)
                    field.SetValue(null, line[2]);
            }
        }

        /// <summary>
        /// Sets the Text of each component that a line names as "control's Name.field's name": a
        /// control at any depth, a tool strip item or a column header, each held in a field of the form.
        /// </summary>
        public static void Translate(Control control)
        {
            foreach (var line in Lines().Where(line => line[0] == control.Name))
            {
                var item = control.GetType().GetField(line[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(control);
                item?.GetType().GetProperty("Text")?.SetValue(item, line[2]);
            }
        }

        private static IEnumerable<Type> ExportedTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes();
            }
            catch (Exception)
            {
                return Type.EmptyTypes;
            }
        }

        /// <summary>
        /// Each line of the current language's file as { Target, Member, Text }; none without a file.
        /// </summary>
        private static IEnumerable<string[]> Lines()
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", Translation.CurrentLanguage + ".lang");
            if (string.IsNullOrEmpty(Translation.CurrentLanguage) || !File.Exists(file))
                yield break;

            foreach (var line in File.ReadAllLines(file))
            {
                int equals = line.IndexOf('=');
                int dot = equals < 0 ? -1 : line.LastIndexOf('.', equals);
                if (dot > 0)
                    yield return new[] { line.Substring(0, dot), line.Substring(dot + 1, equals - dot - 1), line.Substring(equals + 1) };
            }
        }
    }
}
