/* Stands in for the Windows user32 library: only the calls that KeyboardHook and TitleBarUpdater
 * make, each with the arguments and results their DllImport lines declare, over one plain
 * window (rect, style, shown state), the cursor position and the installed keyboard hook.
 * The stub_ calls are not Windows API: they let the stand-in host (Stubs.User32Host) press keys,
 * move the cursor, resize the window as the player does and read the window. */
#include <stdint.h>

typedef struct {
    uint32_t vkCode;
    uint32_t scanCode;
    uint32_t flags;
    uint32_t time;
    uintptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

/* KeyboardHook.HookProc: int (int nCode, IntPtr wParam, ref KBDLLHOOKSTRUCT lParam) */
typedef int (*HookProc)(int nCode, intptr_t wParam, KBDLLHOOKSTRUCT *lParam);

typedef struct {
    int x;
    int y;
} POINT;

#define GWL_STYLE -16
#define SWP_NOSIZE 0x0001
#define SWP_NOMOVE 0x0002
#define SWP_SHOWWINDOW 0x0040
#define SWP_HIDEWINDOW 0x0080
#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101
#define WM_SYSKEYDOWN 0x0104
#define WM_SYSKEYUP 0x0105
#define LLKHF_EXTENDED 0x01
#define LLKHF_ALTDOWN 0x20
#define LLKHF_UP 0x80

/* shown: the nCmdShow values SW_HIDE, SW_SHOWNORMAL, SW_SHOWMINIMIZED, SW_SHOWMAXIMIZED */
enum { SHOWN_HIDDEN = 0, SHOWN_NORMAL = 1, SHOWN_MINIMIZED = 2, SHOWN_MAXIMIZED = 3 };

/* The program's window, made when the program first asks for it: WS_OVERLAPPEDWINDOW |
 * WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN, 1024x768 at the top-left corner. */
#define WINDOW_HANDLE ((intptr_t)0x10010)
#define WINDOW_STYLE 0x16CF0000u

static int window_made;
static int window_x, window_y, window_w, window_h;
static uint32_t window_style;
static int window_shown;
static POINT cursor;

#define HOOK_HANDLE ((intptr_t)0x20020)

static HookProc hook;

static intptr_t window(void)
{
    if (!window_made) {
        window_made = 1;
        window_x = 0;
        window_y = 0;
        window_w = 1024;
        window_h = 768;
        window_style = WINDOW_STYLE;
        window_shown = SHOWN_NORMAL;
    }
    return WINDOW_HANDLE;
}

static int is_window(intptr_t hWnd)
{
    return window_made && hWnd == WINDOW_HANDLE;
}

intptr_t GetActiveWindow(void)
{
    return window();
}

int SetWindowPos(intptr_t hWnd, intptr_t hWndInsertAfter, int16_t X, int16_t Y, int16_t cx, int16_t cy, uint32_t uFlags)
{
    (void)hWndInsertAfter;
    if (!is_window(hWnd))
        return 0;
    if (!(uFlags & SWP_NOMOVE)) {
        window_x = X;
        window_y = Y;
    }
    if (!(uFlags & SWP_NOSIZE)) {
        window_w = cx;
        window_h = cy;
    }
    if ((uFlags & SWP_SHOWWINDOW) && window_shown == SHOWN_HIDDEN)
        window_shown = SHOWN_NORMAL;
    if (uFlags & SWP_HIDEWINDOW)
        window_shown = SHOWN_HIDDEN;
    return 1;
}

/* The style is a 32-bit LONG: it comes back in the low half of the IntPtr, the upper half zero,
 * as a 32-bit result leaves the register on x64. */
intptr_t SetWindowLong(intptr_t hWnd, int nIndex, uint32_t dwNewLong)
{
    uint32_t previous;

    if (!is_window(hWnd) || nIndex != GWL_STYLE)
        return 0;
    previous = window_style;
    window_style = dwNewLong;
    return (intptr_t)previous;
}

intptr_t GetWindowLong(intptr_t hWnd, int nIndex)
{
    if (!is_window(hWnd) || nIndex != GWL_STYLE)
        return 0;
    return (intptr_t)window_style;
}

int GetCursorPos(POINT *lpPoint)
{
    *lpPoint = cursor;
    return 1;
}

/* Returns whether the window was visible before. */
int ShowWindow(intptr_t hwnd, int nCmdShow)
{
    int was_visible;

    if (!is_window(hwnd))
        return 0;
    was_visible = window_shown != SHOWN_HIDDEN;
    switch (nCmdShow) {
    case 0: /* SW_HIDE */
        window_shown = SHOWN_HIDDEN;
        break;
    case 1: /* SW_SHOWNORMAL */
    case 4: /* SW_SHOWNOACTIVATE */
    case 9: /* SW_RESTORE */
    case 10: /* SW_SHOWDEFAULT */
        window_shown = SHOWN_NORMAL;
        break;
    case 2: /* SW_SHOWMINIMIZED */
    case 6: /* SW_MINIMIZE */
    case 7: /* SW_SHOWMINNOACTIVE */
    case 11: /* SW_FORCEMINIMIZE */
        window_shown = SHOWN_MINIMIZED;
        break;
    case 3: /* SW_SHOWMAXIMIZED */
        window_shown = SHOWN_MAXIMIZED;
        break;
    case 5: /* SW_SHOW */
    case 8: /* SW_SHOWNA */
        if (window_shown == SHOWN_HIDDEN)
            window_shown = SHOWN_NORMAL;
        break;
    }
    return was_visible;
}

intptr_t SetWindowsHookEx(int code, HookProc func, intptr_t hInstance, int threadID)
{
    (void)code;
    (void)hInstance;
    (void)threadID;
    hook = func;
    return HOOK_HANDLE;
}

int UnhookWindowsHookEx(intptr_t hhook)
{
    if (hhook != HOOK_HANDLE || hook == 0)
        return 0;
    hook = 0;
    return 1;
}

/* The chain holds the one installed hook: after it the key goes on to the window (0). */
int CallNextHookEx(intptr_t hhook, int code, intptr_t wParam, KBDLLHOOKSTRUCT *lParam)
{
    (void)hhook;
    (void)code;
    (void)wParam;
    (void)lParam;
    return 0;
}

/* The keys Windows marks as extended (LLKHF_EXTENDED): arrows, the Insert/Delete/Home/End/Page
 * block, the Windows and menu keys, right Ctrl and Alt, Num Lock, Print Screen and keypad '/'. */
static int extended(int vkCode)
{
    switch (vkCode) {
    case 0x21: case 0x22: case 0x23: case 0x24:
    case 0x25: case 0x26: case 0x27: case 0x28:
    case 0x2C: case 0x2D: case 0x2E:
    case 0x5B: case 0x5C: case 0x5D:
    case 0x6F: case 0x90: case 0xA3: case 0xA5:
        return 1;
    }
    return 0;
}

/* A key is pressed: the installed hook gets it as Windows hands it over (HC_ACTION, WM_KEYDOWN, or
 * WM_SYSKEYDOWN with LLKHF_ALTDOWN while Alt is held), once more for each auto-repeat while it is
 * held, then released (WM_KEYUP or WM_SYSKEYUP with LLKHF_UP). Returns the hook's result for the
 * first key-down: nonzero means the key was swallowed. Without a hook the key passes (0). */
int stub_key(int vkCode, int alt, int repeats)
{
    KBDLLHOOKSTRUCT key = { 0 };
    int swallowed;

    if (hook == 0)
        return 0;
    key.vkCode = (uint32_t)vkCode;
    key.flags = (extended(vkCode) ? LLKHF_EXTENDED : 0) | (alt ? LLKHF_ALTDOWN : 0);
    swallowed = hook(0, alt ? WM_SYSKEYDOWN : WM_KEYDOWN, &key);
    while (repeats-- > 0 && hook != 0)
        hook(0, alt ? WM_SYSKEYDOWN : WM_KEYDOWN, &key);
    key.flags |= LLKHF_UP;
    if (hook != 0)
        hook(0, alt ? WM_SYSKEYUP : WM_KEYUP, &key);
    return swallowed;
}

void stub_set_cursor(int x, int y)
{
    cursor.x = x;
    cursor.y = y;
}

/* The player sets its resolution: full screen covers the desktop from its corner, windowed keeps
 * the window's place. Nothing while the program has not asked for its window. */
void stub_resolution(int width, int height, int fullscreen)
{
    if (!window_made)
        return;
    if (fullscreen) {
        window_x = 0;
        window_y = 0;
    }
    window_w = width;
    window_h = height;
}

/* Reads the window. Returns 0 while the program has not asked for its window. */
int stub_window(int *x, int *y, int *w, int *h, unsigned *style, int *shown)
{
    if (!window_made)
        return 0;
    *x = window_x;
    *y = window_y;
    *w = window_w;
    *h = window_h;
    *style = window_style;
    *shown = window_shown;
    return 1;
}

/* A new run in the same process: no window yet and the cursor at 0,0. The hook stays, as
 * KeyboardHook keeps its handle in a static field. */
void stub_reset(void)
{
    window_made = 0;
    cursor.x = 0;
    cursor.y = 0;
}
