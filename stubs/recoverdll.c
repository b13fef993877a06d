/*
 * Stand-in for the receiver's native library RecoverDLL.dll and for user32's
 * RegisterDeviceNotification, so that LorvaVex runs without a receiver and without Windows.
 * It is not the vendor's library: it simulates one receiver described by the text file named in
 * RECOVERDLL_DONGLE (key=value lines, # comments):
 *   present=1|0  mode=boot|normal  pid=051A|051C  eeprom=<hex bytes from address 0>
 *   blver=<boot loader text at 0x3D of the boot info block>  fwver=<normal firmware version block>
 *   services=<running service names, comma-separated>
 * The file is read again whenever it changes; what the program writes stays in memory.
 * Arrivals and removals reach the registered window as WM_DEVICECHANGE, posted through X11
 * the way Mono's WinForms posts messages.
 */
#include <X11/Xlib.h>
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <unistd.h>

#define BOOT_VID 0x170D
#define BOOT_PID 0x0100
#define NORMAL_VID 0x1532
#define EEPROM_SIZE 0x10000
#define BLOCK_SIZE 512
#define BLVER_OFFSET 0x3D
#define FW_CHUNK 18
#define WM_DEVICECHANGE 0x0219
#define DBT_DEVICEARRIVAL 0x8000
#define DBT_DEVICEREMOVECOMPLETE 0x8004
#define DBT_DEVTYP_DEVICEINTERFACE 5
#define RECORD_SIZE 128
#define RECORDS 32

typedef struct { unsigned int vid, pid; } handle_t;

static struct {
    int present, boot, flash_step, driver;
    unsigned int pid;
    unsigned char eeprom[EEPROM_SIZE];
    char boot_info[BLOCK_SIZE], version[BLOCK_SIZE], services[1024];
} dev = { .driver = 1 };

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char *file_text;
static unsigned long window;
static Display *display;
static unsigned char *records;
static int next_record;

static unsigned int cur_vid(void) { return dev.boot ? BOOT_VID : NORMAL_VID; }
static unsigned int cur_pid(void) { return dev.boot ? BOOT_PID : dev.pid; }

