using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Win32
{
    /// <summary>
    /// This class hooks a WinForm by local hooking and permits access to Win32 events
    /// to perform special behavior of Windows Messages http://msdn.microsoft.com/en-us/library/ms644927(VS.85).aspx
    /// </summary>
    public class FormHook
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="form"></param>
        public FormHook(Form form) {
            this.FormRef = form;

            // The hook is installed on Shown and removed on FormClosed, so its lifetime matches
            // the visible form.
            this.FormRef.Shown += new EventHandler(FormRef_Shown);
            this.FormRef.FormClosed += new FormClosedEventHandler(FormRef_FormClosed);

            // Obtain the keys to filter from not being handled by form messages
            KeysFilter = new List<Int32>();
            // Filtered keys never reach IsDialogMessage. Return and Escape are mapped to
            // AcceptButton and CancelButton, and arrow keys are left for the focused control.
            KeysFilter.Add((int)User32.VirtualKeys.DOWN); // Arrow Down
            KeysFilter.Add((int)User32.VirtualKeys.UP); // Arrow Up
            KeysFilter.Add((int)User32.VirtualKeys.RETURN); // Return
            KeysFilter.Add((int)User32.VirtualKeys.ESCAPE); // Escape
            KeysFilter.Add((int)User32.VirtualKeys.LEFT); // Arrow Left
            KeysFilter.Add((int)User32.VirtualKeys.RIGHT); // Arrow Right
        }

        /// <summary>
        /// Update the form elements and properly refresh view
        /// </summary>
        public void Update()
        {
            // Only modeless forms are reordered, matching the forms that get a hook in
            // FormRef_Shown.
            if (!this.FormRef.Modal)
                // Fix TabOrder of Windows Controls when a form have Win32 Controls attached
                FixWin32TabOrder(this.FormRef.Controls);
        }

        /// <summary>
        /// Update the container elements and properly refresh view
        /// </summary>
        /// <param name="containerControls">The container controls</param>
        public void Update(Control.ControlCollection containerControls)
        {
            if (!this.FormRef.Modal)
                // Fix TabOrder of Windows Controls when a form have Win32 Controls attached
                FixWin32TabOrder(containerControls);
        }

        private void FormRef_FormClosed(object sender, FormClosedEventArgs e)
        {
            // HookRef is null when the form was modal or Shown never ran, so there is nothing to
            // uninstall.
            if (HookRef == null)
                return;
            // Be careful to disconnect hook on form closing or you will crash the .NET CLR
            HookRef.Uninstall();
            HookRef.HookInvoked -= new LocalWindowsHook.HookEventHandler(HookRef_HookInvoked);
        }

        private void FormRef_Shown(object sender, EventArgs e)
        {
            if (!this.FormRef.Modal)
            {
                // WH_GETMESSAGE sees each message as the thread retrieves it from its queue,
                // before the host dispatches it.
                HookRef = new LocalWindowsHook(User32.HookType.WH_GETMESSAGE);
                HookRef.Install();
                HookRef.HookInvoked +=
                    new LocalWindowsHook.HookEventHandler(HookRef_HookInvoked);

                // Fix Layout by bringing Win32 Controls to back
                FixWin32TabOrder(this.FormRef.Controls);
            }
        }

        public void WndProc(ref Message m)
        {
            if (m.Msg == 0x0001){}
            if (m.Msg == 0x0002) {}
        }

        private void HookRef_HookInvoked(object sender, LocalWindowsHook.HookEventArgs e)
        {
            if (e.HookCode >= 0)
            {
                // Handling only removed messages keeps a message that is peeked and later removed
                // from being processed twice.
                if (new IntPtr(1) == e.wParam) // PM_REMOVE message is being handled
                {
                    // lParam points to the MSG being retrieved, so fields are read and written in
                    // place by their offsets.
                    UInt32 uiMessageType = (UInt32)Marshal.ReadInt32(e.lParam, Marshal.OffsetOf(typeof(User32.MSG), "Msg").ToInt32());
                    UInt32 vKey = (UInt32)Marshal.ReadInt32(e.lParam, Marshal.OffsetOf(typeof(User32.MSG), "wParam").ToInt32());

                    // Check message type in range of keyboard messages
                    if (uiMessageType >= 0x0100 && uiMessageType <= 0x0109)
                    {
                        if (!(KeysFilter.Contains((Int32)vKey)))
                        {
                            // Call IsDialogMessage to handle correctly the hook
                            if (User32.IsDialogMessage(this.FormRef.Handle, e.lParam) != 0)
                            {
                                // Nullify original message properties values so no other procedure will handle this message
                                Marshal.WriteInt32(e.lParam, Marshal.OffsetOf(typeof(User32.MSG), "Msg").ToInt32(), 0);
                                Marshal.WriteInt32(e.lParam, Marshal.OffsetOf(typeof(User32.MSG), "wParam").ToInt32(), 0);
                                Marshal.WriteInt32(e.lParam, Marshal.OffsetOf(typeof(User32.MSG), "lParam").ToInt32(), 0);
                            }
                        }
                        else if (uiMessageType == 0x0100) // WM_KEYDOWN
                        {
                            // Among filtered keys, only the key-down of Escape and Return acts (its
                            // char and key-up carry the same code); arrow keys are left in the
                            // message unchanged.
                            if (vKey == (int)User32.VirtualKeys.ESCAPE)
                            {
                                if (this.FormRef != null)
                                    if (this.FormRef.CancelButton != null)
                                        this.FormRef.CancelButton.PerformClick();
                            }
                            else if (vKey == (int)User32.VirtualKeys.RETURN)
                            {
                                if (this.FormRef != null)
                                    if (this.FormRef.AcceptButton != null)
                                        this.FormRef.AcceptButton.PerformClick();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the listed types and any type derived from them.
        /// </summary>
        private static bool IsFilteredType(Control c)
        {
            foreach(Type type in TypesFilter)
            {
                if (c.GetType().IsSubclassOf(type) || c.GetType().Equals(type))
                    return true;
            }
            return false;
        }

        // Fix TabOrder of Windows Controls when a form have Win32 Controls attached
        private static void FixWin32TabOrder(Control.ControlCollection containerControls)
        {
            // SortedDictionary to preserve original controls tab order.
            SortedDictionary<int, Control> dictionary = new SortedDictionary<int, Control>();
            // Prepare sorted dictionary for sort
            foreach (Object control in containerControls)
            {
                Control controlRef = (Control)control;
                // Controls sharing a TabIndex keep only the first one found, so the others are
                // neither moved nor recursed into.
                if (!dictionary.ContainsKey(controlRef.TabIndex))
                {
                    dictionary.Add(controlRef.TabIndex, controlRef);
                }
            }
            // Sending each control to the bottom in ascending TabIndex leaves the Z-order
            // top-to-bottom in TabIndex order, which Win32 dialog navigation follows.
            foreach (KeyValuePair<int, Control> pair in dictionary)
            {
                Control controlRef = pair.Value;
                // Disregard all controls with TabStop = false except those that are 'IsFilteredType()' of type(s): 
                // SplitterPanel, ToolStripContainer, ToolStripContentPanel.
                try
                {
                    if ((controlRef.TabStop || (controlRef is GroupBox || controlRef is Panel)) && !IsFilteredType(controlRef))
                    {
                        User32.SetWindowPos(controlRef.Handle, User32.HWND_BOTTOM, 0, 0, 0, 0, 0x041B);
                    }
                }
                catch (NotSupportedException) { }
                // Recursive call to handle fixing for all children controls
                FixWin32TabOrder(controlRef.Controls);
            }
        }

        private Form FormRef;
        private LocalWindowsHook HookRef;
        private List<Int32> KeysFilter;
        /// <summary>
        /// Controls of these types are never moved, but their children are still reordered.
        /// </summary>
        private static Type[] TypesFilter = {typeof(SplitterPanel), typeof(ToolStripContainer), typeof(ToolStripContentPanel)};
    }
}
