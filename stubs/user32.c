/*
 * Stand-in for user32's ReleaseCapture and SendMessage, which Mono does not have; built into
 * libuser32.so. FormMain calls them when its title bar is pressed, to hand the window to the
 * window manager's move loop; none exists here, so both only answer as Windows does when done.
 */
int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hwnd, int message, int wparam, int lparam)
{
    return 0;
}
