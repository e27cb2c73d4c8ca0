/*
 * Gives managed code the GDI+ C++ classes as field-less blocks of their native size, reached only
 * through pointers, along with the enums that Module1's gdiplus imports take and return.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

// The C++ GDI+ wrapper classes and the flat API's enums, as this assembly uses them.

namespace Gdiplus
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct Color
	{}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ImageAttributes
	{}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Graphics
	{}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Brush
	{}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Rect
	{}
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ColorMap
	{}
	/// <summary>
	/// These have no size because these flat API objects are only handled by pointer; for example,
	/// GdipCreateImageAttributes writes one through a GpImageAttributes**.
	/// </summary>
	[NativeCppClass]
	internal struct GpImageAttributes
	{}
	[NativeCppClass]
	internal struct GpGraphics
	{}

	/// <summary>
	/// Every gdiplus import in Module1 returns Status; Ok is zero, and any other value reports a
	/// failure.
	/// </summary>
	internal enum Status
	{
		Ok = 0,
		GenericError = 1,
		InvalidParameter = 2,
		OutOfMemory = 3,
		ObjectBusy = 4,
		InsufficientBuffer = 5,
		NotImplemented = 6,
		Win32Error = 7
	}

	internal enum ColorAdjustType
	{
		ColorAdjustTypeDefault = 0,
		ColorAdjustTypeBitmap = 1,
		ColorAdjustTypeBrush = 2,
		ColorAdjustTypePen = 3,
		ColorAdjustTypeText = 4
	}

	internal enum WrapMode
	{
		WrapModeTile = 0,
		WrapModeTileFlipX = 1,
		WrapModeTileFlipY = 2,
		WrapModeTileFlipXY = 3,
		WrapModeClamp = 4
	}
}
