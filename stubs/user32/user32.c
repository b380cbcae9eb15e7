/* Stand-in for Windows' user32.dll, which Mono does not have: the functions that GTFramework.Helpers calls.
   Mono loads it as libuser32.so from the program's folder. It answers as a desktop with no other program's
   windows would (no window under a point, no foreground window) and prints each call on stderr. */
#include <stdint.h>
#include <stdio.h>

typedef void *HWND;
typedef struct { int32_t x, y; } POINT;
typedef struct { uint32_t cbSize; HWND hwnd; uint32_t dwFlags, uCount, dwTimeout; } FLASHWINFO;

HWND GetForegroundWindow(void)
{
    fprintf(stderr, "user32: GetForegroundWindow() = 0\n");
    return 0;
}

int FlashWindowEx(FLASHWINFO *info)
{
    fprintf(stderr, "user32: FlashWindowEx(hwnd=%p, flags=%u, count=%u)\n", info->hwnd, info->dwFlags, info->uCount);
    return 0;
}

HWND WindowFromPoint(POINT point)
{
    fprintf(stderr, "user32: WindowFromPoint(%d, %d) = 0\n", point.x, point.y);
    return 0;
}

HWND GetAncestor(HWND hwnd, uint32_t flags)
{
    fprintf(stderr, "user32: GetAncestor(%p, %u) = 0\n", hwnd, flags);
    return 0;
}

int GetWindowTextW(HWND hwnd, uint16_t *text, int max)
{
    fprintf(stderr, "user32: GetWindowText(%p) = \"\"\n", hwnd);
    if (max > 0)
        text[0] = 0;
    return 0;
}

int PostMessageW(HWND hwnd, uint32_t msg, uintptr_t wparam, intptr_t lparam)
{
    fprintf(stderr, "user32: PostMessage(%p, 0x%x, %lu, %ld)\n", hwnd, msg, (unsigned long)wparam, (long)lparam);
    return hwnd != 0;
}
