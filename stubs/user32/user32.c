/* Stand-in for Windows' user32.dll, built into libuser32.so beside Update.exe, where Mono looks for user32.dll.
   It has only what FrmMain's drag handler calls, answers success and moves nothing: there is no Windows window manager here. */

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hwnd, int wMsg, int wParam, int lParam)
{
    return 1;
}
