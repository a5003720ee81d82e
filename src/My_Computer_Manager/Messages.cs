/*
 * Holds the user-facing message texts as public, non-readonly static strings, so other code can
 * replace any of them while the program runs.
 */
namespace My_Computer_Manager
{
    public static class Messages
    {
        public static string IconMissing = "Provide valid location of icon file.";
        /// <summary>
        /// A format string whose {0} placeholder must be filled with string.Format before it is
        /// shown.
        /// </summary>
        public static string FileFolderMissing = "Provide location of {0} on your hard drive.";
        public static string EmptyNameError = "Name must not be empty.";
        public static string AccessDenied = "Access denied";
        public static string ShortcutRemovedTitle = "Shortcut removed.";
        public static string ShortcutRemovedDesc = "Shortcut removed successfully. Refresh the window to see the changes.";
        public static string Unremovable = "Unable to remove this shortcut. You don't have sufficient rights to remove this shortcut.";
        public static string Uneditable = "You are not allowed to edit this shortcut.";
        public static string AddShortcutTitle = "Add Shortcut";
        public static string EditShortcutTitle = "Edit Shortcut";
    }
}
