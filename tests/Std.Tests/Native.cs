namespace Std.Tests
{
    /// <summary>Blocks as the native host makes them: zeroed, from the library's low-memory heap.</summary>
    internal static unsafe class Native
    {
        public static char* Text(string text)
        {
            char* chars = (char*)Module1.@new((uint)(text.Length + 1) * 2);
            for (int i = 0; i < text.Length; i++)
                chars[i] = text[i];
            return chars;
        }

        public static T* Block<T>(uint size) where T : unmanaged
        {
            return (T*)Module1.@new(size);
        }
    }
}
