/*
 * Stand-in for the Win32 DLLs that TalteZa calls (kernel32, user32, shell32), mapped by the
 * dllmap entries of TalteZa.exe.config on machines without Windows. The Explorer stand-in
 * prints the folder and the file it was asked to show.
 *
 * Loaded with LD_PRELOAD, it is also the pty shim: Mono's SerialPort sets the modem lines
 * (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC), which fail with ENOTTY on a pseudo-terminal; those
 * four requests are then emulated per file descriptor.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>

int AttachConsole(int process_id) { return 1; }

int ShowWindowAsync(void *hwnd, int cmd_show) { return 1; }

int SetForegroundWindow(void *hwnd) { return 1; }

int SendMessage(void *hwnd, int msg, unsigned int wparam, void *lparam) { return 0; }

/* The "item list" is the path itself, converted from UTF-16 to UTF-8. */
void *ILCreateFromPathW(const uint16_t *path)
{
    if (!path) return NULL;
    size_t len = 0;
    while (path[len]) len++;
    char *out = malloc(len * 3 + 1), *p = out;
    for (size_t i = 0; i < len; i++) {
        uint32_t c = path[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < len) c = 0x10000 + ((c - 0xD800) << 10) + (path[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

void ILFree(void *pidl) { free(pidl); }

int SHOpenFolderAndSelectItems(void *pidl_folder, unsigned int cidl, void *apidl, unsigned int flags)
{
    const char *path = pidl_folder;
    const char *slash = strrchr(path, '/');
    int folder_len = slash ? (int)(slash - path) : 0;
    printf("Explorer: folder %.*s, selected %s\n", folder_len, path, slash ? slash + 1 : path);
    fflush(stdout);
    return 0;
}

#define MAX_FD 1024
static int modem_lines[MAX_FD];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result != -1 || (errno != ENOTTY && errno != EINVAL) || fd < 0 || fd >= MAX_FD) return result;
    int *bits = arg;
    switch (request) {
    case TIOCMGET: *bits = modem_lines[fd]; return 0;
    case TIOCMSET: modem_lines[fd] = *bits; return 0;
    case TIOCMBIS: modem_lines[fd] |= *bits; return 0;
    case TIOCMBIC: modem_lines[fd] &= ~*bits; return 0;
    }
    return result;
}
