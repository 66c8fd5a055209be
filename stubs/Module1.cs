// Stand-in for the native functions of the compiler's module (Module1), which are outside code
// and not available here. Only the members that the library calls are written.
using System.Globalization;
using System.Runtime.InteropServices;
using NativeCppRuntime;

internal static unsafe class Module1
{
    /// <summary>
    /// Answers the ANSI code page of the current culture.
    /// </summary>
    internal static uint GetACP()
    {
        return (uint)CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
    }

    /// <summary>
    /// Leaves the 32-byte buffer holding an empty native value.
    /// </summary>
    internal static void bho(OpaqueBuffer32* buffer, bool built, ulong newSize)
    {
        NativeMemory.Clear(buffer, (nuint)sizeof(OpaqueBuffer32));
    }

    /// <summary>
    /// Frees native memory; a null pointer is left alone.
    /// </summary>
    internal static void cfj(void* ptr)
    {
        NativeMemory.Free(ptr);
    }

    /// <summary>
    /// The compiler's intrinsic function categories: id and name.
    /// </summary>
    internal static (int Id, string Name)[] GetIntrinsicCategories()
    {
        return new[] { (1, "Output"), (2, "Timer") };
    }

    /// <summary>
    /// The compiler's intrinsic functions, each with its argument types, description, insert
    /// text, hint and category id.
    /// </summary>
    internal static (string Name, string Arguments, string Descr, string Insert, string Hint, int Category)[] GetIntrinsicFunctions()
    {
        return new[]
        {
            ("write", "char format[], ...", "Writes formatted text to the write window", "write(\"\");", "write(format, ...)", 1),
            ("output", "message msg", "Sends a message on the bus", "output();", "output(msg)", 1),
            ("setTimer", "msTimer t, long duration", "Starts a timer", "setTimer(, );", "setTimer(timer, duration)", 2),
            ("cancelTimer", "msTimer t", "Stops a running timer", "cancelTimer();", "cancelTimer(timer)", 2),
        };
    }
}
