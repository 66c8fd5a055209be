using System.Threading;

namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// Class to lock some type to get exclusive access
    /// </summary>
    internal class CaplCompilerLock : System.IDisposable
    {
        private object mProtectedObject;					//ref so object will not be freed while locked
        private static int sLocked = 0;						//count how many locks are there ! For safety reason and analyzing of some bad implemented callers

        /// <summary>
        /// Blocks until the calling thread owns the monitor of protectedObject. Dispose must run
        /// exactly once, on this same thread, because Monitor.Exit throws
        /// SynchronizationLockException when the caller does not own the monitor.
        /// </summary>
        internal CaplCompilerLock(object protectedObject)
		{
			mProtectedObject = protectedObject;
			// The count goes up before Monitor.Enter, so a thread still waiting to enter already
			// counts as locked.
			Interlocked.Increment(ref CaplCompilerLock.sLocked);
			System.Threading.Monitor.Enter(mProtectedObject);
		}

        /// <summary>
        /// Monitor.Exit runs before the decrement, so the count cannot reach zero while the monitor
        /// is still held.
        /// </summary>
        private void Unlock()
        {
            System.Threading.Monitor.Exit(mProtectedObject);
            Interlocked.Decrement(ref CaplCompilerLock.sLocked);
        }

		/// <summary>
		/// The counter is static, so this reports any CaplCompilerLock in the process, on any
		/// object and any thread. That includes threads still waiting in the constructor.
		/// </summary>
		internal static bool IsLocked() 
		{
			return (Volatile.Read(ref CaplCompilerLock.sLocked)>0);
		}

        // When disposing is true, the lock is released.
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases the lock; with false nothing is unlocked.
            if (disposing)
            {
                Unlock();
            }
        }

        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources.
            Dispose(true);

            // Suppress finalization of this class object,
            // since all resources have been disposed of
            // and it is no longer necessary for finalization.
            System.GC.SuppressFinalize(this);
        }
    }
}
