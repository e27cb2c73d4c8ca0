/*
 * Gives managed code typed names for the native standard-library containers, their nodes and
 * iterators, and a few helper blocks. The Size on each struct fixes how many bytes the runtime
 * reserves for it, and a nested iterator type sits inside the container it walks. Structs without
 * a Size are used only behind pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

// The C++ standard library blocks of this assembly: containers, nodes and iterators reached only
// through pointers and byte offsets.

namespace std
{
	/// <summary>
	/// 28 bytes, the same as TreeHead and HandleButtonMap.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct TipMap
	{
		/// <summary>
		/// Each iterator here is two 4-byte slots.
		/// </summary>
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct iterator
		{}
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct const_iterator
		{}
	}

	[NativeCppClass]
	internal struct TipNodeAllocator
	{}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct BufferPointer
	{}

	/// <summary>
	/// 32 bytes, larger than the 24 of PointerList.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct NodeList
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct iterator
		{}
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct const_iterator
		{}
	}

	/// <summary>
	/// Same 28-byte size as TipMap.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct HandleButtonMap
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct iterator
		{}
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct const_iterator
		{}
	}

	/// <summary>
	/// Two 4-byte slots, key then value.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct HandleButtonPair
	{}

	/// <summary>
	/// Same size as HandleButtonPair.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ConstHandleButtonPair
	{}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct PointerList
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct Iterator
		{}
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 8)]
		internal struct ConstIterator
		{}
	}

	/// <summary>
	/// One pointer slot.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct _Iterator_base_aux
	{}

	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct TreeNodeHolder
	{}

	[NativeCppClass]
	internal struct TreeNodeAllocator
	{}

	/// <summary>
	/// 40 bytes reserved for the native exception object.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct logic_error
	{}

	/// <summary>
	/// 28 bytes for one native string value.
	/// </summary>
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	internal struct StringValue
	{}

	internal static class TipMapValue
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 67)]
		internal struct _Node
		{}
	}

	internal static class NodeListValue
	{
		/// <summary>
		/// No Size: reached only by pointer.
		/// </summary>
		[NativeCppClass]
		internal struct _Node
		{}
	}

	internal static class HandleButtonMapValue
	{
		[NativeCppClass]
		[StructLayout(LayoutKind.Sequential, Size = 22)]
		internal struct _Node
		{}
	}

	internal static class PointerListValue
	{
		[NativeCppClass]
		internal struct _Node
		{}
	}
}
