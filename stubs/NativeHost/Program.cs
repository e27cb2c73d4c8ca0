// Stand-in for the host application's native code: it builds the native blocks the way the host
// does (zeroed, from the library's low-memory heap), calls the library's functions for each job
// that runs without WPF, user32 or a 32-bit GDI+ handle, and prints what comes back.
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Autodesk.UICore;
using Autodesk.Windows;

internal static unsafe class Program
{
    private static T* Block<T>(uint size) where T : unmanaged { return (T*)Module1.@new(size); }

    private static char* Text(string text)
    {
        char* chars = (char*)Module1.@new((uint)(text.Length + 1) * 2);
        for (int i = 0; i < text.Length; i++)
            chars[i] = text[i];
        return chars;
    }

    private static string Slot(void* block, int offset) { return new string((char*)(*(int*)((byte*)block + offset))); }

    private static void Show(string job, string result) { Console.WriteLine(job.PadRight(34) + result); }

    private static AdImpToolTip* ToolTip()
    {
        AdImpToolTip* tip = Block<AdImpToolTip>(84);
        Module1.AllocGCHandle((NativeHandle*)((byte*)tip + 24));
        Module1.AllocGCHandle((NativeHandle*)((byte*)tip + 72));
        return tip;
    }

    public static int Main()
    {
        Show("heap block", "0x" + ((long)Module1.@new(16)).ToString("x") + " (below 2 GB)");

        // A. shared tooltip settings
        AdImpToolTip* tip = ToolTip();
        Module1.SetToolTipDelay(700);
        Module1.SetToolTipsFlag(1);
        Show("A tooltip delay, flag, timeout", Module1.GetToolTipDelay() + " ms, " + Module1.GetToolTipsFlag() + ", " + Module1.GetTimeoutOrDefault(tip) + " ms");

        // B. tooltip state while no tooltip exists
        Module1.SetAlwaysTip(tip, 1);
        Show("B always-tip, flags, initialized", Module1.GetAlwaysTip(tip) + ", " + Module1.GetToolTipFlags(tip) + ", " + Module1.IsInitialized(tip));

        // C. tooltip timing
        tagRECT* area = Block<tagRECT>(16);
        ((int*)area)[2] = 40;
        ((int*)area)[3] = 20;
        Module1.StartToolTipTimer(tip, "Line: draws a line", area);
        TimerMgr timer = Module1.GetTimerMgr((TimerHandle*)((byte*)tip + 72));
        Show("C timer started", timer.m_pInitialTimer.Interval.TotalMilliseconds + " ms, \"" + timer.m_content + "\", running " + timer.m_pInitialTimer.IsEnabled);
        timer.DisableAllTimer();
        timer.Dispose();
        Show("C timer stopped and disposed", "running " + timer.m_pInitialTimer.IsEnabled + ", area freed " + (timer.m_rcToolRelativeToWnd == null));

        // E. task dialog
        AdTaskDialog* dialog = Block<AdTaskDialog>(4);
        Module1.CreateTaskDialog(dialog);
        AdImpTaskDialog* imp = (AdImpTaskDialog*)(*(int*)dialog);
        Module1.SetWindowTitle(dialog, Text("Drawing"));
        Module1.SetMainInstruction(dialog, Text("Save the changes?"));
        _TASKDIALOG_BUTTON* buttons = Block<_TASKDIALOG_BUTTON>(16);
        *(int*)buttons = 100;
        *(int*)((byte*)buttons + 4) = (int)Text("Save");
        *(int*)((byte*)buttons + 8) = 101;
        *(int*)((byte*)buttons + 12) = (int)Text("Don't save");
        Module1.SetButtons(dialog, buttons, 2);
        var read = new TaskDialogButtonCollection();
        Module1.ReadButtons(imp, (_TASKDIALOG_BUTTON*)(*(int*)((byte*)imp + 56)), (uint)(*(int*)((byte*)imp + 52)), read);
        Show("E task dialog texts", "\"" + Slot(imp, 24) + "\", \"" + Slot(imp, 32) + "\"");
        Show("E buttons read back", string.Join(", ", read.ConvertAll(b => b.ButtonId + " " + b.ButtonText)));
        Show("E common button 0x2 (Yes)", Module1.MapCommonButton(imp, 0x2).ToString());
        Module1.DestroyTaskDialog(dialog);
        Show("E destroyed", "slot " + *(int*)dialog);

        // F. running task dialog
        AdActiveTaskDialog* active = Block<AdActiveTaskDialog>(4);
        Module1.CreateActiveTaskDialog(active);
        var managed = (ActiveTaskDialog)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)(*(int*)active) + 8))).Target;
        Module1.HasContent(active, Text("Saving..."));
        Module1.HasMainInstruction(active, Text("Please wait"));
        Show("F running dialog texts", "\"" + managed.ContentText + "\", \"" + managed.MainInstruction + "\"");
        Module1.DestroyActiveTaskDialog(active);

        // G. "don't show again" store
        AdHideableDialogSettingsDictionary* store = Module1.GetHideableDialogSettingsDictionary();
        Module1.RegisterHideableDialog(store, Text("SaveDrawing"), Text("Save the drawing?"), Text("Files"), Text("Editor"), Text("save.png"));
        Module1.SetSavedResult(store, Text("SaveDrawing"), 6);
        Show("G stored result, title", Module1.GetSavedResult(store, Text("SaveDrawing")) + ", \"" + TaskDialog.HideableDialogSettingsDictionary["SaveDrawing"].Title + "\"");

        // H. default window title
        Module1.SetDefaultWindowTitle(Text("Host application"));
        Show("H default window title", "\"" + TaskDialog.DefaultWindowTitle + "\"");

        // I. verification-handler bridge
        AdTaskDialogVerificationHandler* handler = Block<AdTaskDialogVerificationHandler>(4);
        TaskDialog.VerificationHandler = new AdImpTaskDialogVerificationHandler(handler);
        Show("I verification handler", Module1.AdGetTaskDialogVerificationHandler() == handler ? "the host's own" : "another");

        // J. message-box factory
        Show("J message box, Yes|No", (Module1.CreateMessageBox(Block<MessageBoxProvider>(4)) != null ? "made" : "none") + ", " + Module1.ConvertButtons(AdMessageBox.StandardButton.Yes | AdMessageBox.StandardButton.No));

        // K. application frame host and ribbon items
        Module1.EnsureFrameHost(null);
        AdApplicationFrameHost* host = Module1.GetFrameHost();
        Module1.SetRibbonExpanded(host, true);
        bool expanded;
        Module1.IsRibbonExpanded(host, &expanded);
        int changes = 0;
        Module1.RibbonLayoutChanged += (s, e) => changes++;
        var item = new RibbonItem();
        Module1.OnRibbonItemsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        item.IsVisible = false;
        Show("K frame host, ribbon, layout", (host != null ? "made" : "none") + ", expanded " + expanded + ", " + changes + " layout change");
        Module1.ReleaseFrameHost(host);
        Show("K frame host released", Module1.GetFrameHost() == null ? "yes" : "no");

        // L. iterators over 4-byte slots
        std.NodeList* list = Block<std.NodeList>(32);
        *(int*)list = 0x40;
        *(int*)((byte*)list + 24) = 0x50;
        var first = Block<std.NodeList.iterator>(8);
        Module1.BeginIterator(list, first);
        Show("L begin iterator, empty", "node 0x" + (*(int*)((byte*)first + 4)).ToString("x") + ", " + Module1.IsEmpty(list));

        // N. module start-up and shut-down
        var support = Block<CrtImplementationDetails.LanguageSupport>(4);
        Module1.CreateNativeHandle(support);
        Module1.LoadNativeModule(support);
        Show("N module loaded", Module1.LoadProgress + ", lock " + Module1.TryEnterHandleLock() + "/" + Module1.TryExitHandleLock());
        Show("N process exit", Module1.OnProcessExit(null) + ", onexit table freed " + (Module1.onexitBegin == null));
        Module1.FreeNativeHandle(support);
        return 0;
    }
}
