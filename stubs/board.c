/*
 * Stand-in for the joystick-interface board and for the Windows calls that the program reaches it
 * through (setupapi, user32, kernel32); App.config maps those DLL names to this library off
 * Windows (Mono's dllmap). It is not the board's firmware: it acts as one board, one HID
 * interface whose path holds the board's current PID, and answers each 65-byte output report
 * (report id, command, data) with one input report. Its state lives in memory and starts from the
 * defaults below at each start. Two environment settings name its files:
 *   BTIO42_READINGS  a text file of 8 whole numbers, the raw analog readings (0 without it),
 *                    read again at each request;
 *   BTIO42_FLASH     the programmed memory: erase empties it, each firmware record is added as
 *                    a line.
 * Strings are UTF-16, as Windows' W calls take them. Success sets errno to 0, failure to the
 * Win32 error code, since Mono reports errno as the last Win32 error.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define REPORT 65
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)

/* GUID_DEVINTERFACE_HID as it lies in memory */
static const unsigned char hid_guid[16] = { 0xb2, 0x55, 0x1e, 0x4d, 0x6f, 0xf1, 0xcf, 0x11,
                                            0x88, 0xcb, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 };

struct channel { int minimum, db_low, db_high, maximum, flags; };

static int pid = 0x0b70;
static char ident[33] = "Joystick Interface";
static int app_type = 2;
static int backlight = 80, firmware_version = 3, app_flags = 0;
static struct channel channels[8] = { [0 ... 7] = { 0, 0, 20, 1023, 0 } };
static unsigned char reply[REPORT];
static char record[1024];
static size_t record_length;
static int open_handles[64];

static int ok(void) { errno = 0; return 1; }
static int fail(int code) { errno = code; return 0; }

static int get16(const unsigned char *p) { return p[0] * 256 + p[1]; }
static void put16(unsigned char *p, int v) { p[0] = (unsigned char)(v >> 8); p[1] = (unsigned char)v; }

static void device_path(char *path, size_t size)
{
    snprintf(path, size, "\\\\?\\hid#vid_1209&pid_%04x#1&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}", pid);
}

static void read_analog(int raw[8])
{
    const char *name = getenv("BTIO42_READINGS");
    FILE *f = name ? fopen(name, "r") : NULL;
    for (int i = 0; i < 8; i++)
        if (!f || fscanf(f, "%d", &raw[i]) != 1)
            raw[i] = 0;
    if (f)
        fclose(f);
}

/* 0..1023 from the raw reading. A dead band low above the minimum makes a centre-zero axis:
   minimum..db_low gives 0..512, the dead band 512, db_high..maximum 512..1023. Otherwise one
   range: up to db_high gives 0, db_high..maximum 0..1023. Flag 1 (Raw) passes the raw reading
   through, flag 8 (Reverse) turns the output round. */
static int scaled(const struct channel *ch, int raw)
{
    int out, low_end = ch->db_low > ch->minimum ? 512 : 0;
    if (ch->flags & 1)
        return raw;
    if (raw <= ch->minimum)
        out = 0;
    else if (raw < ch->db_low)
        out = (raw - ch->minimum) * 512 / (ch->db_low - ch->minimum);
    else if (raw <= ch->db_high)
        out = low_end;
    else if (raw >= ch->maximum)
        out = 1023;
    else
        out = low_end + (raw - ch->db_high) * (1023 - low_end) / (ch->maximum - ch->db_high);
    return (ch->flags & 8) ? 1023 - out : out;
}

/* Command 9: data[2] is 0 to erase, 1 for a piece of a record, 2 for its last piece; data[3] is
   the piece's length and the text follows. */
static void flash(const unsigned char *out)
{
    const char *name = getenv("BTIO42_FLASH");
    FILE *f;
    size_t n = out[3] > REPORT - 4 ? REPORT - 4 : out[3];
    if (out[2] == 0) {
        record_length = 0;
        if (name && (f = fopen(name, "w")))
            fclose(f);
        return;
    }
    if (record_length + n < sizeof record) {
        memcpy(record + record_length, out + 4, n);
        record_length += n;
    }
    if (out[2] == 2) {
        if (name && (f = fopen(name, "a"))) {
            fprintf(f, "%.*s\n", (int)record_length, record);
            fclose(f);
        }
        record_length = 0;
    }
}

