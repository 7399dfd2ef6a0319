/*
 * Stub, not Windows: a stand-in for the kernel32.dll serial calls that SerialPort_Kernel makes,
 * doing the work on a Linux tty (App.config maps kernel32.dll to libkernel32.so under Mono).
 * Loaded with LD_PRELOAD, it also answers the modem-line ioctls that a pseudo-terminal refuses,
 * so that Mono's System.IO.Ports.SerialPort opens the kit stand-in's port.
 * Built by the build (src/EPD_Kit_Tool.csproj) into stubs/libkernel32.so.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAX_FD 1024
#define PURGE_TXABORT 1
#define PURGE_TXCLEAR 4
#define PURGE_RXCLEAR 8

typedef struct
{
    int ReadIntervalTimeout;
    int ReadTotalTimeoutMultiplier;
    int ReadTotalTimeoutConstant;
    int WriteTotalTimeoutMultiplier;
    int WriteTotalTimeoutConstant;
} COMMTIMEOUTS;

static int read_timeout[MAX_FD];
static volatile int reading[MAX_FD]; /* a ReadFile call is waiting on this handle */

static const tcflag_t sizes[] = { CS5, CS6, CS7, CS8 };
static const struct { int baud; speed_t speed; } speeds[] = {
    { 9600, B9600 }, { 19200, B19200 }, { 38400, B38400 }, { 57600, B57600 }, { 115200, B115200 }, { 230400, B230400 }
};

/* "\\.\NAME" opens NAME, for example \\.\/dev/ttyUSB0. */
int CreateFile(const char *name, unsigned access, int share, int security, int disposition, int flags, int templ)
{
    if (strncmp(name, "\\\\.\\", 4) == 0) name += 4;
    return open(name, O_RDWR | O_NOCTTY);
}

int CloseHandle(int fd)
{
    return close(fd) == 0;
}

/* The DCB holds BaudRate at byte 4, and ByteSize, Parity (0 none, 1 odd, 2 even, 3 mark,
   4 space) and StopBits (0 one, 1 one and a half, 2 two) at bytes 18, 19 and 20. */
int GetCommState(int fd, unsigned char *dcb)
{
    struct termios t;
    int baud = 0;
    if (tcgetattr(fd, &t) != 0) return 0;
    for (unsigned i = 0; i < sizeof speeds / sizeof speeds[0]; i++)
        if (speeds[i].speed == cfgetospeed(&t)) baud = speeds[i].baud;
    memcpy(dcb + 4, &baud, sizeof baud);
    for (unsigned i = 0; i < sizeof sizes / sizeof sizes[0]; i++)
        if (sizes[i] == (t.c_cflag & CSIZE)) dcb[18] = (unsigned char)(5 + i);
    dcb[19] = !(t.c_cflag & PARENB) ? 0 : ((t.c_cflag & CMSPAR) ? 3 : 1) + !(t.c_cflag & PARODD);
    dcb[20] = (t.c_cflag & CSTOPB) ? (dcb[18] == 5 ? 1 : 2) : 0;
    return 1;
}

/* Raw mode with the DCB's speed, byte size, parity and stop bits. As on Windows, a byte size
   outside 5 to 8, another parity, or stop bits that do not suit the byte size fail, and nothing
   is changed. */
int SetCommState(int fd, const unsigned char *dcb)
{
    struct termios t;
    int baud;
    memcpy(&baud, dcb + 4, sizeof baud);
    if (dcb[18] < 5 || dcb[18] > 8 || dcb[19] > 4 || dcb[20] > 2 || (dcb[20] == 1 && dcb[18] != 5) || (dcb[20] == 2 && dcb[18] == 5)) return 0;
    if (tcgetattr(fd, &t) != 0) return 0;
    cfmakeraw(&t);
    t.c_cflag &= ~(CSIZE | PARENB | PARODD | CMSPAR | CSTOPB);
    t.c_cflag |= sizes[dcb[18] - 5] | (dcb[19] ? PARENB : 0) | (dcb[19] % 2 ? PARODD : 0) | (dcb[19] > 2 ? CMSPAR : 0) | (dcb[20] ? CSTOPB : 0);
    t.c_cflag |= CLOCAL | CREAD;
    t.c_cc[VMIN] = 0;
    t.c_cc[VTIME] = 0;
    for (unsigned i = 0; i < sizeof speeds / sizeof speeds[0]; i++)
        if (speeds[i].baud == baud) cfsetspeed(&t, speeds[i].speed);
    return tcsetattr(fd, TCSANOW, &t) == 0;
}

int GetCommTimeouts(int fd, COMMTIMEOUTS *timeouts)
{
    if (fd < 0 || fd >= MAX_FD) return 0;
    memset(timeouts, 0, sizeof *timeouts);
    timeouts->ReadTotalTimeoutConstant = read_timeout[fd];
    return 1;
}

int SetCommTimeouts(int fd, const COMMTIMEOUTS *timeouts)
{
    if (fd < 0 || fd >= MAX_FD) return 0;
    read_timeout[fd] = timeouts->ReadTotalTimeoutConstant;
    return 1;
}

/* As on Windows, the receive clear leaves alone what a waiting ReadFile call takes. */
int PurgeComm(int fd, unsigned flags)
{
    if ((flags & PURGE_RXCLEAR) && !(fd >= 0 && fd < MAX_FD && reading[fd]) && tcflush(fd, TCIFLUSH) != 0) return 0;
    if ((flags & (PURGE_TXABORT | PURGE_TXCLEAR)) && tcflush(fd, TCOFLUSH) != 0) return 0;
    return 1;
}

/* Waits up to ReadTotalTimeoutConstant ms for data; 0 bytes read when the time passed. Fails once
   the device is gone (the other end of a pseudo-terminal closed). */
int ReadFile(int fd, unsigned char *buffer, int count, int *read_count, void *overlapped)
{
    struct pollfd p = { fd, POLLIN, 0 };
    ssize_t n;
    *read_count = 0;
    if (fd < 0 || fd >= MAX_FD) return 0;
    reading[fd] = 1;
    n = poll(&p, 1, read_timeout[fd]);
    if (n < 0 && errno == EINTR) n = 0; /* a signal to the runtime is no failure: nothing came yet */
    if (n > 0 && (n = read(fd, buffer, count)) == 0) n = -1; /* the end of the file: the device is gone */
    reading[fd] = 0;
    if (n <= 0) return n == 0;
    *read_count = (int)n;
    return 1;
}

int WriteFile(int fd, const unsigned char *buffer, int count, int *written, void *overlapped)
{
    *written = 0;
    while (*written < count)
    {
        ssize_t n = write(fd, buffer + *written, count - *written);
        if (n < 0 && errno == EINTR) continue;
        if (n < 0) return 0;
        *written += (int)n;
    }
    return 1;
}

/* Modem lines for a pseudo-terminal: kept here where the kernel says ENOTTY. */
int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
    va_list ap;
    void *arg;
    int result;
    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl) real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && arg != NULL)
    {
        int *value = (int *)arg;
        switch (request)
        {
        case TIOCMGET: *value = lines; return 0;
        case TIOCMSET: lines = *value; return 0;
        case TIOCMBIS: lines |= *value; return 0;
        case TIOCMBIC: lines &= ~*value; return 0;
        }
    }
    return result;
}
