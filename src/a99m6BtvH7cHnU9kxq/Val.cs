/*
 * Turns a Base64 string back into text by reading its decoded bytes as UTF-16 little-endian
 * characters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
namespace a99m6BtvH7cHnU9kxq
{
    internal partial class Val
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string DecodeString(string encoded)
        {
            // Invalid Base64 throws FormatException here, before any text is built.
            byte[] bytes = Convert.FromBase64String(encoded);
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
    }
}
