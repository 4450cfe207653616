/* Stand-in for the two functions of Windows' user32.dll that 打开鼠标所在窗口路径 imports,
 * for Mono on Linux with an X display. Not part of the program: built as libuser32.so and
 * libUser32.so, the names Mono looks for on LD_LIBRARY_PATH. */
#include <X11/Xlib.h>
#include <X11/extensions/XRes.h>
#include <stdint.h>

typedef struct { int x, y; } POINT;

/* The top-level window at the screen point, 0 where there is none. */
intptr_t WindowFromPoint(POINT pt)
{
	Display *d = XOpenDisplay(NULL);
	if (!d) return 0;
	Window child = 0;
	int x, y;
	XTranslateCoordinates(d, DefaultRootWindow(d), DefaultRootWindow(d), pt.x, pt.y, &x, &y, &child);
	XCloseDisplay(d);
	return (intptr_t)child;
}

/* Writes the id of the process whose X client owns the window (0 when unknown) and returns it
 * as the thread id too: a process's main thread has the process's id on Linux. */
int GetWindowThreadProcessId(int hWnd, int *pid)
{
	*pid = 0;
	Display *d = XOpenDisplay(NULL);
	if (!d) return 0;
	XResClientIdSpec spec = { (XID)(unsigned int)hWnd, XRES_CLIENT_ID_PID_MASK };
	long n = 0;
	XResClientIdValue *ids = NULL;
	if (XResQueryClientIds(d, 1, &spec, &n, &ids) == Success)
	{
		for (long i = 0; i < n && *pid <= 0; i++)
			*pid = XResGetClientPid(&ids[i]);
		if (*pid < 0) *pid = 0;
		XResClientIdsDestroy(n, ids);
	}
	XCloseDisplay(d);
	return *pid;
}
