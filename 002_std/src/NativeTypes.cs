/*
 * Gives the managed side a named type for each native C++ class, handle, Win32 structure and CRT
 * startup state it works with, so that native memory can be typed as pointers to them. Where a
 * Size is given, the runtime reserves exactly that many bytes for the type. That is what lets a
 * block be allocated, copied or stepped through with a known length. A type without a Size gets
 * the minimal size of an empty struct and serves only as a pointer target. The last part holds the
 * module-load exception, which carries a second exception next to its inner one.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

// The native types of this assembly (its C++ half): opaque blocks reached only through pointers and
// byte offsets; the sizes are those the code shows, with every pointer, handle and GCHandle in 4 bytes.

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 84)]
internal struct AdImpToolTip
{}

/// <summary>
/// Two 4-byte slots, for example two pointers.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AdToolTip
{}

/// <summary>
/// Three 4-byte slots.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct AdWthToolTip
{}

/// <summary>
/// No Size: used only behind a pointer, never copied or allocated by value here.
/// </summary>
[NativeCppClass]
internal struct AdToolTipContentProvider
{}

/// <summary>
/// One 4-byte slot, room for a single pointer.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AdTaskDialog
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 324)]
internal struct AdImpTaskDialog
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AdActiveTaskDialog
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct AdImpActiveTaskDialog
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AdHideableDialogSettingsDictionary
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AdImpHideableDialogSettingsDictionary
{}

[NativeCppClass]
internal struct AdTaskDialogVerificationHandler
{}

/// <summary>
/// Matches the Win32 TASKDIALOG_BUTTON layout on a 4-byte-pointer build: an int button id followed
/// by a pointer to its text.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _TASKDIALOG_BUTTON
{}

/// <summary>
/// Without a Size this is only a pointer target, never used by value.
/// </summary>
[NativeCppClass]
internal struct TASKDIALOG_KEYVALUE
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AdApplicationFrameHost
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct AdApplicationFrameHostImp
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 268)]
internal struct AdImpApplicationFrame
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct AdApplicationFrame
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AdMenuBar
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct AdApplicationButtonWnd
{}

[NativeCppClass]
internal struct AdApplicationMenu
{}

[NativeCppClass]
internal struct AdApplicationFrameReactor
{}

[NativeCppClass]
internal struct AdApplicationButtonTooltipTimer
{}

/// <summary>
/// Declared only as a pointer target.
/// </summary>
[NativeCppClass]
internal struct MessageBoxProvider
{}

[NativeCppClass]
internal struct IMessageBox
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AdMessageBoxImp
{}

[NativeCppClass]
internal struct WindowHandleNative
{}

/// <summary>
/// Win32 tag type: an HINSTANCE is a pointer to it, and the struct itself is never built.
/// </summary>
[NativeCppClass]
internal struct HINSTANCE__
{}

/// <summary>
/// Win32 tag type behind HICON, used only as a pointer.
/// </summary>
[NativeCppClass]
internal struct HICON__
{}

/// <summary>
/// Win32 RECT, four 32-bit ints: left, top, right, bottom. TimerMgr.Start copies one as four ints
/// into a 16-byte block, so this size has to stay 16.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct tagRECT
{}

/// <summary>
/// Win32 POINT, two 32-bit ints, x then y.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct tagPOINT
{}

/// <summary>
/// Win32 SIZE, two 32-bit ints, cx then cy.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct tagSIZE
{}

[NativeCppClass]
internal struct LockedBuffer
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct TIP_MAP_KEY
{}

[NativeCppClass]
internal struct TIP_MAP_VALUE
{}

[NativeCppClass]
internal struct TIP_KEY_COMP
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StringToWchar
{}

/// <summary>
/// A single handle slot. The handle types up to ActiveDialogHandle share this one-slot size.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeHandle
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ToolTipHandle
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct TimerHandle
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct EntryHandle
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ActiveDialogHandle
{}

/// <summary>
/// Two slots, twice the size of a handle.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeIterator
{}

/// <summary>
/// Same 28 bytes as std.TipMap and std.HandleButtonMap.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct TreeHead
{}

[NativeCppClass]
internal struct TreeAllocator
{}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct MapHeadAllocator
{}

/// <summary>
/// Unlike the other types here, this one is public, so it can appear in public signatures of the
/// assembly.
/// </summary>
[NativeCppClass]
public struct IAdApplicationFrameService
{}

internal static class TreeNodes
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 26)]
	internal struct _Node
	{}
}

/// <summary>
/// Values run 0, 1, 2 in startup order, so a greater value means startup has gone further.
/// </summary>
internal enum __enative_startup_state
{
	__uninitialized,
	__initializing,
	__initialized
}

namespace CrtImplementationDetails
{
	/// <summary>
	/// One 4-byte slot.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct LanguageSupport
	{}

	internal class ThisModule
	{}

	internal static class Progress
	{
		/// <summary>
		/// Numbered 0, 1, 2 by declaration order, from NotStarted to StartupSucceeded.
		/// </summary>
		internal enum State
		{
			NotStarted,
			Started,
			StartupSucceeded
		}
	}
}

namespace CrtImplementationDetails
{
	/// <summary>The C++ module failed to load; a nested exception is one thrown while cleaning up after the first.</summary>
	internal class ModuleLoadException : System.Exception
	{
		/// <summary>
		/// NestedException stays null with this constructor.
		/// </summary>
		public ModuleLoadException(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// The first failure goes to the base as InnerException. The one raised while cleaning up
		/// is kept apart, so neither replaces the other.
		/// </summary>
		public ModuleLoadException(string message, System.Exception innerException, System.Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		/// <summary>
		/// Get-only, so only a constructor sets it.
		/// </summary>
		public System.Exception NestedException { get; }
	}
}
