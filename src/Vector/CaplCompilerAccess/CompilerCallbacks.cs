using Vector.CaplIntrinsics.Env;

namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// Handler of CaplCompilerAPI.OnCompilerError
    /// </summary>
    public delegate void CompilerError(object sender, ErrorEventArgs e);

    /// <summary>
    /// Handler of CaplCompilerAPI.OnCompilerMessage
    /// </summary>
    public delegate void CompilerMessage(object sender, MessageEventArgs e);

    /// <summary>
    /// Handler of CaplCompilerAPI.OnCompilerTrace
    /// </summary>
    public delegate void CompilerTrace(object sender, TraceEventArgs e);

    /// <summary>
    /// Handler of CaplCompilerAPI.OnCompilerOutput
    /// </summary>
    public delegate void CompilerOutput(object sender, OutputEventArgs e);

    /// <summary>
    /// Handler of CaplCompilerAPI.OnCompilerProgress
    /// </summary>
    public delegate void CompilerProgress(object sender, ProgressEventArgs e);

    /// <summary>
    /// Event args when trace
    /// </summary>
    public class TraceEventArgs : System.EventArgs
    {
        private string mmessage = default(string);

        /// <summary>
        /// The message is stored as given; null is kept.
        /// </summary>
        public TraceEventArgs(string msg)
        {
            Message = msg;
        }

        public string Message
        {
            get
            {
                return this.mmessage;
            }

            set
            {
                this.mmessage = value;
            }
        }
    }

    /// <summary>
    /// Output args are used when we want to notify about plain text messages, for example as a response from a string IO operation in the PrintToWindow
    /// intrinsics funcitons (in the IDE this uses function checker implementation)
    /// </summary>
    public class OutputEventArgs : System.EventArgs
    {
        private string mmessage = default(string);

        /// <summary>
        /// Message is already formatted text, because PutOutput applies string.Format before
        /// constructing these args.
        /// </summary>
        public OutputEventArgs(string msg)
        {
            Message = msg;
        }

        public string Message
        {
            get
            {
                return this.mmessage;
            }

            set
            {
                this.mmessage = value;
            }
        }
    }

    /// <summary>
    /// Generic message event when compiling
    /// </summary>
    public class MessageEventArgs : System.EventArgs
    {
        private string msourcefile = default(string);
        private string mmessage = default(string);
        private int mline = default(int);

		/// <summary>
		/// Constructor
		/// </summary>
        public MessageEventArgs(string srcFile, string msg, int line)
        {
            // Values are stored unchecked. When raised through PutMessage or PutError, a null or
            // empty srcFile has already been replaced by SourceFileName, which can itself be null.
            SourceFile = srcFile;
            Message = msg;
            Line = line;
        }

        /// <summary>
        /// Path to CAPL program (source) that generated this message
        /// </summary>
        public string SourceFile
        {
            get
            {
                return this.msourcefile;
            }

            set
            {
                this.msourcefile = value;
            }
        }
        /// <summary>
        /// Message
        /// </summary>
        public string Message
        {
            get
            {
                return this.mmessage;
            }

            set
            {
                this.mmessage = value;
            }
        }
        /// <summary>
        /// Line number of program to which refers this message
        /// </summary>
        public int Line
        {
            get
            {
                return this.mline;
            }

            set
            {
                this.mline = value;
            }
        }
    }

    /// <summary>
    /// Compiler error description for compiling
    /// </summary>
    public class ErrorEventArgs : MessageEventArgs
    {
        private int mcolumn = default(int);
        /// <summary>
        /// OnlyWarning is an int passed through unchanged from the caller; no particular values are
        /// enforced here.
        /// </summary>
        private int monlywarning = default(int);
        private int merrornumber = default(int);
        private bool mlasterror = default(bool);

		/// <summary>
		/// Constructor 
		/// </summary>
        public ErrorEventArgs(string srcFile, string msg, int line, int col, int onlyWarning, int errorNumber, bool lastError) : base(srcFile, msg, line)
        {
            // Source file, message and line are already set by the base constructor when these
            // run.
            Column = col;
            OnlyWarning = onlyWarning;
            ErrorNumber = errorNumber;
            LastError = lastError;
        }

        /// <summary>
        /// Column where error occured
        /// </summary>
        public int Column
        {
            get
            {
                return this.mcolumn;
            }

            set
            {
                this.mcolumn = value;
            }
        }
        /// <summary>
        /// Inidicates whether this error is really a warning
        /// </summary>
        public int OnlyWarning
        {
            get
            {
                return this.monlywarning;
            }

            set
            {
                this.monlywarning = value;
            }
        }

        /// <summary>
        /// Error number of internal error code list
        /// </summary>
        public int ErrorNumber
        {
            get
            {
                return this.merrornumber;
            }

            set
            {
                this.merrornumber = value;
            }
        }
        /// <summary>
        /// Indicates that a fatal error occured and compiling process can not continue any longer 
        /// </summary>
        public bool LastError
        {
            get
            {
                return this.mlasterror;
            }

            set
            {
                this.mlasterror = value;
            }
        }
    }

    /// <summary>
    /// Compiler state change informations that report in fixed steps the current compiler state
    /// </summary>
    public class ProgressEventArgs : System.EventArgs
    {
        /// <summary>
        /// Compiler states as they are reported within this event in internal order.
        /// This order will be maintained for future compiler version.
        /// </summary>
        public static string[] CompilerStates = { "Undefined", "Parsing Includes", "Parsing Source", "Parsing Headers", "Semantic pass", "Function header pass", "Generating intermediate code", "Generating final code", "Writing Compiled file" };

        private int mtotalpercent = default(int);
        private string mcompilerstate = default(string);
        private int mpercent = default(int);

		/// <summary>
		/// Constructor
		/// </summary>
        public ProgressEventArgs(int totalPercent, string compilerState, int percent)
        {
            // Both percentages are stored without range checks, so values outside 0 to 100 pass
            // through. compilerState is a free string that nothing compares against
            // CompilerStates. For example, TotalPercent 60 with Percent 20 and state "Semantic
            // pass" reports 20 percent of that state within 60 percent overall.
            TotalPercent = totalPercent;
            CompilerState = compilerState;
            Percent = percent;
        }

        /// <summary>
        /// Total percent value that reports the progress within 100% (0 -100)
        /// </summary>
        public int TotalPercent
        {
            get
            {
                return this.mtotalpercent;
            }

            set
            {
                this.mtotalpercent = value;
            }
        }
        /// <summary>
        /// The current compiler state this event is associated
        /// </summary>
        public string CompilerState
        {
            get
            {
                return this.mcompilerstate;
            }

            set
            {
                this.mcompilerstate = value;
            }
        }
        /// <summary>
        /// Percent progress in the current compiler state
        /// </summary>
        public int Percent
        {
            get
            {
                return this.mpercent;
            }

            set
            {
                this.mpercent = value;
            }
        }
    }

    /// <summary>
    /// EventArgs of ProvideIncludeFile
    /// </summary>
    public class ProvideIncludeFileEventArgs : System.EventArgs
    {
        /// <summary>
        /// The stream is held as passed in, and this class never closes or disposes it.
        /// </summary>
        private System.IO.Stream mIncludeFleStream = default(System.IO.Stream);

        public ProvideIncludeFileEventArgs(System.IO.Stream includeFileStream)
        {
            mIncludeFleStream = includeFileStream;
        }

        /// <summary>
        /// The property is get-only, so handlers cannot swap the stream. Reading through it still
        /// moves the position of that same stream for everyone holding it.
        /// </summary>
        public System.IO.Stream IncludeFleStream
        {
            get
            {
                return this.mIncludeFleStream;
            }
        }
    }
}
