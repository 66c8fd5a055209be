using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Vector.CaplIntrinsics.Env;

#pragma warning disable 1591

namespace Vector.CaplCompilerAccess
{

    /// <summary>
    /// Represents a parameter of an library user read/write-configuration access function.
    /// </summary>
    public class CaplCompilerWarningConfiguration
    {
        //NOTE: This class MUST STAY IN SYNC with the structure defined in CaplCompiler.h

        /// <summary>
        /// The warning id, for instance 1300 for the "resulting value of assignment is 'true ' because condition is constant" (not defined in resource since warning messages do not appear in Visual Studio IDE)
        /// </summary>
        public int warningId;

        /// <summary>
        /// The full hard coded message of the warning (not defined in resource since warning messages do not appear in Visual Studio IDE)
        /// </summary>
        public string warningDesc;

        /// <summary>
        /// A boolean value to switch the warning message on or off in compilation output (only the messages are switched off, the check based on the other parameters of this
        /// structures, e.g. warningDefaultLevel is still used!)
        /// </summary>
        public bool enabled;
    }

    /// <summary>
    /// The main entry point using the CAPL compiler from the outside!
    /// </summary>
    public sealed class CaplCompilerAPI : System.IDisposable
    {
		//*********************
		// Event Handling data
		//*********************
        private CompilerError mOnCompilerError = default(CompilerError);							//Compiler error
        private CompilerMessage mOnCompilerMessage = default(CompilerMessage);						//Compiler message
        private CompilerTrace mOnCompilerTrace = default(CompilerTrace);							//Compiler trace
        private CompilerOutput mOnCompilerOutput = default(CompilerOutput);						//Compiler output
        private CompilerProgress mOnCompilerProgress = default(CompilerProgress);					//Compiler progress

        private string mSourceFileName = default(string);		//The source file name (may be used for application that want to directly get info from compiled document content, still SourceFileName of DocumentContent is maintained correctly)
        private CaplCompilerIntrinsics mIntrinsics = default(CaplCompilerIntrinsics);
        private Vector.CaplIntrinsics.Env.SystemEnvironment mEnvironment = default(Vector.CaplIntrinsics.Env.SystemEnvironment);					//to access environment of the application, that uses the Compiler.h interface (only needed for the IDE purposes)

        //
        // Some protected (internal) API data
        //
        private int mCP = default(int);							//Currently used code page for loading/writing a CAPL program (and the includes that are used by it!)
        private SysVarManager mSysVarManager = default(SysVarManager);						//SysVarManager that is used for System variable management (Add internal only) for broadcasting changed system variables into all relevant user groups

        /// <summary>
        /// Constructor
        /// </summary>
        public CaplCompilerAPI()
        {
            // Starts with the process ANSI code page from GetACP and keeps it until SetEncoding
            // replaces it.
            mCP = (int) Module1.GetACP();
            mSysVarManager = new SysVarManager();
        }

        /// <summary>
        /// Check whether any CaplCompiler operation is running at the moment in this running process of the caller
        /// </summary>
        /// <returns>
        /// Running state of the Compiler (0= Not running/1= Compile/Run Code sequence active)
        /// </returns>
        public static bool IsCompilerRunningAndLocked()
        {
            //Running 
            return CaplCompilerLock.IsLocked();
        }

        /// <summary>
        /// Called for all compiler errors
        /// </summary>
        public event CompilerError OnCompilerError
        {
            // Synchronized makes add and remove lock on this instance, so concurrent subscribers
            // cannot overwrite each other's Combine result. Delegate.Combine and Remove build a
            // new delegate instead of changing the old one, and the same holds for all five
            // events.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mOnCompilerError = (CompilerError)System.Delegate.Combine(this.mOnCompilerError, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mOnCompilerError = (CompilerError)System.Delegate.Remove(this.mOnCompilerError, value);
            }
        }

