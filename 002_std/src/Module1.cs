/*
 * Provides the static support routines of a mixed managed and native module. These cover module
 * load and unload bookkeeping, GC-handle slots that hold error messages and a shared lock object,
 * raw-memory accessors for native structures, and a managed bridge from a native application-frame
 * host to the ribbon and toolbar objects. LoadNativeModule raises pendingExitCount, and
 * OnAppDomainUnload and ReleaseAndNotify each lower it, so only the caller that brings it to zero
 * uninitializes the default domain. Native structures are read and written as 32-bit int fields at
 * fixed byte offsets, so every accessor depends on those layouts. The frame host is one static
 * instance that EnsureFrameHost creates and ReleaseFrameHost clears, and the ribbon event handlers
 * keep per-item subscriptions current so that visibility changes reach OnRibbonLayoutChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using Autodesk.Private.Windows.ToolBars;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Collections.Specialized;

internal partial class Module1
{
	/// <summary>
	/// Returns true when __native_dllmain_reason is uint.MaxValue or when __native_vcclrit_reason
	/// is anything but uint.MaxValue. Otherwise it returns false only while __native_dllmain_reason
	/// is 0 or 1. Example: with vcclrit at uint.MaxValue and dllmain at 1, the first two tests fail
	/// and the last one gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CanRunInitializers()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}

		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}

		return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
	}

	/// <summary>
	/// Ignores cookie, passes a freshly boxed int to GC.KeepAlive and always returns 0.
	/// </summary>
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive((object)int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True in two cases: a per-process module with no exit pending, or a native module with no
	/// startup pending whose native startup state is still uninitialized. OnProcessExit clears both
	/// pending flags, which can make this true again.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunStartup()
	{
		bool result;

		if ((IsPerProcessModule() && !exitPending) || (IsNativeModule() && !startupPending && __native_startup_state == __enative_startup_state.__uninitialized))
		{
			result = true;
		}

		else
		{
			result = false;
		} 

		return result;
	}


	/// <summary>
	/// Setting LoadedFlag to 0 makes OnAppDomainUnload skip all of its work on later calls.
	/// </summary>
	internal static void ResetExitFlag()
	{
		LoadedFlag = 0;
	}


	internal static void ResetExitGuard()
	{
		UnloadGuard = 0;
	}


	internal static void ClearInitFlag()
	{
		ModuleInitialized = false;
	}


	/// <summary>
	/// Each of these four resets puts only its own progress field (load, unload, registration or
	/// init) back to NotStarted.
	/// </summary>
	internal static void ResetLoadProgress()
	{
		LoadProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		UnloadProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetRegistrationProgress()
	{
		RegistrationProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	internal static void ResetInitProgress()
	{
		InitProgress = CrtImplementationDetails.Progress.State.NotStarted;
	}

	/// <summary>
	/// Stores the failure text in the handle slot before calling InitializeDefaultDomain. If that
	/// call throws, a catch that reads the slot with GetHandleMessage, like those in
	/// LoadNativeModule, reports this message instead of the generic one.
	/// </summary>
	internal static unsafe void ReportDefaultDomainLoadFailure(CrtImplementationDetails.LanguageSupport* c)
	{
		SetHandleMessage((NativeHandle*)(c), "The C++ module failed to load while attempting to initialize the default appdomain.\n");

		InitializeDefaultDomain();
	}

	/// <summary>
	/// Same pattern as ReportDefaultDomainLoadFailure: the message is set first, then
	/// OnAppDomainUnload is registered as the module uninitializer.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* c)
	{
		SetHandleMessage((NativeHandle*)(c), "The C++ module failed to load during registration for the unload events.\n");

		RegisterModuleUninitializer(new EventHandler(OnAppDomainUnload));
	}

	/// <summary>
	/// ReleaseAndNotify uses this wrapper, while OnAppDomainUnload calls _app_exit_callback
	/// directly.
	/// </summary>
	internal static void RaiseAppExit()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback and then clears exitPending. The _cexit call and the reset of the
	/// native startup state to uninitialized happen only when cexitCalled is set, and clearing
	/// cexitCalled makes a second call skip that block. Clearing startupPending last, once the
	/// state is uninitialized, lets the native branch of ShouldRunStartup succeed again.
	/// </summary>
	internal unsafe static int OnProcessExit(void* cookie)
	{
		_exit_callback();

		exitPending = false;

		if (cexitCalled)
		{
			_cexit();

			__native_startup_state = __enative_startup_state.__uninitialized;

			cexitCalled = false;
		}

		startupPending = false;

		return 0;
	}

	/// <summary>
	/// Registered by RegisterUnloadEvents as the module uninitializer. It does nothing while
	/// LoadedFlag is 0.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), PrePrepareMethod]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		// Exchange lets only the first caller through until ResetExitGuard puts UnloadGuard back to
		// 0. The count is taken before the exit callback runs, so only the caller that brings
		// pendingExitCount to zero uninitializes the default domain.
		if (LoadedFlag != 0 && System.Threading.Interlocked.Exchange(ref UnloadGuard, 1) == 0)
		{
			bool lastExit = System.Threading.Interlocked.Decrement(ref pendingExitCount) == 0;

			_app_exit_callback();

			if (lastExit)
			{
				UninitializeDefaultDomain();
			}
		}
	}


	/// <summary>
	/// Undoes the pendingExitCount increment that LoadNativeModule made before the failure, runs
	/// the app-exit callback, and uninitializes the default domain if this was the last count. An
	/// exception from any of these is joined with the original load failure by
	/// ThrowNestedModuleLoadException. The untyped catch covers anything the typed one does not and
	/// passes null as the second exception.
	/// </summary>
	[DebuggerStepThrough, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void ReleaseAndNotify(CrtImplementationDetails.LanguageSupport* c, Exception innerException)
	{
		try
		{
			bool lastExit = System.Threading.Interlocked.Decrement(ref pendingExitCount) == 0;

			RaiseAppExit();

			if (lastExit)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (System.Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Stores the generic failure message first, so an exception from InitializeLanguageSupport is
	/// reported with whatever message the slot holds at that moment; steps such as
	/// ReportDefaultDomainLoadFailure replace it. Each failure ends in ThrowModuleLoadException,
	/// unless ReleaseAndNotify throws its nested exception first.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), DebuggerStepThrough]
	internal unsafe static void LoadNativeModule(CrtImplementationDetails.LanguageSupport* c)
	{
		bool counted = false;
		// The increment sits in the finally of an empty try so that it and setting counted are not
		// split by an asynchronous exception. The catch blocks rely on counted being true exactly
		// when pendingExitCount was raised, so they undo it only then.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleMessage((NativeHandle*)c, "The C++ module failed to load.\n");

			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}

			finally
			{
				System.Threading.Interlocked.Increment(ref pendingExitCount);

				counted = true;
			}

			// Failures raised here reach the catch blocks with counted already true, so the count
			// is released before the error is rethrown.
			InitializeLanguageSupport(c);
		}
		catch (System.Exception ex)
		{
			if (counted)
			{
				ReleaseAndNotify(c, ex);
			}

			ThrowModuleLoadException(GetHandleMessage((NativeHandle*)c), ex);
		}
		catch
		{
			if (counted)
			{
				ReleaseAndNotify(c, null);
			}

			ThrowModuleLoadException(GetHandleMessage((NativeHandle*)c), null);
		}
	}


	/// <summary>
	/// Allocates the GC handle slot that SetHandleMessage and GetHandleMessage use later, and
	/// returns the same pointer. FreeNativeHandle releases it.
	/// </summary>
	internal unsafe static CrtImplementationDetails.LanguageSupport* CreateNativeHandle(CrtImplementationDetails.LanguageSupport* c)
	{
		AllocGCHandle((NativeHandle*)c);

		return c;
	}

	internal unsafe static void FreeNativeHandle(CrtImplementationDetails.LanguageSupport* c) 
	{ 
		FreeGCHandle((NativeHandle*)c);
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as an int in the first four
	/// bytes of c. SetHandleMessage fills in the target later.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static NativeHandle* AllocGCHandle(NativeHandle* c)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)c = (int)handle.ToPointer();
		return c;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the stored int, frees it, and zeroes the slot. The slot must hold
	/// a handle that AllocGCHandle stored.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeGCHandle(NativeHandle* c)
	{
		IntPtr intPtr = new IntPtr(*(int*)c);

		GCHandle gchandle = (GCHandle)intPtr;

		gchandle.Free();
		*(int*)c = 0;
	}

	/// <summary>
	/// Replaces the handle's target with t and returns c so calls can be chained. The handle stays
	/// allocated, so each call overwrites the previous message.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static NativeHandle* SetHandleMessage(NativeHandle* c, string t)
	{
		IntPtr intPtr = new IntPtr(*(int*)c);

		GCHandle gchandle = (GCHandle)intPtr;

		gchandle.Target = t;
		return c;
	}

	/// <summary>
	/// The cast to string holds because the shown code only ever stores strings in this slot. A
	/// slot whose target was never set yields null.
	/// </summary>
	internal unsafe static string GetHandleMessage(NativeHandle* c) { 
		System.Runtime.InteropServices.GCHandle gchandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c); 
		return (string)gchandle.Target; 
	}


	/// <summary>
	/// Returns null when LockObjectHandle is null. Otherwise it turns the stored pointer back into
	/// a GCHandle and returns it boxed as a ValueType.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetGlobalHandleValue()
	{
		if (LockObjectHandle != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(LockObjectHandle));
		}

		return null;
	}

	/// <summary>
	/// The lock helpers below treat a non-null result from GetLockObject as proof that the lock
	/// object exists.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasHandleTarget() { return GetLockObject() != null; }

	/// <summary>
	/// When no lock object exists, this creates and stores a new one with the count at zero, then
	/// increments LockCount. Each call pairs with DecrementLockCount. Example: two calls give a
	/// count of 2, and only the second DecrementLockCount destroys the object.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void EnsureHandleAllocated() { if (!HasHandleTarget()) { object lockObject = new object(); LockObjectHandle = null; SetLockObject(lockObject); LockCount = 0; } LockCount = LockCount + 1; }

	/// <summary>
	/// Enters the monitor only if the lock object exists and reports whether it did.
	/// TryExitHandleLock checks for the object again, so the pair only balances if the object still
	/// exists at exit.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterHandleLock() { bool flag = false; if (HasHandleTarget()) { System.Threading.Monitor.Enter(GetLockObject()); flag = true; } return flag; }

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitHandleLock() { bool flag = false; if (HasHandleTarget()) { System.Threading.Monitor.Exit(GetLockObject()); flag = true; } return flag; }

	/// <summary>
	/// Counts one use and reports whether the lock object exists afterwards. Both exit-list
	/// initializers proceed only when this returns true.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureHandleReady() { EnsureHandleAllocated(); return HasHandleTarget(); }

	/// <summary>
	/// Reaching exactly 0 destroys the lock object, and the next EnsureHandleAllocated then creates
	/// a fresh one.
	/// </summary>
	[DebuggerStepThrough]
	internal static void DecrementLockCount() { LockCount = LockCount - 1; if (LockCount == 0) { DestroyLockObject(); } }

	/// <summary>
	/// Allocates a 128-byte unmanaged block and stores its encoded address as both begin and end,
	/// so the list starts with no entries, then sets exitListSize to 32. Returns 1 only when
	/// EnsureHandleReady succeeds; otherwise nothing is allocated and it returns 0.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool b = true;
		int result = 0;

		if (EnsureHandleReady() == b)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			onexitBegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			onexitEnd = onexitBegin;
			exitListSize = 32U;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same setup for the app-domain exit list. The difference is that it returns 1 even when
	/// EnsureHandleReady fails and nothing is allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool b = true;

		if (EnsureHandleReady() == b)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		return 1;
	}

	/// <summary>
	/// Passes the string value located 12 bytes into c to GetStringPointer and returns that result.
	/// </summary>
	internal unsafe static sbyte* GetLogicErrorMessage(std.logic_error* c)
	{
		return GetStringPointer((std.StringValue*)((IntPtr)c + 12));
	}


	/// <summary>
	/// Resolves to the module that defines CrtImplementationDetails.ThisModule, so any token
	/// resolved against it must come from that module.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The incoming value is treated as a metadata method token, not as a callable address. It is
	/// resolved in this module, and the method's native entry pointer from
	/// RuntimeMethodHandle.GetFunctionPointer is returned in its place.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer;
		System.ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		functionPointer = runtimeMethodHandle.GetFunctionPointer();

		return (delegate*<void*>)functionPointer.ToPointer();
	}

	internal unsafe static void FreeGdipMemory(void* in_pVoid)
	{
		GdipFree(in_pVoid);
	}

	/// <summary>
	/// Writes X, Y, width and height as consecutive ints at offsets 0, 4, 8 and 12. The Rect
	/// overload of FillRectangle reads back this same layout.
	/// </summary>
	internal unsafe static Gdiplus.Rect* SetRect(Gdiplus.Rect* c, int x, int y, int width, int height)
	{
		*(int*)c = x;
		*(int*)((IntPtr)c + 4) = y;
		*(int*)((IntPtr)c + 8) = width;
		*(int*)((IntPtr)c + 12) = height;
		return c;
	}

	/// <summary>
	/// Passes the int at offset 0 of the Graphics object to GdipDeleteGraphics.
	/// </summary>
	internal unsafe static void DeleteGraphicsHandle(Gdiplus.Graphics* c)
	{
		GdipDeleteGraphics(*(int*)c);
	}

	/// <summary>
	/// Copies only the int at offset 4 from e to c and leaves the first four bytes of c as they
	/// were.
	/// </summary>
	internal unsafe static AdToolTip* AssignToolTip(AdToolTip* c, AdToolTip* e)
	{
		*(int*)((IntPtr)c + 4) = *(int*)((IntPtr)e + 4);
		return c;
	}

	/// <summary>
	/// Returns the pointer stored at byte offset 20 of the button object.
	/// </summary>
	internal unsafe static WindowHandleNative* GetButtonWindowHandle(AdApplicationButtonWnd* c) 
	{
		return (WindowHandleNative*)(*(int*)((IntPtr)c + 20));
	}

	/// <summary>
	/// Copies the ints at offsets 4 and 8 and leaves offset 0 of c untouched.
	/// </summary>
	internal unsafe static AdApplicationFrame* AssignApplicationFrame(AdApplicationFrame* c, AdApplicationFrame* e)
	{
		*(int*)((IntPtr)c + 4) = *(int*)((IntPtr)e + 4);
		*(int*)((IntPtr)c + 8) = *(int*)((IntPtr)e + 8);
		return c;
	}

	/// <summary>
	/// GetFrameMenu, GetFrameWindowHandle and GetFrameClientHandle read pointer fields of the frame
	/// object at offsets 264, 16 and 8.
	/// </summary>
	internal unsafe static AdApplicationMenu* GetFrameMenu(AdImpApplicationFrame* c)
	{
		return (AdApplicationMenu*)(*(int*)((IntPtr)c + 264));
	}

	internal unsafe static WindowHandleNative* GetFrameWindowHandle(AdImpApplicationFrame* c)
	{
		return (WindowHandleNative*)(*(int*)((IntPtr)c + 16));
	}

	internal unsafe static WindowHandleNative* GetFrameClientHandle(AdImpApplicationFrame* c)
	{
		return (WindowHandleNative*)(*(int*)((IntPtr)c + 8));
	}

	/// <summary>
	/// None of the four reactor helpers does any work. This one returns nothing, and the other
	/// three return c unchanged and ignore their second argument.
	/// </summary>
	internal unsafe static void ReleaseReactor(AdApplicationFrameReactor* c)
	{
	}

	internal unsafe static AdApplicationFrameReactor* GetReactor(AdApplicationFrameReactor* c)
	{
		return c;
	}

	[SpecialName]
	internal unsafe static AdApplicationFrameReactor* CopyReactor(AdApplicationFrameReactor* c, AdApplicationFrameReactor* _mPtr)
	{
		return c;
	}

	internal unsafe static AdApplicationFrameReactor* AssignReactor(AdApplicationFrameReactor* c, AdApplicationFrameReactor* _mPtr)
	{
		return c;
	}

	/// <summary>
	/// Builds an iterator at the node stored 20 bytes into the list. It clears the aux slot, puts
	/// the node at offset 4, and copies the list's first int to offset 0. The comparison helpers
	/// use that offset-0 value to check that both iterators belong to the same container.
	/// </summary>
	internal unsafe static std.PointerList.Iterator* MakeListIterator(std.PointerList* c, std.PointerList.Iterator* e)
	{
		std.PointerListValue._Node* node = (std.PointerListValue._Node*)(*(int*)((IntPtr)c + 20));
		ClearIteratorAux((std._Iterator_base_aux*)e);
		*(int*)((IntPtr)e + 4) = (int)node;
		*(int*)e = *(int*)c;

		return e;
	}

	/// <summary>
	/// Leaves the container field at 0 and the node at null, so passing this iterator to
	/// ListIteratorNotEqual triggers _invalid_parameter_noinfo.
	/// </summary>
	internal unsafe static std.PointerList.Iterator* InitListIterator(std.PointerList.Iterator* c)
	{
		ClearIteratorAux((std._Iterator_base_aux*)c);
		*(int*)((IntPtr)c + 4) = 0;
		return c;
	}

	/// <summary>
	/// Calls _invalid_parameter_noinfo when the left iterator has no container or when the two
	/// iterators name different containers, then compares the node fields at offset 4. Example: two
	/// iterators made by MakeListIterator from the same list give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ListIteratorNotEqual(std.PointerList.ConstIterator* c, std.PointerList.ConstIterator* _Right) 
	{ 
		uint container = (uint)(*(int*)c);

		if (container == 0U || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}

		return *(int*)((IntPtr)c + 4) != *(int*)((IntPtr)_Right + 4);
	}

	/// <summary>
	/// Zeroes the first int, which is the container field that the comparison helpers check.
	/// </summary>
	internal unsafe static std._Iterator_base_aux* ClearIteratorAux(std._Iterator_base_aux* c)
	{
		*(int*)c = 0;
		return c;
	}

	internal unsafe static int GetObject(void* h, int c, void* pv)
	{
		return GetObjectW(h, c, pv);
	}

	internal unsafe static void ReleaseTooltipTimer(AdApplicationButtonTooltipTimer* c)
	{
	}

	/// <summary>
	/// Forwards to SendMessageW unchanged, with wParam and lParam as 32-bit values.
	/// </summary>
	internal unsafe static int SendMessage(WindowHandleNative* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, lParam);
	}

	/// <summary>
	/// Stores the packed ARGB value in the Color's int at offset 0.
	/// </summary>
	internal unsafe static Gdiplus.Color* SetColorArgb(Gdiplus.Color* c, uint argb)
	{
		*(int*)c = (int)argb;
		return c;
	}

	/// <summary>
	/// Unpacks a Rect laid out by SetRect and makes the same GDI+ call as the overload below. A
	/// non-Ok status is also written to offset 4 of the Graphics object, while a success leaves
	/// that field unchanged, so it keeps the most recent failure.
	/// </summary>
	internal unsafe static Gdiplus.Status FillRectangle(Gdiplus.Graphics* c, Gdiplus.Brush* brush, Gdiplus.Rect* rect)
	{
		Gdiplus.Status result;
		int x;
		int y;
		int width;
		int height;

		// The fields are read from offsets 12, 8, 4 and 0: height, width, Y and X.
		height = *(int*)((IntPtr)rect + 12);
		width = *(int*)((IntPtr)rect + 8);
		y = *(int*)((IntPtr)rect + 4);
		x = *(int*)rect;

		// The graphics handle is the first int of c, and the brush handle is read from offset 4 of
		// the Brush object.
		Gdiplus.Status id = GdipFillRectangleI(
		  *(int*)c,
		  *(int*)((IntPtr)brush + 4),
		  x,
		  y,
		  width,
		  height);

		if (id != Gdiplus.Status.Ok)
		{
			*(int*)((IntPtr)c + 4) = (int)id;
			result = id;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}

		return result;
	}

	/// <summary>
	/// Same as the Rect overload, but the coordinates arrive as separate arguments.
	/// </summary>
	internal unsafe static Gdiplus.Status 
		FillRectangle(Gdiplus.Graphics* c, Gdiplus.Brush* brush, int x, int y, int width, int height)
	{
		Gdiplus.Status result;
		Gdiplus.Status id = GdipFillRectangleI(
		  *(int*)c,
		  *(int*)((IntPtr)brush + 4),
		  x,
		  y,
		  width,
		  height);

		if (id != Gdiplus.Status.Ok)
		{
			*(int*)((IntPtr)c + 4) = (int)id;
			result = id;
		}
		else
		{
			result = Gdiplus.Status.Ok;
		}

		return result;
	}

	/// <summary>
	/// Works like MakeListIterator, but takes the node pointer from offset 24 of the map, the same
	/// field GetRootNodeSlot starts from.
	/// </summary>
	internal unsafe static std.HandleButtonMap.iterator* MakeTreeIterator(std.HandleButtonMap* c, std.HandleButtonMap.iterator* e)
	{
		std.HandleButtonMapValue._Node* node = (std.HandleButtonMapValue._Node*)(*(int*)((IntPtr)c + 24));
		ClearIteratorAux((std._Iterator_base_aux*)e);
		*(int*)((IntPtr)e + 4) = (int)node;
		*(int*)e = *(int*)c;

		return e;
	}

	/// <summary>
	/// Produces the same empty iterator shape as InitListIterator: no container and a null node.
	/// </summary>
	internal unsafe static std.HandleButtonMap.iterator* InitTreeIterator(std.HandleButtonMap.iterator* c)
	{
		ClearIteratorAux((std._Iterator_base_aux*)c);
		*(int*)((IntPtr)c + 4) = 0;
		return c;
	}

	/// <summary>
	/// Applies the same container check as ListIteratorNotEqual. TreeIteratorNotEqual below is its
	/// exact negation.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TreeIteratorEquals(std.HandleButtonMap.const_iterator* c, std.HandleButtonMap.const_iterator* _Right)
	{
		uint container = *(uint*)c;

		if (container == 0 || container != *(uint*)_Right)
			_invalid_parameter_noinfo();

		return *(int*)((IntPtr)c + 4) == *(int*)((IntPtr)_Right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TreeIteratorNotEqual(std.HandleButtonMap.const_iterator* c, std.HandleButtonMap.const_iterator* _Right)
	{
		uint container = *(uint*)c;
		if (container == 0 || container != *(uint*)_Right)
			_invalid_parameter_noinfo();

		return *(int*)((IntPtr)c + 4) != *(int*)((IntPtr)_Right + 4);
	}

	/// <summary>
	/// Puts the window handle at offset 0 and the button pointer at offset 4. CopyHandleButtonPair
	/// copies the same two fields from one pair to another.
	/// </summary>
	internal unsafe static std.HandleButtonPair* InitHandleButtonPair(std.HandleButtonPair* c, WindowHandleNative** _Val1, AdApplicationButtonWnd** _Val2)
	{
		*(int*)c = *(int*)_Val1;
		*(int*)((IntPtr)c + 4) = *(int*)_Val2;
		return c;
	}

	/// <summary>
	/// These accessors and EraseTree share one node layout: left at 0, parent at 4, right at 8, the
	/// GetNodeColor byte at 20 and the GetNodeIsNil byte at 21.
	/// </summary>
	internal unsafe static sbyte* GetNodeColor(std.HandleButtonMapValue._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 20);
	}

	internal unsafe static sbyte* GetNodeIsNil(std.HandleButtonMapValue._Node* _Pnode)
	{
		return (sbyte*)((IntPtr)_Pnode + 21);
	}

	internal unsafe static std.HandleButtonMapValue._Node** GetNodeLeft(std.HandleButtonMapValue._Node* _Pnode)
	{
		return (std.HandleButtonMapValue._Node**)_Pnode;
	}

	internal unsafe static std.HandleButtonMapValue._Node** GetNodeParent(std.HandleButtonMapValue._Node* _Pnode)
	{
		return (std.HandleButtonMapValue._Node**)((IntPtr)_Pnode + 4);
	}

	internal unsafe static std.HandleButtonMapValue._Node** GetNodeRight(std.HandleButtonMapValue._Node* _Pnode)
	{
		return (std.HandleButtonMapValue._Node**)((IntPtr)_Pnode + 8);
	}

	/// <summary>
	/// Reads the node pointer at offset 24 of the map and returns the address 4 bytes into that
	/// node, which GetNodeParent identifies as that node's parent field.
	/// </summary>
	internal unsafe static std.HandleButtonMapValue._Node** GetRootNodeSlot(std.HandleButtonMap* c)
	{
		return (std.HandleButtonMapValue._Node**)(*(int*)((IntPtr)c + 24) + 4);
	}

	/// <summary>
	/// Frees the pointer held in the first int of the holder.
	/// </summary>
	internal unsafe static void DeleteTreeNodeHolder(std.TreeNodeHolder* c)
	{
		delete((void*)(*(int*)c));
	}
	/// <summary>
	/// Ignores the allocator and the count argument and frees the node directly.
	/// </summary>
	internal unsafe static void DeallocateTreeNode(std.TreeNodeAllocator* c, std.HandleButtonMapValue._Node* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}
	/// <summary>
	/// Frees a subtree without recursing down its left side. For each node it recurses into the
	/// right child, steps to the left child, and then frees the node it just left. The loop stops
	/// at a node whose byte at 21 is non-zero, so that node is never freed, and a call on such a
	/// node does nothing. Example: with root R, left child L and a nil right, R is freed and then L
	/// is handled the same way.
	/// </summary>
	internal unsafe static void EraseTree(std.HandleButtonMap* c, std.HandleButtonMapValue._Node* _Rootnode)
	{
		std.HandleButtonMapValue._Node* node = _Rootnode;

		if (*(sbyte*)((IntPtr)_Rootnode + 21) == 0)
		{
			do
			{
				EraseTree(c, (std.HandleButtonMapValue._Node*)(*(int*)((IntPtr)node + 8)));
				node = (std.HandleButtonMapValue._Node*)(*(int*)node);
				delete((void*)_Rootnode);
				_Rootnode = node;
			} while (*(sbyte*)((IntPtr)node + 21) == 0);
		}
	}

	internal unsafe static std.ConstHandleButtonPair* CopyHandleButtonPair(std.ConstHandleButtonPair* c, std.HandleButtonPair* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((IntPtr)c + 4) = *(int*)((IntPtr)_Right + 4);
		return c;
	}

	/// <summary>
	/// The same-address check is only a shortcut, because swapping a byte with itself would leave
	/// it unchanged anyway.
	/// </summary>
	internal unsafe static void SwapBytes(sbyte* _Left, sbyte* _Right)
	{
		if (_Left != _Right)
		{
			sbyte _Temp = *_Left;
			*_Left = *_Right;
			*_Right = _Temp;
		}
	}

	internal unsafe static void delete(void* c)
	{
		FreeBlock(c);
	}

	internal unsafe static AdMenuBar* AssignMenuBar(AdMenuBar* c, AdMenuBar* e)
	{
		*(int*)((IntPtr)c + 4) = *(int*)((IntPtr)e + 4);
		return c;
	}

	/// <summary>
	/// Returns 0 when the byte at offset 4 is non-zero, and otherwise the int at offset 200.
	/// </summary>
	internal unsafe static int GetFrameHeightOffset(AdImpApplicationFrame* c)
	{
		if (*(byte*)((IntPtr)c + 4) != 0)
		{
			return 0;
		}
		else
		{
			return *(int*)((IntPtr)c + 200);
		}
	}

	internal unsafe static void EnsureFrameHost(WindowHandleNative* hParent)
	{
		if (frameHost == null)
		{
			AdApplicationFrameHost* host = (AdApplicationFrameHost*)@new(4u);
			bool hostCreated = false;
			AdApplicationFrameHost* result;
			try
			{
				if (host != null)
				{
					AdApplicationFrameHostImp* imp = (AdApplicationFrameHostImp*)@new(32u);
					bool impCreated = false;
					AdApplicationFrameHostImp* constructed;
					try
					{
						if (imp != null)
						{
							constructed = ConstructFrameHostImp(imp, hParent);
						}
						else
						{
							constructed = null;
						}
						impCreated = true;
					}
					finally
					{
						if (!impCreated)
						{
							delete((void*)imp);
						}
					}
					*(int*)host = (int)constructed;
					result = host;
				}
				else
				{
					result = null;
				}
				hostCreated = true;
			}
			finally
			{
				if (!hostCreated)
				{
					delete((void*)host);
				}
			}
			frameHost = result;
		}
	}

	/// <summary>
	/// Returns null until EnsureFrameHost succeeds, and null again after ReleaseFrameHost.
	/// </summary>
	internal unsafe static AdApplicationFrameHost* GetFrameHost()
	{
		return frameHost;
	}

	/// <summary>
	/// Destroys and frees the implementation if there is one, zeroes the host's field, and clears
	/// frameHost so the next EnsureFrameHost builds a new host.
	/// </summary>
	internal unsafe static void ReleaseFrameHost(AdApplicationFrameHost* c)
	{
		AdApplicationFrameHostImp* imp = (AdApplicationFrameHostImp*)(*(int*)c);
		if (imp != null)
		{
			DestroyFrameHostImp(imp);
			delete((void*)imp);
		}
		*(int*)c = 0;
		frameHost = null;
	}

	/// <summary>
	/// The implementation keeps a GCHandle at offset 8 whose target is cast to
	/// QuickAccessToolBarSource. The flag is applied only when that target is set, and the result
	/// reports whether it was applied.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetMenuBarCommandVisible(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bInclude)
	{
		AdApplicationFrameHostImp* imp = (AdApplicationFrameHostImp*)(*(int*)c);
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((IntPtr)imp + 8));
		if (handle.Target != null)
		{
			((Autodesk.Windows.ToolBars.QuickAccessToolBarSource)handle.Target).IsShowMenuBarCommandVisible = bInclude;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same toolbar-source handle as SetMenuBarCommandVisible but returns nothing.
	/// </summary>
	internal unsafe static void SetMenuBarVisible(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bIsVisible)
	{
		AdApplicationFrameHostImp* imp = (AdApplicationFrameHostImp*)(*(int*)c);
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((IntPtr)imp + 8));
		if (handle.Target != null)
		{
			((Autodesk.Windows.ToolBars.QuickAccessToolBarSource)handle.Target).IsMenuBarVisible = bIsVisible;
		}
	}

	/// <summary>
	/// These host methods read the implementation pointer from the host's first int and forward it
	/// to the matching Imp function, so the host must be built by EnsureFrameHost and not yet
	/// released.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetFrameSize(AdApplicationFrameHost* c, double* dWidth, double* dHeight)
	{
		return ImpGetFrameSize((AdApplicationFrameHostImp*)(*(int*)c), dWidth, dHeight);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetFrameWidth(AdApplicationFrameHost* c, int nWidth)
	{
		return ImpSetFrameWidth((AdApplicationFrameHostImp*)(*(int*)c), nWidth);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetFramePosition(AdApplicationFrameHost* c, tagPOINT* position, tagSIZE* size)
	{
		return ImpSetFramePosition((AdApplicationFrameHostImp*)(*(int*)c), position, size);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsFrameVisible(AdApplicationFrameHost* c)
	{
		return ImpIsFrameVisible((AdApplicationFrameHostImp*)(*(int*)c));
	}

	/// <summary>
	/// The flag is stored in the implementation's byte at offset 28 and applied to OffsetTabs only
	/// when a ribbon exists. With no ribbon, neither value changes, so the two stay in agreement.
	/// </summary>
	internal unsafe static void SetRibbonTabOffset(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bOffset)
	{
		AdApplicationFrameHostImp* imp = (AdApplicationFrameHostImp*)(*(int*)c);
		if (ComponentManager.Ribbon != null)
		{
			*(bool*)((IntPtr)imp + 28) = bOffset;
			ComponentManager.Ribbon.OffsetTabs = bOffset;
		}
	}

	/// <summary>
	/// SetTopColor and SetBottomColor both pass the top and bottom colors through to their Imp
	/// function.
	/// </summary>
	internal unsafe static void SetTopColor(AdApplicationFrameHost* c, uint topColor, uint bottomColor)
	{
		ImpSetTopColor((AdApplicationFrameHostImp*)(*(int*)c), topColor, bottomColor);
	}

	internal unsafe static void SetBottomColor(AdApplicationFrameHost* c, uint topColor, uint bottomColor)
	{
		ImpSetBottomColor((AdApplicationFrameHostImp*)(*(int*)c), topColor, bottomColor);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetInfoCenterSize(AdApplicationFrameHost* c, double* dWidth, double* dHeight)
	{
		return ImpGetInfoCenterSize((AdApplicationFrameHostImp*)(*(int*)c), dWidth, dHeight);
	}

	internal unsafe static void SetTrackingEnabled(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bTrack)
	{
		ImpSetTrackingEnabled((AdApplicationFrameHostImp*)(*(int*)c), bTrack);
	}

	/// <summary>
	/// Writes 0 before the check, so a missing InfoCenter toolbar yields width 0 and false.
	/// Otherwise it returns the toolbar's WPF MaxWidth, which is positive infinity when it was
	/// never set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetInfoCenterMaxWidth(AdApplicationFrameHost* c, double* width)
	{
		*width = 0.0;
		Autodesk.Private.Windows.ToolBars.ToolBarControl toolBar = ComponentManager.InfoCenterToolBar;

		if (toolBar != null)
		{
			*width = ((FrameworkElement)toolBar).MaxWidth;
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Works like GetInfoCenterMaxWidth but returns MinWidth, which is 0 when it was never set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool GetInfoCenterMinWidth(AdApplicationFrameHost* c, double* width)
	{
		*width = 0.0;
		Autodesk.Private.Windows.ToolBars.ToolBarControl toolBar = ComponentManager.InfoCenterToolBar;

		if (toolBar != null)
		{
			*width = ((FrameworkElement)toolBar).MinWidth;
			return true;
		}

		return false;
	}

	internal unsafe static void SetRibbonExpanded(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bExpand)
	{
		ImpSetRibbonExpanded((AdApplicationFrameHostImp*)(*(int*)c), bExpand);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsRibbonExpanded(AdApplicationFrameHost* c, bool* bExpanded)
	{ return ImpIsRibbonExpanded((AdApplicationFrameHostImp*)(*(int*)c), bExpanded); }

	/// <summary>
	/// These setters never read c and set ComponentManager properties directly, so they do not
	/// depend on a frame host existing.
	/// </summary>
	internal unsafe static void SetApplicationButtonVisible(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bVisible)
	{ ComponentManager.IsApplicationButtonVisible = bVisible; }

	internal unsafe static void SetApplicationButtonEnabled(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
	{ ComponentManager.IsApplicationButtonEnabled = bEnabled; }

	internal unsafe static void SetApplicationFrameEnabled(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
	{ ComponentManager.IsApplicationFrameEnabled = bEnabled; }

	internal unsafe static void SetVistaCompositionEnabled(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
	{ ComponentManager.IsVistaCompositionEnabled = bEnabled; }

	internal unsafe static void SetApplicationActive(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bActive)
	{ ComponentManager.IsApplicationActive = bActive; }

	internal unsafe static void SetNonClientActive(AdApplicationFrameHost* c, [MarshalAs(UnmanagedType.U1)] bool bActive)
	{ ComponentManager.IsNCActive = bActive; }

	/// <summary>
	/// Ignores c, as do the setters above.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ProcessHelp(AdApplicationFrameHost* c)
	{ return ComponentManager.ProcessHelp(); }

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsKeyTipEntryInProgress(AdApplicationFrameHost* c)
	{ return ComponentManager.Settings.KeyTipManager.IsTextEntryInProgress(); }

	/// <summary>
	/// The implementation's int at offset 4 is a GCHandle whose target is cast to HwndSource, and
	/// that source's Handle is returned as a native window pointer.
	/// </summary>
	internal unsafe static WindowHandleNative* GetHwndHandle(AdApplicationFrameHostImp* c)
	{
		IntPtr value = new IntPtr(*(int*)((IntPtr)c + 4));
		IntPtr value2;
		GCHandle gCHandle = (GCHandle)value;
		value2 = ((HwndSource)gCHandle.Target).Handle;
		return (WindowHandleNative*)value2.ToPointer();
	}

	/// <summary>
	/// Every collection change, whatever its action, triggers a layout update.
	/// </summary>
	internal static void OnItemsChangedForwarder(object sender, NotifyCollectionChangedEventArgs e)
	{ OnRibbonLayoutChanged(); }

	/// <summary>
	/// Keeps subscriptions in step with the collection: removed RibbonItems lose the property
	/// handler and added ones gain it, so OnRibbonItemPropertyChanged hears only items that are
	/// present. Entries that are not RibbonItem are skipped.
	/// </summary>
	internal static void OnRibbonItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		if (e != null)
		{
			if (e.OldItems != null)
			{
				for (int index = 0; index < e.OldItems.Count; index++)
				{
					RibbonItem oldItem = e.OldItems[index] as RibbonItem;
					if (oldItem != null)
					{
						oldItem.PropertyChanged -= new PropertyChangedEventHandler(OnRibbonItemPropertyChanged);
					}
				}
			}

			if (e.NewItems != null)
			{
				for (int index = 0; index < e.NewItems.Count; index++)
				{
					RibbonItem newItem = e.NewItems[index] as RibbonItem;
					if (newItem != null)
					{
						newItem.PropertyChanged += new PropertyChangedEventHandler(OnRibbonItemPropertyChanged);
					}
				}
			}
		}
	}

	/// <summary>
	/// Only IsVisible changes cause a relayout. Other property names and null args are ignored, and
	/// the name match is case-sensitive.
	/// </summary>
	internal static void OnRibbonItemPropertyChanged(object sender, PropertyChangedEventArgs args)
	{
		if (args != null && args.PropertyName == "IsVisible")
		{
			OnRibbonLayoutChanged();
		}
	}
}
