/*
 * Declares an empty native value type whose Assign copies nothing, leaving the target unchanged.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
	[NativeCppClass]
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	internal struct NativeAssignableThree
	{
		[SpecialName]
		public unsafe static void Assign(NativeAssignableThree* target, NativeAssignableThree* source)
		{
		}
	}
}
