/*
 * Disposable holders that release unmanaged memory. UnicodeStringMarshaler copies a managed string
 * into unmanaged UTF-16 memory, writes its address into the caller's pointer slot, and frees it
 * through FreeNativeString on either Dispose path; NativePointerHolder hands its stored pointer to
 * Module1.cfj on either path.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	internal class NativePointerHolder : context_node_base, IDisposable
	{
		private unsafe sbyte* _ptr;

		private unsafe void FreePointer()
		{
			Module1.cfj((void*)_ptr);
		}

		private unsafe void FreePointerOnFinalize()
		{
			Module1.cfj((void*)_ptr);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose(bool explicitDispose)
		{
			if (explicitDispose)
				Module1.cfj((void*)_ptr);
			else
			{
				FreePointerOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	} //NativePointerHolder

	internal class UnicodeStringMarshaler : context_node_base, IDisposable
	{
		private IntPtr _ip;

		public unsafe UnicodeStringMarshaler(char** _to_object, string _from_object)
		{
			// The copy is null-terminated; a null string yields IntPtr.Zero, which
			// FreeNativeString then skips.
			IntPtr ptr = Marshal.StringToHGlobalUni(_from_object);
			// The caller's char* stays usable only until this object is disposed, since disposal
			// frees the block it points to.
			_ip = ptr;
			*_to_object = (char*)_ip.ToPointer();
		}

		private void Release()
		{
			FreeNativeString();
		}

		private void FreeNativeString()
		{
			if (_ip != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(_ip);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool explicitDispose)
		{
			if (explicitDispose)
				FreeNativeString();
			else
			{
				FreeNativeString();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	} //UnicodeStringMarshaler
} //msclr.interop
