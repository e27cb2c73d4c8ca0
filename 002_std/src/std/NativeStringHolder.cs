/*
 * A fixed 53-byte native struct. ResetString treats the bytes from offset 8 as a TIP_MAP_VALUE and
 * clears the buffer 16 bytes into it, at offset 24 of the holder.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace std
{
	[DebugInfoInPDB]
	[NativeCppClass]
	[MiscellaneousBits(65)]
	[UnsafeValueType]
	[StructLayout(LayoutKind.Sequential, Size = 53)]
	internal struct NativeStringHolder
	{
		[SpecialName]
		public unsafe static void ResetString(NativeStringHolder* holder)
		{
			TIP_MAP_VALUE* value = (TIP_MAP_VALUE*)((byte*)holder + 8);
			Module1.ClearBuffer((LockedBuffer*)((byte*)value + 16));
		}
	}
}
