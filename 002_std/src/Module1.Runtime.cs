using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Windows;

/// <summary>
/// The C++ runtime and native helpers this assembly calls: the heap, the C runtime's string and
/// start-up pieces, the string buffers, and the native halves of the tooltip, task dialog and
/// application frame objects.
/// </summary>
internal partial class Module1
{
	// Shared tooltip settings: the delay in milliseconds and the on/off flag.
	internal static uint toolTipDelay = 500;
	internal static int toolTipsFlag = 1;

	internal unsafe static AdApplicationFrameHost* frameHost;
	internal unsafe static AdHideableDialogSettingsDictionary* hideableSettingsDictionary;

	// C runtime start-up and shut-down state. uint.MaxValue in a reason field means "none".
	internal static uint __native_dllmain_reason = uint.MaxValue;
	internal static uint __native_vcclrit_reason = uint.MaxValue;
	internal static __enative_startup_state __native_startup_state;
	internal static bool startupPending;
	internal static bool exitPending;
	internal static bool cexitCalled;
	internal static bool ModuleInitialized;
	internal static int pendingExitCount;
	internal static int LoadedFlag;
	internal static int UnloadGuard;
	internal static int LockCount;
	internal unsafe static void* LockObjectHandle;
	internal static CrtImplementationDetails.Progress.State InitProgress;
	internal static CrtImplementationDetails.Progress.State UnloadProgress;
	internal static CrtImplementationDetails.Progress.State LoadProgress;
	internal static CrtImplementationDetails.Progress.State RegistrationProgress;
	// The onexit tables hold function pointers; they are typed void* so that Mono loads the class.
	internal unsafe static void* onexitBegin;
	internal unsafe static void* onexitEnd;
	internal unsafe static void* __onexitbegin_app_domain;
	internal unsafe static void* __onexitend_app_domain;
	internal static uint exitListSize;
	internal static uint __exit_list_size_app_domain;

	#region heap

	// Every native pointer is kept in a 4-byte slot, so the heap hands out zeroed blocks from one
	// region mapped below 2 GB. Each block is preceded by its rounded size; freed blocks are
	// reused by size.
	private const uint HeapSize = 64u << 20;
	private static readonly object HeapLock = new object();
	private static readonly Dictionary<uint, Stack<IntPtr>> FreeBlocks = new Dictionary<uint, Stack<IntPtr>>();
	private unsafe static byte* heapTop;
	private unsafe static byte* heapEnd;

