/*
 * Calls Module1's exports as a native caller would. It passes zeroed blocks from Module1.@new and
 * reads or writes fields at fixed byte offsets. Addresses are stored and read as 32-bit ints,
 * matching the four-byte slots the blocks use. The tests cover tooltip settings and timers, task
 * dialogs that copy their texts and buttons, message-box helpers, the frame-host singleton and
 * ribbon events, tree and iterator helpers, and module startup and shutdown. Tooltip settings are
 * process-wide and restored afterwards, and the frame host is released at the end of its test.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Autodesk.UICore;
using Autodesk.Windows;
using Xunit;

namespace Std.Tests
{
    /// <summary>The library's jobs as the native host calls them, on blocks built like the host's.</summary>
    public unsafe class NativeHostJobTests
    {
        /// <summary>
        /// Both handle slots get GCHandles before any call. The one at +72 is the slot GetTimerMgr
        /// reads once a timer has started.
        /// </summary>
        private static AdImpToolTip* NewToolTip()
        {
            AdImpToolTip* tip = Native.Block<AdImpToolTip>(84);
            Module1.AllocGCHandle((NativeHandle*)((byte*)tip + 24));
            Module1.AllocGCHandle((NativeHandle*)((byte*)tip + 72));
            return tip;
        }

        /// <summary>
        /// Treats the int at offset as the address of a UTF-16 string ending in zero. Native.Text's
        /// zeroed spare character supplies that end.
        /// </summary>
        private static string Slot(void* block, int offset)
        {
            return new string((char*)(*(int*)((byte*)block + offset)));
        }

        /// <summary>
        /// Arguments alternate id and text, and each button is 8 bytes: the id, then the text
        /// address. (100, "Keep", 101, "Discard") gives a 16-byte block.
        /// </summary>
        private static _TASKDIALOG_BUTTON* Buttons(params object[] idsAndTexts)
        {
            var buttons = Native.Block<_TASKDIALOG_BUTTON>((uint)idsAndTexts.Length * 4);
            // Stepping by 2 makes i * 4 the byte offset of button i / 2, so the second button
            // starts at 8.
            for (int i = 0; i < idsAndTexts.Length; i += 2)
            {
                *(int*)((byte*)buttons + i * 4) = (int)idsAndTexts[i];
                *(int*)((byte*)buttons + i * 4 + 4) = (int)Native.Text((string)idsAndTexts[i + 1]);
            }
            return buttons;
        }

        [Fact]
        public void SharedToolTipSettingsAndTimeoutDefault()
        {
            AdImpToolTip* tip = NewToolTip();
            // Delay and flag are shared by every tooltip, so the finally block sets them back to
            // 500 and 1.
            Module1.SetToolTipDelay(700);
            Module1.SetToolTipsFlag(0);
            try
            {
                Assert.Equal(700u, Module1.GetToolTipDelay());
                Assert.Equal(0, Module1.GetToolTipsFlag());
                // The tip's own timeout at +76 is still zero, so the shared delay of 700 is used.
                // Once that slot holds 1500, it wins.
                Assert.Equal(700u, Module1.GetTimeoutOrDefault(tip));
                *(uint*)((byte*)tip + 76) = 1500;
                Assert.Equal(1500u, Module1.GetTimeoutOrDefault(tip));
            }
            finally
            {
                Module1.SetToolTipDelay(500);
                Module1.SetToolTipsFlag(1);
            }
        }

        [Fact]
        public void ToolTipStateWithoutAToolTip()
        {
            AdImpToolTip* tip = NewToolTip();
            *(int*)((byte*)tip + 56) = 0x12;

            Module1.SetAlwaysTip(tip, 1);

            Assert.Equal(1, Module1.GetAlwaysTip(tip));
            // The flags come back exactly as written into the slot at +56.
            Assert.Equal(0x12, Module1.GetToolTipFlags(tip));
        }

        [Fact]
        public void ToolTipTimerStartsWithTheSharedDelayAndStops()
        {
            AdImpToolTip* tip = NewToolTip();
            // A 16-byte rect whose third int is set to 40, so its copy can be recognised later.
            tagRECT* area = Native.Block<tagRECT>(16);
            ((int*)area)[2] = 40;

            Module1.StartToolTipTimer(tip, "content", area);
            TimerMgr timer = Module1.GetTimerMgr((TimerHandle*)((byte*)tip + 72));

            // The initial timer's interval is the shared delay read in milliseconds.
            Assert.Equal(TimeSpan.FromMilliseconds(Module1.GetToolTipDelay()), timer.m_pInitialTimer.Interval);
            Assert.Equal("content", timer.m_content);
            // The manager keeps its own copy of the rect: a different address holding the same
            // third value.
            Assert.True(timer.m_rcToolRelativeToWnd != area && ((int*)timer.m_rcToolRelativeToWnd)[2] == 40);
            Assert.True(timer.m_pInitialTimer.IsEnabled);
            timer.DisableAllTimer();
            Assert.False(timer.m_pInitialTimer.IsEnabled);
            timer.Dispose();
            // Dispose frees that copy and clears the pointer.
            Assert.True(timer.m_rcToolRelativeToWnd == null);
        }

        [Fact]
        public void TaskDialogKeepsCopiesOfItsTextsAndButtons()
        {
            // The 4-byte block receives the address of the implementation object that
            // CreateTaskDialog makes.
            AdTaskDialog* dialog = Native.Block<AdTaskDialog>(4);
            Module1.CreateTaskDialog(dialog);
            AdImpTaskDialog* imp = (AdImpTaskDialog*)(*(int*)dialog);
            char* title = Native.Text("Save");
            _TASKDIALOG_BUTTON* buttons = Buttons(100, "Keep", 101, "Discard");

            Module1.SetWindowTitle(dialog, title);
            Module1.SetMainInstruction(dialog, Native.Text("Save the drawing?"));
            Module1.SetButtons(dialog, buttons, 2);

            Assert.Equal("Save", Slot(imp, 24));
            // The title slot holds a different address from the caller's string, so the dialog
            // keeps its own copy.
            Assert.True(*(int*)((byte*)imp + 24) != (int)title);
            Assert.Equal("Save the drawing?", Slot(imp, 32));
            // The count at +52 and the copied array at +56 are what ReadButtons walks.
            Assert.Equal(2, *(int*)((byte*)imp + 52));
            var read = new TaskDialogButtonCollection();
            Module1.ReadButtons(imp, (_TASKDIALOG_BUTTON*)(*(int*)((byte*)imp + 56)), 2, read);
            Assert.Equal(new[] { "100 Keep", "101 Discard" }, read.ConvertAll(b => b.ButtonId + " " + b.ButtonText));
            Assert.Equal(6, Module1.MapCommonButton(imp, 0x2));
            Assert.Equal(3, Module1.MapCommonButton(imp, 0x3));

            Module1.DestroyTaskDialog(dialog);
            // Destroying clears the caller's slot to 0.
            Assert.Equal(0, *(int*)dialog);
        }

        [Fact]
        public void RunningTaskDialogSetsItsTextsThroughTheManagedDialog()
        {
            AdActiveTaskDialog* dialog = Native.Block<AdActiveTaskDialog>(4);
            Module1.CreateActiveTaskDialog(dialog);
            AdImpActiveTaskDialog* imp = (AdImpActiveTaskDialog*)(*(int*)dialog);
            // The implementation keeps at +8 a GCHandle to the managed ActiveTaskDialog, which
            // FromIntPtr turns back into the object.
            var managed = (ActiveTaskDialog)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)imp + 8))).Target;

            // Both calls return true and pass the text on to the managed dialog, checked below.
            Assert.True(Module1.HasContent(dialog, Native.Text("Saving...")));
            Assert.True(Module1.HasMainInstruction(dialog, Native.Text("Please wait")));

            Assert.Equal("Saving...", managed.ContentText);
            Assert.Equal("Please wait", managed.MainInstruction);
            Module1.DestroyActiveTaskDialog(dialog);
            Assert.Equal(0, *(int*)dialog);
        }

        [Fact]
        public void DefaultWindowTitleReachesTheTaskDialogs()
        {
            // Returns 1 and sets the static title that every TaskDialog reads.
            Assert.Equal(1, Module1.SetDefaultWindowTitle(Native.Text("Host")));
            Assert.Equal("Host", TaskDialog.DefaultWindowTitle);
        }

        [Fact]
        public void VerificationHandlerBridgeGivesBackTheNativeHandler()
        {
            var native = Native.Block<AdTaskDialogVerificationHandler>(4);
            // The managed handler wraps the native pointer; the getter hands that pointer back and
            // returns null once the handler is cleared.
            TaskDialog.VerificationHandler = new AdImpTaskDialogVerificationHandler(native);

            Assert.True(Module1.AdGetTaskDialogVerificationHandler() == native);
            TaskDialog.VerificationHandler = null;
            Assert.True(Module1.AdGetTaskDialogVerificationHandler() == null);
        }

        [Fact]
        public void MessageBoxFactoryAndButtonConversion()
        {
            Assert.True(Module1.CreateMessageBox(Native.Block<MessageBoxProvider>(4)) != null);
            Assert.Equal(4, Module1.ConvertButtons(AdMessageBox.StandardButton.Yes));
            // Combined buttons are passed as one flags value and converted together.
            Assert.Equal(12, Module1.ConvertButtons(AdMessageBox.StandardButton.Yes | AdMessageBox.StandardButton.No));
        }

        [Fact]
        public void FrameHostIsMadeOnceAndReleasedAndRibbonItemsReportLayoutChanges()
        {
            Module1.EnsureFrameHost(null);
            AdApplicationFrameHost* host = Module1.GetFrameHost();
            // A second EnsureFrameHost keeps the existing host, which the pointer comparison below
            // proves.
            Module1.EnsureFrameHost(null);
            Assert.True(host != null && host == Module1.GetFrameHost());
            Assert.True(Module1.SetMenuBarCommandVisible(host, true));
            bool expanded;
            // Before any set, the query returns false. After SetRibbonExpanded(true) it returns
            // true and reports the ribbon as expanded.
            Assert.False(Module1.IsRibbonExpanded(host, &expanded));
            Module1.SetRibbonExpanded(host, true);
            Assert.True(Module1.IsRibbonExpanded(host, &expanded) && expanded);

            AdImpApplicationFrame* frame = Native.Block<AdImpApplicationFrame>(268);
            *(int*)((byte*)frame + 16) = 0x1234;
            // The frame's window handle is read from the slot at +16.
            Assert.True(Module1.GetFrameWindowHandle(frame) == (WindowHandleNative*)0x1234);

            int changes = 0;
            EventHandler count = (s, e) => changes++;
            Module1.RibbonLayoutChanged += count;
            var item = new RibbonItem();
            Module1.OnRibbonItemsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
            item.IsVisible = false;
            Module1.OnRibbonItemsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            item.IsVisible = true;
            Module1.RibbonLayoutChanged -= count;
            // Of the add of a visible item and the removal of a hidden one, exactly one raised
            // RibbonLayoutChanged. The handler was detached first, so later raises are not
            // counted.
            Assert.Equal(1, changes);

            Module1.ReleaseFrameHost(host);
            // Releasing clears the singleton, so the next EnsureFrameHost makes a new host.
            Assert.True(Module1.GetFrameHost() == null);
        }

        [Fact]
        public void TreeAndIteratorHelpersWorkOnFourByteSlots()
        {
            // A head (nil) and two nodes hanging to its left, as the host's map builds them.
            TreeNodes._Node* head = Native.Block<TreeNodes._Node>(26);
            *((byte*)head + 25) = 1;
            // Slots 0 and 8 of each node are its links. Pointing them at the flagged head ends the
            // walk, so only root and leaf are freed.
            TreeNodes._Node* leaf = Native.Block<TreeNodes._Node>(26);
            TreeNodes._Node* root = Native.Block<TreeNodes._Node>(26);
            *(int*)root = (int)leaf;
            *(int*)((byte*)root + 8) = (int)head;
            *(int*)leaf = (int)head;
            *(int*)((byte*)leaf + 8) = (int)head;
            Module1.EraseSubtree(null, root);
            // The freed nodes are handed out again.
            Assert.True(Native.Block<TreeNodes._Node>(26) == leaf || Native.Block<TreeNodes._Node>(26) == leaf);

            // The values at slot 0 and +24 are only markers, not real nodes.
            std.NodeList* list = Native.Block<std.NodeList>(32);
            *(int*)list = 0x40;
            *(int*)((byte*)list + 24) = 0x50;
            var first = Native.Block<std.NodeList.iterator>(8);
            var second = Native.Block<std.NodeList.iterator>(8);
            Module1.BeginIterator(list, first);
            Module1.BeginIterator(list, second);
            // BeginIterator copies the value at +24 into the iterator's second slot.
            Assert.Equal(0x50, *(int*)((byte*)first + 4));
            Assert.True(Module1.IsEqualConstIterator((std.NodeList.const_iterator*)first, (std.NodeList.const_iterator*)second));
            Assert.True(Module1.IsEmpty(list));
            *(int*)((byte*)second + 4) = 0x60;
            // Changing the second iterator's node slot makes the two differ.
            Assert.False(Module1.IsEqualConstIterator((std.NodeList.const_iterator*)first, (std.NodeList.const_iterator*)second));
            Assert.True(Module1.IteratorNotEquals((NativeIterator*)first, (NativeIterator*)second));
            // Comparing with an iterator from an unrelated zeroed block throws instead of
            // returning false.
            Assert.Throws<ArgumentException>(() => Module1.IteratorEquals((NativeIterator*)first, (NativeIterator*)Native.Block<NativeIterator>(8)));
        }

        [Fact]
        public void ModuleStartsUpAndShutsDown()
        {
            var support = Native.Block<CrtImplementationDetails.LanguageSupport>(4);
            // Fills the 4-byte block that FreeNativeHandle later zeroes.
            Module1.CreateNativeHandle(support);

            Module1.LoadNativeModule(support);

            Assert.Equal(CrtImplementationDetails.Progress.State.StartupSucceeded, Module1.LoadProgress);
            Assert.True(Module1.ModuleInitialized);
            Assert.Equal("The C++ module failed to load during registration for the unload events.\n", Module1.GetHandleMessage((NativeHandle*)support));
            Assert.True(Module1.TryEnterHandleLock());
            Assert.True(Module1.TryExitHandleLock());
            Assert.Equal(0, Module1.OnProcessExit(null));
            Module1.OnAppDomainUnload(null, EventArgs.Empty);
            Assert.True(Module1.onexitBegin == null);
            // After process exit and domain unload, the onexit list is cleared and the handle lock
            // can no longer be entered.
            Assert.False(Module1.TryEnterHandleLock());
            Module1.FreeNativeHandle(support);
            Assert.Equal(0, *(int*)support);
        }
    }
}
