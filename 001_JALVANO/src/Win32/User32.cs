/*
 * Declares the Win32 entry points and types for a hook on the current thread. LocalWindowsHook
 * passes a HookProc and GetCurrentThreadId's value to SetWindowsHookEx, forwards each call with
 * CallNextHookEx, and removes the hook with UnhookWindowsHookEx.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32
{
    /// <summary>
    /// The user32 calls, types and constants that FormHook uses.
    /// </summary>
    public class User32
    {
        public enum HookType : int
        {
            /// <summary>
            /// A WH_GETMESSAGE hook runs as a message is retrieved from the thread's queue, with
            /// lParam pointing to an MSG.
            /// </summary>
            WH_GETMESSAGE = 3,
        }

        public enum VirtualKeys : int
        {
            RETURN = 0x0D,
            ESCAPE = 0x1B,
            LEFT = 0x25,
            UP = 0x26,
            RIGHT = 0x27,
            DOWN = 0x28,
        }

        /// <summary>
        /// The field order and sizes must match the native MSG, whose POINT is flattened into ptX
        /// and ptY.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MSG
        {
            public IntPtr hwnd;
            public UInt32 Msg;
            public IntPtr wParam;
            public IntPtr lParam;
            public UInt32 time;
            public Int32 ptX;
            public Int32 ptY;
        }

        public static readonly IntPtr HWND_BOTTOM = new IntPtr(1);

        public delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The message is passed as a pointer, so a hook's lParam can be passed unchanged; a
        /// nonzero result means the dialog handled it.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int IsDialogMessage(IntPtr hDlg, IntPtr lpMsg);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        public static extern IntPtr SetWindowsHookEx(HookType code, HookProc func, IntPtr hInstance, int threadID);

        [DllImport("user32.dll")]
        public static extern int UnhookWindowsHookEx(IntPtr hhook);

        [DllImport("user32.dll")]
        public static extern IntPtr CallNextHookEx(IntPtr hhook, int code, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();
    }
}