	[DllImport("libc", EntryPoint = "mmap")]
	private static extern IntPtr MapMemory(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

	private unsafe static void MapHeap()
	{
		if (Environment.OSVersion.Platform == PlatformID.Win32NT)
		{
			// A 32-bit process, as this assembly is built for: every address fits.
			heapTop = (byte*)Marshal.AllocHGlobal((int)HeapSize);
		}
		else
		{
			// PROT_READ|PROT_WRITE; MAP_PRIVATE|MAP_ANONYMOUS|MAP_FIXED_NOREPLACE (the same values on x86-64 and Arm64).
			for (long hint = 0x10000000; heapTop == null && hint < 0x70000000; hint += 0x08000000)
			{
				IntPtr region = MapMemory(new IntPtr(hint), new UIntPtr(HeapSize), 3, 0x02 | 0x20 | 0x100000, -1, IntPtr.Zero);
				if (region.ToInt64() > 0 && region.ToInt64() + HeapSize <= int.MaxValue)
					heapTop = (byte*)region;
			}
			if (heapTop == null)
				throw new OutOfMemoryException("No memory below 2 GB could be mapped for the native heap.");
		}
		heapEnd = heapTop + HeapSize;
	}

	/// <summary>operator new: a zeroed block, or null when the size cannot be had.</summary>
	internal unsafe static void* @new(uint size)
	{
		lock (HeapLock)
		{
			if (heapTop == null)
				MapHeap();
			if (size > HeapSize)
				return null;
			uint rounded = (size + 7u) & ~7u;
			byte* block;
			Stack<IntPtr> free;
			if (FreeBlocks.TryGetValue(rounded, out free) && free.Count > 0)
			{
				block = (byte*)free.Pop();
			}
			else
			{
				if (heapTop + rounded + 8 > heapEnd)
					return null;
				*(uint*)heapTop = rounded;
				block = heapTop + 8;
				heapTop += rounded + 8;
			}
			for (uint i = 0; i < rounded; i++)
				block[i] = 0;
			return block;
		}
	}

	/// <summary>operator delete: gives a block of <see cref="@new"/> back; null is ignored.</summary>
	private unsafe static void FreeBlock(void* block)
	{
		if (block == null)
			return;
		lock (HeapLock)
		{
			uint rounded = *(uint*)((byte*)block - 8);
			Stack<IntPtr> free;
			if (!FreeBlocks.TryGetValue(rounded, out free))
				FreeBlocks[rounded] = free = new Stack<IntPtr>();
			free.Push(new IntPtr(block));
		}
	}

	/// <summary>operator new[].</summary>
	internal unsafe static void* NewArray(uint size)
	{
		return @new(size);
	}

	/// <summary>operator delete[].</summary>
	internal unsafe static void DeleteArray(void* block)
	{
		FreeBlock(block);
	}

	#endregion

	#region C runtime

	internal static void _invalid_parameter_noinfo()
	{
		throw new ArgumentException("An invalid parameter was passed to a C runtime function.");
	}

	/// <summary>Copies at most count characters of src and terminates dst; 0 on success, EINVAL or ERANGE otherwise.</summary>
	internal unsafe static int wcsncpy_s(char* dst, uint dstCount, char* src, uint count)
	{
		if (dst == null || dstCount == 0)
			return 22;
		uint n = 0;
		if (src != null)
			while (n < count && src[n] != '\0')
				n++;
		if (n >= dstCount)
		{
			*dst = '\0';
			return 34;
		}
		for (uint i = 0; i < n; i++)
			dst[i] = src[i];
		dst[n] = '\0';
		return 0;
	}

	/// <summary>wcschr: the first ch in str, the terminator included, or null.</summary>
	internal unsafe static char* FindWideChar(char* str, char ch)
	{
		for (; ; str++)
		{
			if (*str == ch)
				return str;
			if (*str == '\0')
				return null;
		}
	}

	internal unsafe static void* _encode_pointer(void* pointer)
	{
		return pointer;
	}

	/// <summary>The characters of a narrow string (a std::string: 16-byte buffer or pointer, size at +16, capacity at +20).</summary>
	internal unsafe static sbyte* GetStringPointer(std.StringValue* str)
	{
		return *(uint*)((byte*)str + 20) >= 16u ? (sbyte*)(*(int*)str) : (sbyte*)str;
	}

	#endregion

	#region string buffers

	// A LockedBuffer is a wide string: 8 characters in place or a pointer at +0, the length at
	// +16 and the capacity at +20.
	internal unsafe static bool IsBufferEmpty(LockedBuffer* buffer)
	{
		return *(uint*)((byte*)buffer + 16) == 0u;
	}

	internal unsafe static char* GetBufferChars(LockedBuffer* buffer)
	{
		return *(uint*)((byte*)buffer + 20) >= 8u ? (char*)(*(int*)buffer) : (char*)buffer;
	}

	internal unsafe static char* GetBufferCharAt(LockedBuffer* buffer, uint index)
	{
		return GetBufferChars(buffer) + index;
	}

	/// <summary>Frees the characters and leaves the buffer empty.</summary>
	internal unsafe static void ClearBuffer(LockedBuffer* buffer)
	{
		if (*(uint*)((byte*)buffer + 20) >= 8u)
			delete((void*)(*(int*)buffer));
		*(uint*)((byte*)buffer + 20) = 7u;
		*(uint*)((byte*)buffer + 16) = 0u;
		*(char*)buffer = '\0';
	}

	#endregion

	#region module start-up and shut-down

	internal unsafe static object GetLockObject()
	{
		return LockObjectHandle == null ? null : GCHandle.FromIntPtr(new IntPtr(LockObjectHandle)).Target;
	}

	internal unsafe static void SetLockObject(object value)
	{
		if (LockObjectHandle == null)
			LockObjectHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
		else
		{
			GCHandle handle = GCHandle.FromIntPtr(new IntPtr(LockObjectHandle));
			handle.Target = value;
		}
	}

	internal unsafe static void DestroyLockObject()
	{
		if (LockObjectHandle != null)
		{
			GCHandle.FromIntPtr(new IntPtr(LockObjectHandle)).Free();
			LockObjectHandle = null;
		}
	}

	// A mixed image: loaded once per process, with native code of its own.
	internal static bool IsPerProcessModule() { return true; }
	internal static bool IsNativeModule() { return true; }

	/// <summary>Runs the functions of an onexit table, last registered first, and frees the table.</summary>
	private unsafe static void RunOnExitTable(ref void* begin, ref void* end)
	{
		if (begin == null)
			return;
		for (void** entry = (void**)end - 1; entry >= (void**)begin; entry--)
			if (*entry != null)
				((delegate*<void>)(*entry))();
		Marshal.FreeHGlobal(new IntPtr(begin));
		begin = null;
		end = null;
		DecrementLockCount();
	}

	internal unsafe static void _app_exit_callback()
	{
		RunOnExitTable(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
		__exit_list_size_app_domain = 0;
	}

	internal unsafe static void _exit_callback()
	{
		RunOnExitTable(ref onexitBegin, ref onexitEnd);
		exitListSize = 0;
	}

	internal static void _cexit()
	{
		_exit_callback();
	}

	internal static void InitializeDefaultDomain()
	{
		_initatexit_m();
		InitProgress = CrtImplementationDetails.Progress.State.StartupSucceeded;
	}

	internal static void UninitializeDefaultDomain()
	{
		_exit_callback();
		InitProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	/// <summary>The module's managed start-up: the default domain, this domain's onexit table and the unload events.</summary>
	internal unsafe static void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* c)
	{
		LoadProgress = CrtImplementationDetails.Progress.State.Started;
		if (CanRunInitializers())
			ReportDefaultDomainLoadFailure(c);
		SetHandleMessage((NativeHandle*)c, "The C++ module failed to load during appdomain initialization.\n");
		_initatexit_app_domain();
		RegisterUnloadEvents(c);
		LoadedFlag = 1;
		ModuleInitialized = true;
		LoadProgress = CrtImplementationDetails.Progress.State.StartupSucceeded;
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		AppDomain.CurrentDomain.DomainUnload += handler;
		AppDomain.CurrentDomain.ProcessExit += handler;
	}

	internal static void ThrowModuleLoadException(string message, Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(message, innerException);
	}

	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new CrtImplementationDetails.ModuleLoadException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	#endregion

	#region tooltip

	/// <summary>Makes the managed tooltip the target of the handle at +24; it may fail where WPF cannot run.</summary>
	internal unsafe static void CreateToolTip(AdImpToolTip* c)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)c + 24));
		var tip = new Autodesk.Internal.Windows.ToolTip();
		// A help flag set while there was no tooltip waits in the one-byte block at +80.
		bool* pending = (bool*)(*(int*)((byte*)c + 80));
		if (pending != null)
			tip.IsHelpEnabled = *pending;
		handle.Target = tip;
	}

	internal unsafe static void SetToolTipContent(AdImpToolTip* c, char* text)
	{
		object tip = ((GCHandle)new IntPtr(*(int*)((byte*)c + 24))).Target;
		if (tip != null)
			((System.Windows.Controls.ContentControl)tip).Content = text == null ? null : new string(text);
	}

	/// <summary>Makes a TimerMgr the target of the handle at +72 when there is none.</summary>
	internal unsafe static void EnsureToolTipTimer(AdImpToolTip* c)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)c + 72));
		if (handle.Target == null)
			handle.Target = new TimerMgr(c);
	}

	#endregion

	#region task dialog

	/// <summary>Constructs the task dialog's block: the owner at +0, then a TASKDIALOGCONFIG (cbSize at +4).</summary>
	internal unsafe static AdImpTaskDialog* ConstructTaskDialogImp(AdImpTaskDialog* dialog, AdTaskDialog* owner)
	{
		*(int*)dialog = (int)owner;
		*(uint*)((byte*)dialog + 4) = 96u;
		return dialog;
	}

	/// <summary>Destructs the task dialog's block: its strings and both button arrays.</summary>
	internal unsafe static void DestroyTaskDialogImp(AdImpTaskDialog* dialog)
	{
		foreach (int offset in new[] { 24, 32, 36, 64, 68, 72, 76, 84 })
		{
			delete((void*)(*(int*)((byte*)dialog + offset)));
			*(int*)((byte*)dialog + offset) = 0;
		}
		FreeButtons(dialog, (_TASKDIALOG_BUTTON*)(*(int*)((byte*)dialog + 44)), *(uint*)((byte*)dialog + 40));
		FreeButtons(dialog, (_TASKDIALOG_BUTTON*)(*(int*)((byte*)dialog + 56)), *(uint*)((byte*)dialog + 52));
		*(int*)((byte*)dialog + 44) = 0;
		*(int*)((byte*)dialog + 56) = 0;
	}

	/// <summary>Takes the dialog's texts from a XAML resource dictionary entry; 1 when it was found.</summary>
	internal unsafe static int ImpLoadXamlWithKeyValues(AdImpTaskDialog* dialog, char* xamlFile, char* dictionaryKey, TASKDIALOG_KEYVALUE* keyValues, int keyValueCount)
	{
		var dictionary = new ResourceDictionary { Source = new Uri(new string(xamlFile), UriKind.RelativeOrAbsolute) };
		string text = dictionary[new string(dictionaryKey)] as string;
		if (text == null)
			return 0;
		fixed (char* value = text)
			CloneString(dialog, value, (char**)((byte*)dialog + 36));
		return 1;
	}

	[DllImport("comctl32.dll")]
	private unsafe static extern int TaskDialogIndirect(void* config, int* button, int* radioButton, int* verificationChecked);

	private unsafe delegate int TaskDialogCallback(WindowHandleNative* hwnd, uint msg, uint wParam, int lParam, int lpRefData);

	// Kept alive for as long as Windows may call back through its function pointer.
	private unsafe static readonly TaskDialogCallback taskDialogCallbackVista = TaskDialogCallbackVista;

	/// <summary>
	/// Shows the dialog modally over hParent, calling back TaskDialogCallbackVista with the dialog
	/// (config +84 and +88, at +88 and +92 of the block); the chosen button is kept at +100, past
	/// the config, and returned.
	/// </summary>
	internal unsafe static int ImpShowAndGetResult(AdImpTaskDialog* dialog, WindowHandleNative* hParent, bool* verificationChecked, int* radioButtonResult)
	{
		int button = 0, radio = 0, verification = 0;
		*(int*)((byte*)dialog + 8) = (int)hParent;
		*(int*)((byte*)dialog + 88) = (int)Marshal.GetFunctionPointerForDelegate(taskDialogCallbackVista);
		*(int*)((byte*)dialog + 92) = (int)dialog;
		TaskDialogIndirect((byte*)dialog + 4, &button, &radio, &verification);
		*(int*)((byte*)dialog + 100) = button;
		if (verificationChecked != null)
			*verificationChecked = verification != 0;
		if (radioButtonResult != null)
			*radioButtonResult = radio;
		return button;
	}

	/// <summary>The text of the button the dialog was closed with, or null.</summary>
	internal unsafe static char* ImpGetResultText(AdImpTaskDialog* dialog)
	{
		int button = *(int*)((byte*)dialog + 100);
		foreach (int offset in new[] { 56, 44 })
		{
			_TASKDIALOG_BUTTON* buttons = (_TASKDIALOG_BUTTON*)(*(int*)((byte*)dialog + offset));
			uint count = *(uint*)((byte*)dialog + offset - 4);
			for (uint i = 0; buttons != null && i < count; i++)
				if (*(int*)((byte*)buttons + i * 8) == button)
					return (char*)(*(int*)((byte*)buttons + i * 8 + 4));
		}
		return null;
	}

	/// <summary>Constructs the running dialog's block: owner at +0, no window at +4, the managed dialog behind a GCHandle at +8.</summary>
	internal unsafe static AdImpActiveTaskDialog* ConstructActiveTaskDialogImp(AdImpActiveTaskDialog* dialog, AdActiveTaskDialog* owner)
	{
		*(int*)dialog = (int)owner;
		*(int*)((byte*)dialog + 4) = 0;
		*(int*)((byte*)dialog + 8) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new ActiveTaskDialog()));
		return dialog;
	}

	internal unsafe static AdMessageBoxImp* ConstructMessageBoxImp(AdMessageBoxImp* box)
	{
		*(int*)box = 0;
		*(int*)((byte*)box + 4) = 0;
		return box;
	}

	/// <summary>The managed dialog's notifications: none is handled here.</summary>
	internal unsafe static bool HandleTaskDialogCallback(AdImpTaskDialog* dialog, ActiveTaskDialog activeDialog, TaskDialogCallbackArgs args)
	{
		return false;
	}

	/// <summary>The Win32 dialog's notifications: none is handled here.</summary>
	internal unsafe static bool HandleTaskDialogCallback(AdImpTaskDialog* dialog, WindowHandleNative* hwnd, uint msg, uint wParam, int lParam)
	{
		return false;
	}

	/// <summary>The native verification handler behind the one the managed task dialog uses.</summary>
	internal unsafe static AdTaskDialogVerificationHandler* GetVerificationHandler()
	{
		AdImpTaskDialogVerificationHandler bridge = TaskDialog.VerificationHandler as AdImpTaskDialogVerificationHandler;
		return bridge == null ? null : bridge.GetVerificationHandler();
	}

	#endregion

	#region application frame

	/// <summary>Raised when the ribbon's layout changes, so the native frame can lay itself out again.</summary>
	internal static event EventHandler RibbonLayoutChanged;

	internal static void OnRibbonLayoutChanged()
	{
		RibbonLayoutChanged?.Invoke(null, EventArgs.Empty);
	}

	/// <summary>
	/// Constructs the frame host's block: the window source of hParent behind a GCHandle at +4, the
	/// quick access toolbar behind a GCHandle at +8, tab offset off at +28.
	/// </summary>
	internal unsafe static AdApplicationFrameHostImp* ConstructFrameHostImp(AdApplicationFrameHostImp* imp, WindowHandleNative* hParent)
	{
		*(int*)((byte*)imp + 4) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(hParent == null ? null : FrameSource(hParent)));
		*(int*)((byte*)imp + 8) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new Autodesk.Windows.ToolBars.QuickAccessToolBarSource()));
		*(bool*)((byte*)imp + 28) = false;
		return imp;
	}

	// Kept apart, so that a frame host without a window is made where WPF cannot run.
	private unsafe static object FrameSource(WindowHandleNative* hParent)
	{
		return HwndSource.FromHwnd(new IntPtr(hParent));
	}

	internal unsafe static void DestroyFrameHostImp(AdApplicationFrameHostImp* imp)
	{
		foreach (int offset in new[] { 4, 8 })
		{
			((GCHandle)new IntPtr(*(int*)((byte*)imp + offset))).Free();
			*(int*)((byte*)imp + offset) = 0;
		}
	}

	private unsafe static FrameworkElement FrameRoot(AdApplicationFrameHostImp* imp)
	{
		return (((GCHandle)new IntPtr(*(int*)((byte*)imp + 4))).Target as HwndSource)?.RootVisual as FrameworkElement;
	}

	internal unsafe static bool ImpGetFrameSize(AdApplicationFrameHostImp* imp, double* width, double* height)
	{
		FrameworkElement root = FrameRoot(imp);
		if (root == null)
			return false;
		*width = root.ActualWidth;
		*height = root.ActualHeight;
		return true;
	}

	internal unsafe static bool ImpSetFrameWidth(AdApplicationFrameHostImp* imp, int width)
	{
		FrameworkElement root = FrameRoot(imp);
		if (root == null)
			return false;
		root.Width = width;
		return true;
	}

	[DllImport("user32.dll")]
	private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

	/// <summary>Moves and sizes the frame's window (tagPOINT x, y; tagSIZE cx, cy).</summary>
	internal unsafe static bool ImpSetFramePosition(AdApplicationFrameHostImp* imp, tagPOINT* position, tagSIZE* size)
	{
		HwndSource source = ((GCHandle)new IntPtr(*(int*)((byte*)imp + 4))).Target as HwndSource;
		// SWP_NOZORDER | SWP_NOACTIVATE
		return source != null && SetWindowPos(source.Handle, IntPtr.Zero, *(int*)position, *((int*)position + 1), *(int*)size, *((int*)size + 1), 0x0014);
	}

	internal unsafe static bool ImpIsFrameVisible(AdApplicationFrameHostImp* imp)
	{
		FrameworkElement root = FrameRoot(imp);
		return root != null && root.IsVisible;
	}

	private unsafe static void SetFrameGradient(AdApplicationFrameHostImp* imp, uint topColor, uint bottomColor)
	{
		var root = FrameRoot(imp) as System.Windows.Controls.Control;
		if (root != null)
			root.Background = new System.Windows.Media.LinearGradientBrush(FromColorRef(topColor), FromColorRef(bottomColor), 90.0);
	}

	private static System.Windows.Media.Color FromColorRef(uint color)
	{
		return System.Windows.Media.Color.FromRgb((byte)color, (byte)(color >> 8), (byte)(color >> 16));
	}

	internal unsafe static void ImpSetTopColor(AdApplicationFrameHostImp* imp, uint topColor, uint bottomColor)
	{
		SetFrameGradient(imp, topColor, bottomColor);
	}

	internal unsafe static void ImpSetBottomColor(AdApplicationFrameHostImp* imp, uint topColor, uint bottomColor)
	{
		SetFrameGradient(imp, topColor, bottomColor);
	}

	internal unsafe static bool ImpGetInfoCenterSize(AdApplicationFrameHostImp* imp, double* width, double* height)
	{
		FrameworkElement toolBar = ComponentManager.InfoCenterToolBar;
		if (toolBar == null)
			return false;
		*width = toolBar.ActualWidth;
		*height = toolBar.ActualHeight;
		return true;
	}

	// Tracking and the ribbon's expanded state are kept in the block, at +12 and +16.
	internal unsafe static void ImpSetTrackingEnabled(AdApplicationFrameHostImp* imp, bool enabled)
	{
		*(bool*)((byte*)imp + 12) = enabled;
	}

	internal unsafe static void ImpSetRibbonExpanded(AdApplicationFrameHostImp* imp, bool expanded)
	{
		*(int*)((byte*)imp + 16) = expanded ? 1 : 2;
	}

	/// <summary>Whether the ribbon is expanded; false when that was never set.</summary>
	internal unsafe static bool ImpIsRibbonExpanded(AdApplicationFrameHostImp* imp, bool* expanded)
	{
		int state = *(int*)((byte*)imp + 16);
		*expanded = state == 1;
		return state != 0;
	}

	#endregion

	#region Win32 and GDI+

	[DllImport("user32.dll", CharSet = CharSet.Unicode)]
	internal unsafe static extern int SendMessageW(WindowHandleNative* hWnd, uint msg, uint wParam, int lParam);

	[DllImport("user32.dll", CharSet = CharSet.Unicode)]
	internal unsafe static extern HICON__* LoadIconW(HINSTANCE__* hInstance, char* name);

	[DllImport("gdi32.dll")]
	internal unsafe static extern int GetObjectW(void* h, int c, void* pv);

	[DllImport("gdiplus.dll")]
	internal static extern Gdiplus.Status GdipFillRectangleI(int graphics, int brush, int x, int y, int width, int height);

	[DllImport("gdiplus.dll")]
	internal static extern Gdiplus.Status GdipDeleteGraphics(int graphics);

	[DllImport("gdiplus.dll")]
	internal unsafe static extern Gdiplus.Status GdipFree(void* ptr);

	[DllImport("gdiplus.dll")]
	internal unsafe static extern Gdiplus.Status GdipRestoreGraphics(Gdiplus.GpGraphics* graphics, uint state);

	[DllImport("gdiplus.dll")]
	internal unsafe static extern Gdiplus.Status GdipCreateImageAttributes(Gdiplus.GpImageAttributes** imageAttributes);

	[DllImport("gdiplus.dll")]
	internal unsafe static extern Gdiplus.Status GdipDisposeImageAttributes(Gdiplus.GpImageAttributes* imageAttributes);

	[DllImport("gdiplus.dll")]
	internal unsafe static extern Gdiplus.Status GdipSetImageAttributesColorKeys(Gdiplus.GpImageAttributes* imageAttributes, Gdiplus.ColorAdjustType type, int enableFlag, uint colorLow, uint colorHigh);

	[DllImport("gdiplus.dll")]
	internal unsafe static extern Gdiplus.Status GdipSetImageAttributesRemapTable(Gdiplus.GpImageAttributes* imageAttributes, Gdiplus.ColorAdjustType type, int enableFlag, uint mapSize, Gdiplus.ColorMap* map);

	[DllImport("gdiplus.dll")]
	internal unsafe static extern Gdiplus.Status GdipSetImageAttributesWrapMode(Gdiplus.GpImageAttributes* imageAttributes, Gdiplus.WrapMode wrap, uint argb, int clamp);

	#endregion
}
