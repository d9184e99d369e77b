/*
 * Stand-in for the Windows user32.dll, for SuperLaunch2 under Mono on X11.
 * Built into libuser32.so beside SuperLaunch2.exe, where Mono looks for "user32.dll":
 *   gcc -shared -fPIC -o libuser32.so user32.c -lX11 -lpthread
 * Only what the program calls:
 *   RegisterHotKey / UnregisterHotKey (WinHotKey): a global hotkey grabbed with XGrabKey on the
 *   root window; each press is posted to the window as WM_HOTKEY, the way Mono's Windows Forms
 *   posts a message (a ClientMessage of type _SWF_PostMessageAtom), so it reaches the WndProc.
 *   GetWindowDC / ReleaseDC (weldaTorTextBox): the HDC is a libgdiplus Graphics on the window's
 *   X window, which Graphics.FromHdc accepts.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <pthread.h>
#include <poll.h>
#include <dlfcn.h>
#include <stdlib.h>
#include <stdint.h>
#include <time.h>

#define WM_HOTKEY 0x0312

/* Windows MOD_* values */
#define MOD_ALT 1
#define MOD_CONTROL 2
#define MOD_SHIFT 4
#define MOD_WIN 8

typedef struct HotKey {
    Window hwnd;
    int id;
    unsigned int mods;      /* Windows modifiers */
    unsigned int vk;        /* Windows virtual key */
    KeyCode keycode;
    unsigned int xmods;
    struct HotKey *next;
} HotKey;

/* The hotkey connection and list; every use holds lock. */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static Atom post_atom;
static HotKey *hotkeys;

/* The grab is also made with CapsLock and NumLock on, so they don't break the hotkey. */
static const unsigned int lock_variants[4] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

static int x_failed;
static int (*old_handler)(Display *, XErrorEvent *);

/* Records an error on the hotkey connection; errors of other connections go to the old handler. */
static int on_error(Display *d, XErrorEvent *e)
{
    if (d == dpy) {
        x_failed = 1;
        return 0;
    }
    return old_handler ? old_handler(d, e) : 0;
}

static void check_begin(void)
{
    x_failed = 0;
    old_handler = XSetErrorHandler(on_error);
}

/* Waits for the server's answer; returns 1 when nothing failed since check_begin. */
static int check_end(void)
{
    XSync(dpy, False);
    XSetErrorHandler(old_handler);
    return !x_failed;
}

/* Virtual keys A-Z, 0-9, F1-F12; 0 for any other key. */
static KeySym vk_keysym(unsigned int vk)
{
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x7B)
        return XK_F1 + (vk - 0x70);
    return 0;
}

static unsigned int x_modifiers(unsigned int mods)
{
    unsigned int x = 0;
    if (mods & MOD_ALT) x |= Mod1Mask;
    if (mods & MOD_CONTROL) x |= ControlMask;
    if (mods & MOD_SHIFT) x |= ShiftMask;
    if (mods & MOD_WIN) x |= Mod4Mask;
    return x;
}

static void ungrab(KeyCode keycode, unsigned int xmods);

/*
 * Handles the events read on the hotkey connection; call with lock held. A key press that
 * matches a registered hotkey is posted to its window as WM_HOTKEY; as on Windows, a destroyed
 * window's hotkeys are unregistered (its DestroyNotify).
 */
static void handle_events(void)
{
    XEvent ev;
    while (XPending(dpy)) {
        XNextEvent(dpy, &ev);
        if (ev.type == DestroyNotify) {
            for (HotKey **q = &hotkeys; *q;) {
                HotKey *d = *q;
                if (d->hwnd == ev.xdestroywindow.window) {
                    ungrab(d->keycode, d->xmods);
                    *q = d->next;
                    free(d);
                } else {
                    q = &d->next;
                }
            }
            continue;
        }
        if (ev.type != KeyPress)
            continue;
        unsigned int state = ev.xkey.state & (Mod1Mask | ControlMask | ShiftMask | Mod4Mask);
        for (HotKey *h = hotkeys; h; h = h->next) {
            if (h->keycode != ev.xkey.keycode || h->xmods != state)
                continue;
            XEvent m = { 0 };
            m.xclient.type = ClientMessage;
            m.xclient.window = h->hwnd;
            m.xclient.message_type = post_atom;
            m.xclient.format = 32;
            m.xclient.data.l[0] = (long)h->hwnd;
            m.xclient.data.l[1] = WM_HOTKEY;
            m.xclient.data.l[2] = h->id;
            m.xclient.data.l[3] = (long)(h->vk << 16 | h->mods);
            /* A window destroyed without unregistering only gives an error, caught here. */
            check_begin();
            XSendEvent(dpy, h->hwnd, False, 0, &m);
            check_end();
            break;
        }
    }
}

static void *hotkey_thread(void *unused)
{
    struct pollfd p;
    (void)unused;
    p.fd = ConnectionNumber(dpy);
    p.events = POLLIN;
    for (;;) {
        pthread_mutex_lock(&lock);
        handle_events();
        pthread_mutex_unlock(&lock);
        /* The timeout also picks up events that an XSync of another call has already read. */
        poll(&p, 1, 100);
    }
    return NULL;
}

/* Opens the hotkey connection and starts its thread on first use; call with lock held. */
static int open_display(void)
{
    pthread_t t;
    if (dpy)
        return 1;
    dpy = XOpenDisplay(NULL);
    if (!dpy)
        return 0;
    post_atom = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    if (pthread_create(&t, NULL, hotkey_thread, NULL) != 0) {
        XCloseDisplay(dpy);
        dpy = NULL;
        return 0;
    }
    pthread_detach(t);
    return 1;
}