        /// <summary>
        /// Called for all messages of compiler (warnings, messages, notices and hints)
        /// </summary>
        public event CompilerMessage OnCompilerMessage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mOnCompilerMessage = (CompilerMessage)System.Delegate.Combine(this.mOnCompilerMessage, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mOnCompilerMessage = (CompilerMessage)System.Delegate.Remove(this.mOnCompilerMessage, value);
            }
        }

        /// <summary>
        /// Called for compiler trace messages never used in current production code since its for a deep internal compiler debug purpose.
        /// </summary>
        public event CompilerTrace OnCompilerTrace
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mOnCompilerTrace = (CompilerTrace)System.Delegate.Combine(this.mOnCompilerTrace, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mOnCompilerTrace = (CompilerTrace)System.Delegate.Remove(this.mOnCompilerTrace, value);
            }
        }

        /// <summary>
        /// Called if a output messages is generated from the compiler. This event is only important for Vstdlib.PrintToWindow related CAPL code, that is executed after a successful compilation as a response
        /// of a CaplCompilerAPI::Run command
        /// </summary>
        public event CompilerOutput OnCompilerOutput
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mOnCompilerOutput = (CompilerOutput)System.Delegate.Combine(this.mOnCompilerOutput, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mOnCompilerOutput = (CompilerOutput)System.Delegate.Remove(this.mOnCompilerOutput, value);
            }
        }

        /// <summary>
        /// Called on progress changes This event is optional because its only usefull for an IDE integrated Compiler that allows to update proress state like "parsing includes" in a statusbar or something similar
        /// </summary>
        public event CompilerProgress OnCompilerProgress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.mOnCompilerProgress = (CompilerProgress)System.Delegate.Combine(this.mOnCompilerProgress, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.mOnCompilerProgress = (CompilerProgress)System.Delegate.Remove(this.mOnCompilerProgress, value);
            }
        }

        /// <summary>
        /// Gets current Environment object.    This can be used to get or set specific environment variables
        /// </summary>
        public Vector.CaplIntrinsics.Env.SystemEnvironment Environment
        {
            get
            {
                return this.mEnvironment;
            }

            set
            {
                Interlocked.Exchange(ref this.mEnvironment, value);
            }
        }

        /// <summary>
        /// Gets current account of compiler intrinsic functions. This may be used to get the names of intrinsics functions the compiler knows about.
        /// </summary>
        public CaplCompilerIntrinsics Intrinsics
        {
            get
            {
                CaplCompilerIntrinsics intrinsics = this.mIntrinsics;
                // The intrinsics are created on first access. Two threads that both see null each
                // create an instance. The one exchanged last stays stored, while the other caller
                // keeps its own.
                if (intrinsics == null)
                {
                    intrinsics = new CaplCompilerIntrinsics();
                    Interlocked.Exchange(ref this.mIntrinsics, intrinsics);
                }

                return intrinsics;
            }
        }

        /// <summary>
        /// Gets/Sets the source file name of the document that is currently be compiled.
        /// </summary>
        public string SourceFileName
        {
            get
            {
                return this.mSourceFileName;
            }

            set
            {
                this.mSourceFileName = value;
            }
        }

        #region Convenience raise methods

        /// <summary>
        /// Raises the error event.
        /// </summary>
        /// <param name="srcFile">
        /// Source file in which the error occurred (currently not used).
        /// </param>
        /// <param name="msg">
        /// Error message.
        /// </param>
        /// <param name="line">
        /// Line in which the error occurred.
        /// </param>
        /// <param name="onlyWarning"></param>
        /// <param name="errorNumber"></param>
        /// <param name="lastError"></param>
        /// <param name="col">
        /// Column in which the error occurred.
        /// </param>
        public void PutError(string srcFile, string msg, int line, int col, int onlyWarning, int errorNumber, bool lastError)
		{	
		//decide whether the source file is given, or we should take the current
		//source file name.
			string sf;
			// A null or empty srcFile falls back to SourceFileName, which may itself be null.
			if (string.IsNullOrEmpty(srcFile)) {
				sf=SourceFileName;
			} else {
				sf=srcFile;
			}
			// Handlers run synchronously on the calling thread, so an exception thrown by a
			// handler reaches the caller of PutError.
			raise_OnCompilerError(this,
				new ErrorEventArgs(sf,
					msg,
					line,
					col,
					onlyWarning,
                    errorNumber,
                    lastError));
		}

        /// <summary>
        /// Raises the message event.
        /// </summary>
        /// <param name="srcFile">
        /// Source file in which the error occurred  (currently not used).
        /// </param>
        /// <param name="msg">
        /// Message.
        /// </param>
        /// <param name="line">
        /// Line in which the error occurred.
        /// </param>
        public void PutMessage(string srcFile, string msg, int line)
		{	
		//decide whether the source file is given, or we should take the current
		//source file name.
			string sf;
			// Same fallback as in PutError: a null or empty srcFile is replaced by SourceFileName.
			if (string.IsNullOrEmpty(srcFile)) {
				sf=SourceFileName;
			} else {
				sf=srcFile;
			}
			raise_OnCompilerMessage(this,
				new MessageEventArgs(sf,
					msg,
					line));
		}

        /// <summary>
        /// Raises the trace event.
        /// </summary>
        /// <param name="msg">
        /// Trace message.
        /// </param>
        public void Trace(string msg)
		{	
			// Without subscribers the trace is dropped silently.
			raise_OnCompilerTrace(this, new TraceEventArgs(msg));
		}

        /// <summary>
        /// Raises the CompilerProgress event
        /// </summary>
        /// <param name="totalPercent">
        /// Percent progress value of total compile progress
        /// </param>
        /// <param name="state">
        /// Name of compiler state (use CaplCompilerNET::ProgressEventArgs::CompilerStates for available values)
        /// </param>
        /// <param name="percent">
        /// Percent progress value of current compiler state
        /// </param>
        public void ReportCompileState(int totalPercent, string state, int percent)
		{	
			// Values are forwarded unchecked; state is not compared against
			// ProgressEventArgs.CompilerStates.
			raise_OnCompilerProgress(this,
				new ProgressEventArgs(totalPercent,
					state,
					percent));
		}

        /// <summary>
        /// Sets the codepage for parsing and writing all CAPL programs and CAPL includes (this codepage is also used if a CAPL_Destination value of CAPL_SOURCE is given 
        /// because write access to source code can only be done in the same codepage like the loadCode functions used this codepage for loading a CAPL source code)
        /// </summary>
        /// <param name="codePage">
        /// CodePage handler of the concerned encoding
        /// </param>
        public void SetEncoding(int codePage)
        {
            // The code page is not validated; it is only stored and applies to programs loaded or
            // written afterwards.
            this.mCP = codePage;
        }

        #endregion

        #region Callback internal handling and raise

        // raises the OnCompilerError event
		protected void raise_OnCompilerError(object sender, ErrorEventArgs e) 
		{ 
			// Copying the field into a local before the null test means a concurrent remove of the
			// last handler cannot turn the call into a null invocation between check and invoke.
			// The other raise methods follow the same pattern.
			CompilerError handler = this.mOnCompilerError;
			if (handler != null) 
				handler(sender, e); 
		}

		// raises the OnCompilerMessage event
		protected void raise_OnCompilerMessage(object sender, MessageEventArgs e) 
		{ 
			CompilerMessage handler = this.mOnCompilerMessage;
			if (handler != null) 
				handler(sender, e); 
		}

		// raises the OnCompilerTrace event
		protected void raise_OnCompilerTrace(object sender, TraceEventArgs e) 
		{ 
			CompilerTrace handler = this.mOnCompilerTrace;
			if (handler != null) 
				handler(sender, e); 
		}

		// raises the OnCompilerOutput event
		protected void raise_OnCompilerOutput(object sender, OutputEventArgs e) 
		{ 
			CompilerOutput handler = this.mOnCompilerOutput;
			if (handler != null) 
				handler(sender, e); 
		}

		// raises the OnCompilerProgress event
		protected void raise_OnCompilerProgress(object sender, ProgressEventArgs e) 
		{ 
			CompilerProgress handler = this.mOnCompilerProgress;
			if (handler != null) 
				handler(sender, e); 
		}

        #endregion

        #region Output
        /// <summary>
        /// Puts text to output window.
        /// </summary>
        /// <param name="format">
        /// Format string.
        /// </param>
        /// <param name="args">
        /// Arguments for format.
        /// </param>
        protected void PutOutput(string format, params object[] args)
        {
            // string.Format throws FormatException for a malformed format or too few arguments, so
            // literal braces must be doubled. For example, ("{0}% done", 40) yields "40% done".
            raise_OnCompilerOutput(this,
				new OutputEventArgs(string.Format(format, args)));
        }
		#endregion

		#region Dispose implementation
		/// <summary>
		/// Disposes the resources
		/// </summary>
		/// <param name="disposing">dispose managed code</param>
		protected void Dispose(bool disposing)
		{
			// Exactly one branch runs: true cleans only managed resources, and false runs only the
			// unmanaged cleanup.
			if (disposing)
			{
				//Cleanup managed resources
				DisposeManagedResources();
			}
			else
			{
				//Cleanup unmanaged resources
				DisposeUnmanagedResources();
			}
		}

		/// <summary>
		/// Cleanup for managed resources
		/// </summary>
		private void DisposeManagedResources()
		{
			// The field is set to null after the manager is disposed, so a second Dispose finds
			// null and does nothing.
			if (this.mSysVarManager != null) this.mSysVarManager.Dispose();
			this.mSysVarManager = null;
		}

		/// <summary>
		/// Cleanup for unmanaged resources
		/// </summary>
		private void DisposeUnmanagedResources()
		{
		}

		/// <summary>
		/// IDisposable implementation
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
            System.GC.SuppressFinalize(this);
		}
		#endregion

        private static System.Collections.Generic.List<CaplCompilerWarningConfiguration> sGuiVisibleWarningDefaults =null;
    }

}