static int ignore_x_error(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

/* Posts WM_DEVICECHANGE with a DEV_BROADCAST_DEVICEINTERFACE naming vid/pid to the window. */
static void post(unsigned int vid, unsigned int pid, int arrival)
{
    if (!window)
        return;
    if (!display) {
        XSetErrorHandler(ignore_x_error);
        display = XOpenDisplay(NULL);
        if (!display)
            return;
    }
    if (!records) {
        /* Message fields travel as 32-bit values, so the records must lie below 2 GiB. */
        records = mmap((void *)0x10000000, RECORD_SIZE * RECORDS, PROT_READ | PROT_WRITE,
                       MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
#ifdef MAP_32BIT
        if (records == MAP_FAILED)
            records = mmap(NULL, RECORD_SIZE * RECORDS, PROT_READ | PROT_WRITE,
                           MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
#endif
        if (records == MAP_FAILED) {
            records = NULL;
            return;
        }
    }
    unsigned char *rec = records + RECORD_SIZE * next_record;
    next_record = (next_record + 1) % RECORDS;
    memset(rec, 0, RECORD_SIZE);
    int *head = (int *)rec;
    head[0] = RECORD_SIZE;
    head[1] = DBT_DEVTYP_DEVICEINTERFACE;
    snprintf((char *)rec + 28, RECORD_SIZE - 28,
             "\\\\?\\USB#VID_%04X&PID_%04X#0001#{a5dcbf10-6530-11d2-901f-00c04fb951ed}", vid, pid);

    XEvent ev;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.display = display;
    ev.xclient.window = window;
    ev.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)window;
    ev.xclient.data.l[1] = WM_DEVICECHANGE;
    ev.xclient.data.l[2] = arrival ? DBT_DEVICEARRIVAL : DBT_DEVICEREMOVECOMPLETE;
    ev.xclient.data.l[3] = (long)(unsigned long)rec;
    XSendEvent(display, window, False, NoEventMask, &ev);
    XFlush(display);
}

static void leave(void) { post(cur_vid(), cur_pid(), 0); }
static void arrive(void) { post(cur_vid(), cur_pid(), 1); }

static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* Makes the receiver what the file text says, with removal and arrival messages for the change. */
static void apply(char *text)
{
    int was_present = dev.present;
    unsigned int old_vid = cur_vid(), old_pid = cur_pid();

    dev.present = 1;
    dev.boot = 1;
    dev.pid = 0x051A;
    dev.flash_step = 0;
    memset(dev.eeprom, 0, sizeof dev.eeprom);
    memset(dev.boot_info, 0, sizeof dev.boot_info);
    memset(dev.version, 0, sizeof dev.version);
    dev.services[0] = '\0';

    for (char *line = strtok(text, "\n"); line; line = strtok(NULL, "\n")) {
        char *eq = strchr(line, '=');
        if (*trim(line) == '#' || !eq)
            continue;
        *eq = '\0';
        char *key = trim(line), *value = trim(eq + 1);
        if (!strcmp(key, "present"))
            dev.present = atoi(value) != 0;
        else if (!strcmp(key, "mode"))
            dev.boot = strcmp(value, "normal") != 0;
        else if (!strcmp(key, "pid"))
            dev.pid = (unsigned int)strtoul(value, NULL, 16);
        else if (!strcmp(key, "eeprom")) {
            size_t n = 0;
            unsigned int byte;
            for (char *p = value; n < EEPROM_SIZE && *p;) {
                if (isspace((unsigned char)*p)) {
                    p++;
                    continue;
                }
                if (sscanf(p, "%2x", &byte) != 1)
                    break;
                dev.eeprom[n++] = (unsigned char)byte;
                p += isxdigit((unsigned char)p[1]) ? 2 : 1;
            }
        } else if (!strcmp(key, "blver"))
            strncpy(dev.boot_info + BLVER_OFFSET, value, BLOCK_SIZE - BLVER_OFFSET - 1);
        else if (!strcmp(key, "fwver"))
            strncpy(dev.version, value, BLOCK_SIZE - 1);
        else if (!strcmp(key, "services"))
            snprintf(dev.services, sizeof dev.services, ",%s,", value);
    }

    int same = was_present && dev.present && old_vid == cur_vid() && old_pid == cur_pid();
    if (was_present && !same)
        post(old_vid, old_pid, 0);
    if (dev.present && !same)
        arrive();
}

/* Reads the file again and applies it when its text has changed; called with the lock held. */
static void refresh(void)
{
    const char *path = getenv("RECOVERDLL_DONGLE");
    char *text = NULL;
    size_t size = 0;
    FILE *f = path ? fopen(path, "rb") : NULL;
    if (f) {
        FILE *mem = open_memstream(&text, &size);
        int c;
        while ((c = fgetc(f)) != EOF)
            fputc(c, mem);
        fclose(mem);
        fclose(f);
    } else
        text = strdup("present=0");
    if (file_text && !strcmp(file_text, text)) {
        free(text);
        return;
    }
    free(file_text);
    file_text = strdup(text);
    apply(text);
    free(text);
}

/* True when the handle names the receiver as it answers now. */
static int answers(const handle_t *h)
{
    return h && dev.present && h->vid == cur_vid() && h->pid == cur_pid();
}

static void *watch(void *arg)
{
    (void)arg;
    for (;;) {
        usleep(200000);
        pthread_mutex_lock(&lock);
        refresh();
        pthread_mutex_unlock(&lock);
    }
    return NULL;
}

#define BEGIN pthread_mutex_lock(&lock); refresh();
#define END(value) do { int result_ = (value); pthread_mutex_unlock(&lock); return result_; } while (0)

void *OpenDevice(unsigned int vid, unsigned int pid)
{
    BEGIN
    handle_t *h = NULL;
    if (dev.present && vid == cur_vid() && pid == cur_pid()) {
        h = malloc(sizeof *h);
        h->vid = vid;
        h->pid = pid;
    }
    pthread_mutex_unlock(&lock);
    return h;
}

void CloseDevice(void *handle) { free(handle); }

static int flash_step(void *handle, int from)
{
    BEGIN
    int ok = answers(handle) && dev.boot && (from == 0 || dev.flash_step == from);
    if (ok)
        dev.flash_step = from + 1;
    END(ok);
}

int SetPinMux(void *handle) { return flash_step(handle, 0); }
int SetSMDataStep1(void *handle) { return flash_step(handle, 1); }
int SetSMDataStep2(void *handle) { return flash_step(handle, 2); }

static int transfer(void *handle, unsigned int addr, unsigned char *data, unsigned short len, int write)
{
    BEGIN
    int ok = answers(handle) && dev.boot && dev.flash_step == 3 && data
             && (unsigned long)addr + len <= EEPROM_SIZE;
    if (ok && write)
        memcpy(dev.eeprom + addr, data, len);
    else if (ok)
        memcpy(data, dev.eeprom + addr, len);
    END(ok);
}

int ReadByteData(void *handle, unsigned int addr, unsigned char *data, unsigned short len)
{
    return transfer(handle, addr, data, len, 0);
}

int WriteByteData(void *handle, unsigned int addr, unsigned char *data, unsigned short len)
{
    return transfer(handle, addr, data, len, 1);
}

int DevReset(void *handle)
{
    BEGIN
    int ok = answers(handle);
    if (ok) {
        static const unsigned char blank[8];
        leave();
        dev.flash_step = 0;
        dev.boot = !memcmp(dev.eeprom, blank, sizeof blank);
        arrive();
    }
    END(ok);
}

int GetFWVersion(void *handle, unsigned char offset, unsigned char *data)
{
    BEGIN
    int ok = answers(handle) && data;
    if (ok)
        memcpy(data, (dev.boot ? dev.boot_info : dev.version) + offset, FW_CHUNK);
    END(ok);
}

int UnstallAudioDriver(void)
{
    BEGIN
    int was = dev.driver;
    dev.driver = 0;
    END(was);
}

void EnumerationDevice(void)
{
    BEGIN
    dev.driver = 1;
    if (dev.present) {
        leave();
        arrive();
    }
    pthread_mutex_unlock(&lock);
}

int DoStopSvc(const char *name)
{
    BEGIN
    char needle[256];
    snprintf(needle, sizeof needle, ",%s,", name ? name : "");
    char *at = strstr(dev.services, needle);
    if (at)
        memmove(at, at + strlen(needle) - 1, strlen(at + strlen(needle) - 1) + 1);
    END(at != NULL);
}

void *RegisterDeviceNotification(void *hwnd, void *filter, int flags)
{
    static pthread_t watcher;
    (void)filter;
    (void)flags;
    BEGIN
    if (!window)
        pthread_create(&watcher, NULL, watch, NULL);
    window = (unsigned long)hwnd;
    pthread_mutex_unlock(&lock);
    return &window;
}
