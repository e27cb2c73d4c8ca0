using System;

namespace Win32
{
    /// <summary>
    /// A Windows hook on the current thread: while installed, each hooked message raises
    /// <see cref="HookInvoked"/> before it is passed on to the next hook.
    /// </summary>
    public class LocalWindowsHook
    {
        public class HookEventArgs : EventArgs
        {
            public int HookCode;
            public IntPtr wParam;
            public IntPtr lParam;
        }

        public delegate void HookEventHandler(object sender, HookEventArgs e);

        public event HookEventHandler HookInvoked;

        private readonly User32.HookType hookType;
        private readonly User32.HookProc filterFunc;
        private IntPtr hhook = IntPtr.Zero;

        public LocalWindowsHook(User32.HookType hook)
        {
            hookType = hook;
            // Kept in a field so the delegate lives as long as the hook.
            filterFunc = CoreHookProc;
        }

        private IntPtr CoreHookProc(int code, IntPtr wParam, IntPtr lParam)
        {
            if (code >= 0 && HookInvoked != null)
                HookInvoked(this, new HookEventArgs { HookCode = code, wParam = wParam, lParam = lParam });
            return User32.CallNextHookEx(hhook, code, wParam, lParam);
        }

        public void Install()
        {
            hhook = User32.SetWindowsHookEx(hookType, filterFunc, IntPtr.Zero, User32.GetCurrentThreadId());
        }

        public void Uninstall()
        {
            User32.UnhookWindowsHookEx(hhook);
            hhook = IntPtr.Zero;
        }
    }
}
