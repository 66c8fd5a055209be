/*
 * A 32-byte sequential struct whose contents managed code never reads; Initialize passes its
 * address, true and zero to Module1.bho.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeCppRuntime
{
	[StructLayout(LayoutKind.Sequential, Size=32)]
	[UnsafeValueType]
	[NativeCppClass]
	internal struct OpaqueBuffer32
	{
		private long storage;

		[SpecialName]
		public unsafe static void Initialize(OpaqueBuffer32* buffer)
		{
			Module1.bho(buffer, true, 0uL);
		}
	}
}
