/*
 * Stand-in for the Windows user32.dll functions AlleNia (and the LIS's Help window) call through
 * DllImport, built as bin/libuser32.so and mapped by the <dllmap> lines of bin/AlleNia.exe.config.
 *
 * SendMessageA(hwnd, msg, wParam, lParam): as on Windows, the message reaches the WndProc of the
 * program's own window hwnd on that window's thread, and the call returns when the WndProc has
 * run (so a pointer passed in lParam stays valid). Mono's Windows Forms keeps its windows in the
 * running Mono, so the call is handed to it through Mono's embedding API (the symbols of the
 * mono process): Control.FromHandle(hwnd).Invoke(<Mono's NativeWindow.WndProc>, hwnd, msg,
 * wParam, lParam). A handle that is no window of the program gives 0.
 *
 * FindWindow, ShowWindowAsync, SetForegroundWindow, IsIconic, FlashWindow, ShowWindow and
 * BringWindowToTop only place or mark a window; the managed code around each call already shows the window, so they do nothing
 * (FindWindow finds no window).
 */
#include <dlfcn.h>
#include <stddef.h>
#include <stdint.h>

typedef void MonoObject, MonoClass, MonoMethod, MonoDomain, MonoImage, MonoAssembly, MonoType, MonoArray;

#define MONO_FUNCS(X) \
    X(MonoDomain *, mono_domain_get, (void)) \
    X(MonoImage *, mono_get_corlib, (void)) \
    X(void *, mono_assembly_name_new, (const char *)) \
    X(void, mono_assembly_name_free, (void *)) \
    X(MonoAssembly *, mono_assembly_loaded, (void *)) \
    X(MonoImage *, mono_assembly_get_image, (MonoAssembly *)) \
    X(MonoClass *, mono_class_from_name, (MonoImage *, const char *, const char *)) \
    X(MonoMethod *, mono_class_get_method_from_name, (MonoClass *, const char *, int)) \
    X(MonoType *, mono_class_get_type, (MonoClass *)) \
    X(MonoObject *, mono_type_get_object, (MonoDomain *, MonoType *)) \
    X(MonoObject *, mono_method_get_object, (MonoDomain *, MonoMethod *, MonoClass *)) \
    X(MonoClass *, mono_get_intptr_class, (void)) \
    X(MonoClass *, mono_get_object_class, (void)) \
    X(MonoObject *, mono_value_box, (MonoDomain *, MonoClass *, void *)) \
    X(MonoArray *, mono_array_new, (MonoDomain *, MonoClass *, uintptr_t)) \
    X(char *, mono_array_addr_with_size, (MonoArray *, int, uintptr_t)) \
    X(void, mono_gc_wbarrier_set_arrayref, (MonoArray *, void *, MonoObject *)) \
    X(MonoObject *, mono_runtime_invoke, (MonoMethod *, void *, void **, MonoObject **)) \
    X(void *, mono_object_unbox, (MonoObject *))

#define DECLARE(ret, name, args) static ret (*p_##name) args;
MONO_FUNCS(DECLARE)

static int load_mono(void)
{
    static int state;                  /* 0 not tried, 1 loaded, -1 not in a Mono process */
    if (state == 0) {
        state = 1;
#define LOAD(ret, name, args) \
        if (!(p_##name = (ret (*) args)dlsym(RTLD_DEFAULT, #name))) state = -1;
        MONO_FUNCS(LOAD)
    }
    return state == 1;
}

static void set_arg(MonoArray *arr, int i, MonoObject *value)
{
    p_mono_gc_wbarrier_set_arrayref(arr, p_mono_array_addr_with_size(arr, sizeof(void *), i), value);
}

int SendMessageA(intptr_t hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
    MonoDomain *domain;
    MonoImage *swf;
    void *aname;
    MonoAssembly *asm_swf;
    MonoClass *control, *native_window, *wndproc_type, *msg_type, *delegate;
    MonoMethod *from_handle, *wndproc, *create_delegate, *invoke;
    MonoObject *form, *exc = NULL, *d, *result;
    MonoArray *args;
    void *params[2];

    if (!load_mono())
        return 0;
    domain = p_mono_domain_get();
    aname = p_mono_assembly_name_new("System.Windows.Forms");
    asm_swf = aname ? p_mono_assembly_loaded(aname) : NULL;
    if (aname)
        p_mono_assembly_name_free(aname);
    if (!asm_swf)
        return 0;
    swf = p_mono_assembly_get_image(asm_swf);
    control = p_mono_class_from_name(swf, "System.Windows.Forms", "Control");
    native_window = p_mono_class_from_name(swf, "System.Windows.Forms", "NativeWindow");
    wndproc_type = p_mono_class_from_name(swf, "System.Windows.Forms", "XplatUIX11/WndProcDelegate");
    msg_type = p_mono_class_from_name(swf, "System.Windows.Forms", "Msg");
    delegate = p_mono_class_from_name(p_mono_get_corlib(), "System", "Delegate");
    if (!control || !native_window || !wndproc_type || !msg_type || !delegate)
        return 0;
    from_handle = p_mono_class_get_method_from_name(control, "FromHandle", 1);
    invoke = p_mono_class_get_method_from_name(control, "Invoke", 2);
    wndproc = p_mono_class_get_method_from_name(native_window, "WndProc", 4);
    create_delegate = p_mono_class_get_method_from_name(delegate, "CreateDelegate", 2);
    if (!from_handle || !invoke || !wndproc || !create_delegate)
        return 0;

    /* the window: Control.FromHandle(hwnd) */
    params[0] = &hwnd;
    form = p_mono_runtime_invoke(from_handle, NULL, params, &exc);
    if (exc || !form)
        return 0;

    /* Delegate.CreateDelegate(typeof(WndProcDelegate), NativeWindow.WndProc) */
    params[0] = p_mono_type_get_object(domain, p_mono_class_get_type(wndproc_type));
    params[1] = p_mono_method_get_object(domain, wndproc, native_window);
    d = p_mono_runtime_invoke(create_delegate, NULL, params, &exc);
    if (exc || !d)
        return 0;

    /* form.Invoke(d, new object[] { hwnd, (Msg)msg, wParam, lParam }): runs on the window's thread */
    args = p_mono_array_new(domain, p_mono_get_object_class(), 4);
    set_arg(args, 0, p_mono_value_box(domain, p_mono_get_intptr_class(), &hwnd));
    set_arg(args, 1, p_mono_value_box(domain, msg_type, &msg));
    set_arg(args, 2, p_mono_value_box(domain, p_mono_get_intptr_class(), &wParam));
    set_arg(args, 3, p_mono_value_box(domain, p_mono_get_intptr_class(), &lParam));
    params[0] = d;
    params[1] = args;
    result = p_mono_runtime_invoke(invoke, form, params, &exc);
    if (exc || !result)
        return 0;
    return (int)*(intptr_t *)p_mono_object_unbox(result);
}

intptr_t FindWindow(const char *className, const char *windowName) { (void)className; (void)windowName; return 0; }
int ShowWindowAsync(intptr_t hwnd, int cmdShow) { (void)hwnd; (void)cmdShow; return 1; }
int SetForegroundWindow(intptr_t hwnd) { (void)hwnd; return 1; }
int IsIconic(intptr_t hwnd) { (void)hwnd; return 0; }
int FlashWindow(intptr_t hwnd, int invert) { (void)hwnd; (void)invert; return 0; }
int ShowWindow(intptr_t hwnd, int cmdShow) { (void)hwnd; (void)cmdShow; return 1; }
int BringWindowToTop(intptr_t hwnd) { (void)hwnd; return 1; }
