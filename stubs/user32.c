/*
 * Stand-in for the three user32.dll calls that ldCommon declares (FindWindow, GetWindowRect and
 * FlashWindow), for Mono on Linux. It is not the Windows library: it answers from the X server that
 * the Windows Forms windows live on, named by DISPLAY. Build it as libuser32.so and put its folder
 * on LD_LIBRARY_PATH, so that Mono finds it for "user32.dll".
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct
{
	int left;
	int top;
	int right;
	int bottom;
} RECT;

static Display *dpy;

static Display *OpenDisplay(void)
{
	if (dpy == NULL)
	{
		dpy = XOpenDisplay(NULL);
	}
	return dpy;
}

static Window FindByName(Display *d, Window w, const char *title)
{
	Window Root, Parent, *Children = NULL, Found = 0;
	unsigned int Count = 0, i;
	char *Name = NULL;

	if (XFetchName(d, w, &Name) && Name != NULL)
	{
		if (strcmp(Name, title) == 0)
		{
			Found = w;
		}
		XFree(Name);
	}
	if (!Found && XQueryTree(d, w, &Root, &Parent, &Children, &Count))
	{
		for (i = 0; i < Count && !Found; i++)
		{
			Found = FindByName(d, Children[i], title);
		}
		if (Children != NULL)
		{
			XFree(Children);
		}
	}
	return Found;
}

int FindWindow(const char *className, const char *windowName)
{
	Display *d = OpenDisplay();

	if (d == NULL || windowName == NULL)
	{
		return 0;
	}
	return (int)FindByName(d, DefaultRootWindow(d), windowName);
}

int GetWindowRect(int hwnd, RECT *rc)
{
	Display *d = OpenDisplay();
	XWindowAttributes Attr;
	Window Child;
	int x, y;

	if (d == NULL || hwnd == 0 || !XGetWindowAttributes(d, (Window)hwnd, &Attr))
	{
		return 0;
	}
	XTranslateCoordinates(d, (Window)hwnd, DefaultRootWindow(d), 0, 0, &x, &y, &Child);
	rc->left = x;
	rc->top = y;
	rc->right = x + Attr.width;
	rc->bottom = y + Attr.height;
	return 1;
}

int FlashWindow(void *hwnd, int state)
{
	Display *d = OpenDisplay();
	XWMHints *Hints;

	if (d == NULL || hwnd == NULL)
	{
		return 0;
	}
	Hints = XGetWMHints(d, (Window)hwnd);
	if (Hints == NULL)
	{
		Hints = XAllocWMHints();
	}
	if (state)
	{
		Hints->flags |= XUrgencyHint;
	}
	else
	{
		Hints->flags &= ~XUrgencyHint;
	}
	XSetWMHints(d, (Window)hwnd, Hints);
	XFree(Hints);
	XFlush(d);
	return 1;
}