static void ungrab(KeyCode keycode, unsigned int xmods)
{
    for (int i = 0; i < 4; i++)
        XUngrabKey(dpy, keycode, xmods | lock_variants[i], DefaultRootWindow(dpy));
}

/* Returns 0 when the key is unknown or already taken (by this or another program). */
int RegisterHotKey(void *hWnd, int id, int fsModifiers, int vk)
{
    int ok = 0;
    KeySym sym = vk_keysym((unsigned int)vk);
    if (!sym)
        return 0;
    pthread_mutex_lock(&lock);
    if (open_display()) {
        KeyCode keycode = XKeysymToKeycode(dpy, sym);
        unsigned int xmods = x_modifiers((unsigned int)fsModifiers);
        HotKey *h;
        /* Windows destroyed by now have given up their hotkeys. */
        XSync(dpy, False);
        handle_events();
        for (h = hotkeys; h; h = h->next)
            if (h->keycode == keycode && h->xmods == xmods)
                break;
        if (keycode && !h) {
            check_begin();
            for (int i = 0; i < 4; i++)
                XGrabKey(dpy, keycode, xmods | lock_variants[i], DefaultRootWindow(dpy), False,
                         GrabModeAsync, GrabModeAsync);
            /* Told when the window is destroyed (DestroyNotify). */
            XSelectInput(dpy, (Window)(uintptr_t)hWnd, StructureNotifyMask);
            if (check_end()) {
                h = malloc(sizeof *h);
                h->hwnd = (Window)(uintptr_t)hWnd;
                h->id = id;
                h->mods = (unsigned int)fsModifiers;
                h->vk = (unsigned int)vk;
                h->keycode = keycode;
                h->xmods = xmods;
                h->next = hotkeys;
                hotkeys = h;
                ok = 1;
            } else {
                ungrab(keycode, xmods);
                XSync(dpy, False);
            }
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* Returns 0 when no hotkey with this window and id is registered. */
int UnregisterHotKey(void *hWnd, int id)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    for (HotKey **p = &hotkeys; *p; p = &(*p)->next) {
        HotKey *h = *p;
        if (h->hwnd == (Window)(uintptr_t)hWnd && h->id == id) {
            ungrab(h->keycode, h->xmods);
            XSync(dpy, False);
            *p = h->next;
            free(h);
            ok = 1;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/*
 * Drawing connection: libgdiplus draws on it on the UI thread between GetWindowDC and ReleaseDC
 * (the hotkey connection can't be used there, its thread reads it meanwhile).
 * Mono sends its own painting of the window on its connection only when its message loop
 * idles, after WndProc has returned; drawing sent earlier would be painted over. So ReleaseDC
 * leaves the drawing in the buffer and the flush thread sends it a moment later (Xlib locks
 * each connection itself, as libX11 1.8 calls XInitThreads).
 */
static Display *gdi_dpy;
static int (*gdip_create_from_xdrawable)(Drawable, Display *, void **);
static int (*gdip_delete_graphics)(void *);
static pthread_mutex_t gdi_lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t gdi_cond = PTHREAD_COND_INITIALIZER;
static int gdi_pending;

static void *gdi_flush_thread(void *unused)
{
    struct timespec later = { 0, 50 * 1000 * 1000 };
    (void)unused;
    pthread_mutex_lock(&gdi_lock);
    for (;;) {
        while (!gdi_pending)
            pthread_cond_wait(&gdi_cond, &gdi_lock);
        pthread_mutex_unlock(&gdi_lock);
        nanosleep(&later, NULL);
        pthread_mutex_lock(&gdi_lock);
        gdi_pending = 0;
        XFlush(gdi_dpy);
    }
    return NULL;
}

/*
 * The HDC is a libgdiplus Graphics on the window. Under Mono a TextBox paints its border inside
 * its client X window (Control.Handle), which covers the whole control, so that window serves as
 * the window DC. Returns 0 when no Graphics can be made.
 */
void *GetWindowDC(void *hWnd)
{
    void *g = NULL;
    if (!gdi_dpy) {
        void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
        pthread_t t;
        if (!lib)
            return NULL;
        gdip_create_from_xdrawable = dlsym(lib, "GdipCreateFromXDrawable_linux");
        gdip_delete_graphics = dlsym(lib, "GdipDeleteGraphics");
        if (!gdip_create_from_xdrawable || !gdip_delete_graphics)
            return NULL;
        gdi_dpy = XOpenDisplay(NULL);
        if (!gdi_dpy)
            return NULL;
        if (pthread_create(&t, NULL, gdi_flush_thread, NULL) != 0) {
            XCloseDisplay(gdi_dpy);
            gdi_dpy = NULL;
            return NULL;
        }
        pthread_detach(t);
    }
    if (gdip_create_from_xdrawable((Window)(uintptr_t)hWnd, gdi_dpy, &g) != 0)
        return NULL;
    return g;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    (void)hWnd;
    if (!hDC)
        return 0;
    gdip_delete_graphics(hDC);
    pthread_mutex_lock(&gdi_lock);
    gdi_pending = 1;
    pthread_cond_signal(&gdi_cond);
    pthread_mutex_unlock(&gdi_lock);
    return 1;
}
