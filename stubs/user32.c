/*
 * Stand-in for Windows' user32.dll, of which FormMain's "!" button calls only SetCursorPos.
 * The build compiles it into libuser32.so beside SyncIt.exe, where Mono's DllImport("user32")
 * finds it. It moves the X pointer to that spot of the screen, as SetCursorPos does on Windows.
 */
#include <X11/Xlib.h>

int SetCursorPos(int x, int y)
{
    Display *display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    XWarpPointer(display, None, DefaultRootWindow(display), 0, 0, 0, 0, x, y);
    XFlush(display);
    XCloseDisplay(display);
    return 1;
}
