/*
 * Stand-in for the Windows desktop calls (user32.dll, gdi32.dll) that the station imports, for
 * Mono on Linux, which has no such libraries. It answers as a desktop with one screen would: one
 * display mode, the size of the X screen; no native window has the focus; a font file that exists
 * is taken; there are no system-wide hot keys, no taskbar window and no screen saver to switch. Mono maps the DLL names to this library with dllmap in each importing assembly's config.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>
#include <unistd.h>

/* DEVMODEA as the managed DevMode struct lays it out (strings of 32 one-byte characters). */
typedef struct {
    char dmDeviceName[32];
    int16_t dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    int32_t dmFields;
    int32_t dmPositionX, dmPositionY;
    int32_t dmDisplayOrientation, dmDisplayFixedOutput;
    int16_t dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    int16_t dmLogPixels;
    int32_t dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
} DEVMODEA;

#define ENUM_CURRENT_SETTINGS (-1)
#define DM_BITSPERPEL 0x40000
#define DM_PELSWIDTH 0x80000
#define DM_PELSHEIGHT 0x100000

/* The size of the default X screen, read through the X library that Mono's WinForms loads. */
static int screen_size(int *width, int *height)
{
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY);
    if (!x11)
        return 0;
    void *(*open_display)(const char *) = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
    int (*default_screen)(void *) = (int (*)(void *))dlsym(x11, "XDefaultScreen");
    int (*display_width)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayWidth");
    int (*display_height)(void *, int) = (int (*)(void *, int))dlsym(x11, "XDisplayHeight");
    int (*close_display)(void *) = (int (*)(void *))dlsym(x11, "XCloseDisplay");
    void *display = open_display ? open_display(NULL) : NULL;
    if (!display)
        return 0;
    int screen = default_screen(display);
    *width = display_width(display, screen);
    *height = display_height(display, screen);
    close_display(display);
    return 1;
}

int EnumDisplaySettings(const char *device, int32_t mode, DEVMODEA *devmode)
{
    int width, height;
    if ((mode != ENUM_CURRENT_SETTINGS && mode != 0) || !screen_size(&width, &height))
        return 0;
    devmode->dmFields = DM_BITSPERPEL | DM_PELSWIDTH | DM_PELSHEIGHT;
    devmode->dmBitsPerPel = 32;
    devmode->dmPelsWidth = width;
    devmode->dmPelsHeight = height;
    devmode->dmDisplayFrequency = 60;
    return 1;
}

void *GetFocus(void)
{
    return NULL;
}

intptr_t SendMessage(void *window, int32_t message, intptr_t wparam, intptr_t lparam)
{
    return 0;
}

/* gdi32: the font file is added when it exists. Mono passes the name as UTF-16 (BMP). */
int AddFontResource(const uint16_t *file)
{
    char path[4096];
    size_t n = 0;
    for (; *file && n < sizeof(path) - 4; file++) {
        uint16_t c = *file;
        if (c < 0x80) {
            path[n++] = (char)c;
        } else if (c < 0x800) {
            path[n++] = (char)(0xC0 | (c >> 6));
            path[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            path[n++] = (char)(0xE0 | (c >> 12));
            path[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            path[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    path[n] = 0;
    return access(path, R_OK) == 0 ? 1 : 0;
}

/* Hot keys of the whole desktop cannot be taken here: registering one fails. */
int RegisterHotKey(void *window, int32_t id, uint32_t modifiers, uint32_t key)
{
    return 0;
}

int UnregisterHotKey(void *window, int32_t id)
{
    return 1;
}

/* The screen saver setting is accepted; there is none to switch. */
int SystemParametersInfo(uint32_t action, uint32_t param, void *pv, uint32_t winini)
{
    return 1;
}

/* No taskbar window exists to find or show. */
void *FindWindow(const uint16_t *class_name, const uint16_t *window_name)
{
    return NULL;
}

int ShowWindow(void *window, int32_t command)
{
    return 0;
}
