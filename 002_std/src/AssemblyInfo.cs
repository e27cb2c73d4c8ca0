using System.Runtime.CompilerServices;

// The library's callers are native code; its tests and the start program that plays the native
// host call its internal functions directly.
[assembly: InternalsVisibleTo("Std.Tests")]
[assembly: InternalsVisibleTo("NativeHost")]
