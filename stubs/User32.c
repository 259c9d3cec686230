/* Stand-in for User32.dll's SendMessage (Windows). A window handle here points at the window procedure
   that the host keeps for that window; SendMessage hands the message to it and returns its answer. */
#include <stdint.h>

typedef intptr_t (*WNDPROC)(void *hWnd, int msg, int wParam, intptr_t lParam);

int SendMessage(void *hWnd, int msg, int wParam, intptr_t lParam)
{
    return (int)(*(WNDPROC *)hWnd)(hWnd, msg, wParam, lParam);
}
