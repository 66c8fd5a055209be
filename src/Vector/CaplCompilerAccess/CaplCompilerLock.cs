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

    /// <summary>
    /// Class that contains class to access compiler intrinsic functions.
    /// </summary>
    public partial class CaplCompilerIntrinsics
    {
        //
        // Data for internal use
        //
        private System.Collections.Generic.List<string> mKeywords = default(System.Collections.Generic.List<string>);
        private System.Collections.Generic.List<CaplCompilerIntrinsics.Function> mFunctions = default(System.Collections.Generic.List<CaplCompilerIntrinsics.Function>);														//Stores all functions infos, mFunctions is the local function cache even used for drawing in the text editor
        private System.Collections.Generic.Dictionary<int, string> mCategories = default(System.Collections.Generic.Dictionary<int, string>);												//Stores all function categories

		/// <summary>
		/// Constructor
		/// </summary>
        public CaplCompilerIntrinsics()
		{
			mKeywords = null;
			mFunctions = null;
			mCategories = null;
		}

        /// <summary>
        /// Gets the currently used intrinsics function categories
        /// </summary>
        public virtual System.Collections.Generic.Dictionary<int, string> Categories
        {
            get
			{
                // Taking the lock and releasing it at once makes this getter wait until any other
                // holder of the lock on this instance has let go.
                CaplCompilerLock compilerLock = new CaplCompilerLock(this);
                compilerLock.Dispose();
                // Reading Functions loads the categories along with the functions.
                _ = this.Functions;
                System.Collections.Generic.Dictionary<int, string> retValue = this.mCategories;
                if (retValue != null)
                {
                    return retValue;
                }
                // When no categories are stored yet, an empty dictionary is cached, so later calls
                // return that same instance instead of null.
                retValue = new System.Collections.Generic.Dictionary<int, string>();
                this.mCategories = retValue;
                return retValue;
			}
		
        }

        /// <summary>
        /// Represents one intrinsic function of the CAPL compiler
        /// </summary>
        public class Function
        {
            private string mname = default(string);
            private string mdescription = default(string);
            private string minsert = default(string);
            private string mhint = default(string);
            private int mcategory = default(int);

            //
            // Operations
            //

            /// <summary>
            /// Initializes a new instance of Function
            /// </summary>
            /// <param name="name">
            /// Name of the Intrinsics function
            /// </param>
            public Function(string name)
            {
                Name = name;
            }

            //
            // Properties
            //

            /// <summary>
            /// Gets or sets the name (including argument types i.e. write(char arg0, char arg2) of the intrinsics function
            /// </summary>
            public virtual string Name
            {
                get
                {
                    return this.mname;
                }

                set
                {
                    this.mname = value;
                }
            }
            /// <summary>
            /// Gets or sets the description of the intrinsic function
            /// </summary>
            public virtual string Descr
            {
                get
                {
                    return this.mdescription;
                }

                set
                {
                    this.mdescription = value;
                }
            }
            /// <summary>
            /// Gets or sets the code insert text of the intrinsics function
            /// </summary>
            public virtual string Insert
            {
                get
                {
                    return this.minsert;
                }

                set
                {
                    this.minsert = value;
                }
            }
            /// <summary>
            /// Gets or sets the hint function string of the intrinsic function
            /// </summary>
            public virtual string Hint
            {
                get
                {
                    return this.mhint;
                }

                set
                {
                    this.mhint = value;
                }
            }
            /// <summary>
            /// Gets access to the category of the function. This may be used for Drawing the function with a different color
            /// </summary>
            public virtual int Category
            {
                get
                {
                    return this.mcategory;
                }

                set
                {
                    this.mcategory = value;
                }
            }
        }
    }
}
