/* Stand-in for Windows' shell32.dll, with only PickIconDlg, which on Windows lets the person pick
   an icon. Here the person always accepts the icon shown: the file and the index stay as given. */
int PickIconDlg(void *owner, void *file, int file_size, int *index)
{
    return 1;
}
