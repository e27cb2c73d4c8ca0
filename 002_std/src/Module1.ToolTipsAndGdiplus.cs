/*
 * Holds the tool tip settings and thin wrappers over flat GDI+ calls on raw native objects. Each
 * wrapped object stores a native handle in its first four bytes and a last-status slot at byte
 * offset 4. InitImageAttributes fills both, the setters pass the handle to GDI+, and
 * DisposeImageAttributes releases it. The rest composes help context ids and compares native
 * iterators.
 */
using System.Runtime.InteropServices;
using Autodesk.AppFrameworkLegacyWrapper;
using Gdiplus;
using std;

internal partial class Module1
{
	internal static int GetToolTipsFlag()
	{
		return toolTipsFlag;
	}

	internal static void SetToolTipsFlag(int bToolTipsFlag)
	{
		toolTipsFlag = bToolTipsFlag;
	}

	internal static uint GetToolTipDelay()
	{
		return toolTipDelay;
	}

	/// <summary>
	/// TimerMgr reads the delay only when it is constructed, so a new value affects only timers
	/// created afterwards.
	/// </summary>
	internal static void SetToolTipDelay(uint nDelay)
	{
		toolTipDelay = nDelay;
	}

	/// <summary>
	/// Writes a fixed 32-bit value into the color's first four bytes and returns the same pointer.
	/// </summary>
	internal unsafe static Color* InitColor(Color* color)
	{
		*(int*)color = -16777216;
		return color;
	}

	internal unsafe static ImageAttributes* InitImageAttributes(ImageAttributes* attributes)
	{
		*(int*)attributes = 0;
		*(int*)((byte*)attributes + 4) = (int)GdipCreateImageAttributes((GpImageAttributes**)attributes);
		return attributes;
	}

	internal unsafe static void DisposeImageAttributes(ImageAttributes* attributes)
	{
		GdipDisposeImageAttributes((GpImageAttributes*)(*(int*)attributes));
	}

	internal unsafe static Status SetColorKey(ImageAttributes* attributes, Color* colorLow, Color* colorHigh, ColorAdjustType type)
	{
		Status status = GdipSetImageAttributesColorKeys((GpImageAttributes*)(*(int*)attributes), type, 1, (uint)(*(int*)colorLow), (uint)(*(int*)colorHigh));
		Status result;
		// A failure overwrites the stored status. Success returns Ok and leaves an earlier failure
		// in the slot, as in the setters below.
		if (status != 0)
		{
			*(int*)((byte*)attributes + 4) = (int)status;
			result = status;
		}
		else
		{
			result = Status.Ok;
		}
		return result;
	}

	internal unsafe static Status SetRemapTable(ImageAttributes* attributes, uint mapSize, ColorMap* map, ColorAdjustType type)
	{
		Status status = GdipSetImageAttributesRemapTable((GpImageAttributes*)(*(int*)attributes), type, 1, mapSize, map);
		Status result;
		if (status != 0)
		{
			*(int*)((byte*)attributes + 4) = (int)status;
			result = status;
		}
		else
		{
			result = Status.Ok;
		}
		return result;
	}

	internal unsafe static Status SetWrapMode(ImageAttributes* attributes, WrapMode wrap, Color* color, int clamp)
	{
		Status status = GdipSetImageAttributesWrapMode((GpImageAttributes*)(*(int*)attributes), wrap, (uint)(*(int*)color), clamp);
		Status result;
		if (status != 0)
		{
			*(int*)((byte*)attributes + 4) = (int)status;
			result = status;
		}
		else
		{
			result = Status.Ok;
		}
		return result;
	}

	internal unsafe static Status RestoreGraphics(Graphics* graphics, uint gstate)
	{
		Status status = GdipRestoreGraphics((GpGraphics*)(*(int*)graphics), gstate);
		Status result;
		if (status != 0)
		{
			*(int*)((byte*)graphics + 4) = (int)status;
			result = status;
		}
		else
		{
			result = Status.Ok;
		}
		return result;
	}

	/// <summary>
	/// Copies only the words at byte offsets 4 and 8; the target's first four bytes keep their
	/// value.
	/// </summary>
	internal unsafe static AdWthToolTip* CopyToolTip(AdWthToolTip* target, AdWthToolTip* source)
	{
		*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
		*(int*)((byte*)target + 8) = *(int*)((byte*)source + 8);
		return target;
	}

	/// <summary>
	/// Low words 1 through 9 get the top bit set and skip the prefix, so 0x00020005 becomes
	/// 0x80000005. Otherwise a non-empty prefix has its first four characters packed by
	/// shift-and-OR and XORed into the id; characters 1, 2, 3 and 4 pack to 0x01020304.
	/// </summary>
	internal unsafe static uint ComposeHelpContextId(uint dwContextId, LockedBuffer* contextHelpPrefix)
	{
		uint lowWord = (ushort)dwContextId;
		int skipPrefix = 0;
		// The unsigned subtraction makes a low word of 0 wrap to 0xFFFFFFFF, so only 1 through 9
		// pass.
		if ((lowWord - 1u) <= 8u)
		{
			dwContextId = (lowWord | 0x80000000u);
			skipPrefix = 1;
		}
		uint result = dwContextId;
		if (skipPrefix == 0 && !IsBufferEmpty(contextHelpPrefix))
		{
			uint packed = (uint)(*GetBufferCharAt(contextHelpPrefix, 0u) << 8);
			packed = ((uint)(*GetBufferCharAt(contextHelpPrefix, 1u) | packed) << 8);
			packed = (uint)((uint)(*GetBufferCharAt(contextHelpPrefix, 2u) | packed) << 8);
			result = ((uint)(*GetBufferCharAt(contextHelpPrefix, 3u) | packed) ^ dwContextId);
		}
		return result;
	}

	/// <summary>
	/// Unless the first word holds the value tested below, both iterators must share a nonzero
	/// container word, or _invalid_parameter_noinfo is called. Equality compares the words at
	/// offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEquals(NativeIterator* iterator, NativeIterator* right)
	{
		uint container = *(uint*)iterator;
		if (container != uint.MaxValue - 3u)
		{
			int owned;
			if (container != 0u)
			{
				owned = 1;
			}
			else
			{
				owned = 0;
			}
			if (owned == 0 || container != *(uint*)right)
			{
				_invalid_parameter_noinfo();
			}
		}
		return *(int*)((byte*)iterator + 4) == *(int*)((byte*)right + 4);
	}

	/// <summary>
	/// Makes the same container checks as IteratorEquals, with the offset 4 comparison negated.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEquals(NativeIterator* iterator, NativeIterator* right)
	{
		uint container = *(uint*)iterator;
		if (container != uint.MaxValue - 3u)
		{
			int owned;
			if (container != 0u)
			{
				owned = 1;
			}
			else
			{
				owned = 0;
			}
			if (owned == 0 || container != *(uint*)right)
			{
				_invalid_parameter_noinfo();
			}
		}
		return !(*(int*)((byte*)iterator + 4) == *(int*)((byte*)right + 4));
	}
}