static void answer(const unsigned char *out)
{
    int raw[8], c = out[2];
    memset(reply, 0, REPORT);
    reply[1] = out[1];
    switch (out[1]) {
    case 6:  memcpy(ident, out + 2, 32); break;
    case 9:  flash(out); break;
    case 10: pid = get16(out + 2); break;
    case 11: app_type = out[2]; break;
    case 12: reply[2] = (unsigned char)app_type; memcpy(reply + 3, ident, 32); break;
    case 31:
        read_analog(raw);
        for (int i = 0; i < 8; i++)
            put16(reply + 2 + 2 * i, raw[i]);
        break;
    case 40: reply[2] = backlight; reply[3] = firmware_version; reply[4] = app_flags; break;
    case 41: backlight = out[2]; app_flags = out[3]; break;
    case 0x21:
    case 0x24:
        if (c >= 8)
            break;
        read_analog(raw);
        put16(reply + 2, raw[c]);
        put16(reply + 4, scaled(&channels[c], raw[c]));
        if (out[1] == 0x21) {
            put16(reply + 6, channels[c].minimum);
            put16(reply + 8, channels[c].db_low);
            put16(reply + 10, channels[c].db_high);
            put16(reply + 12, channels[c].maximum);
            reply[14] = (unsigned char)channels[c].flags;
        }
        break;
    case 0x22:
        if (c >= 8)
            break;
        channels[c].minimum = get16(out + 3);
        channels[c].db_low = get16(out + 5);
        channels[c].db_high = get16(out + 7);
        channels[c].maximum = get16(out + 9);
        channels[c].flags = out[11];
        break;
    }
}

static int is_open(void *h)
{
    intptr_t i = (intptr_t)h - 1;
    return i >= 0 && i < 64 && open_handles[i];
}

/* setupapi.dll */
void *SetupDiGetClassDevsW(const void *guid, const uint16_t *enumerator, void *parent, int flags)
{
    ok();
    return (void *)1;
}

int SetupDiEnumDeviceInterfaces(void *set, void *info, const void *guid, int index, unsigned char *data)
{
    if (index != 0 || memcmp(guid, hid_guid, 16) != 0)
        return fail(ERROR_NO_MORE_ITEMS);
    memcpy(data + 4, hid_guid, 16);
    return ok();
}

int SetupDiGetDeviceInterfaceDetailW(void *set, void *data, unsigned char *detail, int size, int *required, void *info)
{
    char path[128];
    int length;
    device_path(path, sizeof path);
    length = (int)strlen(path);
    if (required)
        *required = 4 + 2 * (length + 1);
    if (!detail || size < 4 + 2 * (length + 1))
        return fail(ERROR_INSUFFICIENT_BUFFER);
    for (int i = 0; i <= length; i++) {
        uint16_t ch = (unsigned char)path[i];
        memcpy(detail + 4 + 2 * i, &ch, 2);
    }
    return ok();
}

int SetupDiDestroyDeviceInfoList(void *set) { return ok(); }

/* user32.dll: no device is plugged in or out here, so there is nothing to notify. */
void *RegisterDeviceNotificationW(void *recipient, void *filter, int flags)
{
    ok();
    return (void *)1;
}

/* kernel32.dll */
void *CreateFileW(const uint16_t *name, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t attributes, void *template)
{
    char path[128];
    int i = 0;
    device_path(path, sizeof path);
    for (; path[i] && name[i] == (unsigned char)path[i]; i++)
        ;
    if (path[i] || name[i]) {
        fail(ERROR_FILE_NOT_FOUND);
        return INVALID_HANDLE_VALUE;
    }
    for (i = 0; i < 64; i++)
        if (!open_handles[i]) {
            open_handles[i] = 1;
            ok();
            return (void *)(intptr_t)(i + 1);
        }
    fail(ERROR_INVALID_HANDLE);
    return INVALID_HANDLE_VALUE;
}

int CloseHandle(void *h)
{
    if (!is_open(h))
        return fail(ERROR_INVALID_HANDLE);
    open_handles[(intptr_t)h - 1] = 0;
    return ok();
}

int WriteFile(void *h, const unsigned char *buffer, int count, int *written, void *overlapped)
{
    if (!is_open(h))
        return fail(ERROR_INVALID_HANDLE);
    if (count != REPORT)
        return fail(ERROR_INVALID_PARAMETER);
    answer(buffer);
    *written = count;
    return ok();
}

/* The reply comes at the pace of a full-speed interrupt endpoint, one report a 1 ms frame. */
int ReadFile(void *h, unsigned char *buffer, int count, int *read, void *overlapped)
{
    if (!is_open(h))
        return fail(ERROR_INVALID_HANDLE);
    if (count < REPORT)
        return fail(ERROR_INVALID_PARAMETER);
    usleep(1000);
    memcpy(buffer, reply, REPORT);
    *read = REPORT;
    return ok();
}
