/* Stand-in for a real serial port's modem-control lines (DTR, RTS, CTS...), which a pty lacks.
 * Mono's SerialPort sets DTR when it opens a port; on a pty the kernel answers ENOTTY and the
 * open fails. Loaded with LD_PRELOAD, this wraps ioctl so that TIOCMGET/TIOCMSET/TIOCMBIS/
 * TIOCMBIC succeed when the real call fails with ENOTTY (TIOCMGET then reports no lines set);
 * every other request passes through unchanged.
 * Build: cc -shared -fPIC -o ptyioctl.so stubs/ptyioctl.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int rc = real(fd, request, arg);
    if (rc == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET ||
                                        request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}
