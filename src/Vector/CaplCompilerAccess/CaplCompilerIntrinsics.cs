using System.Collections.Generic;

namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// Class that contains class to access compiler intrinsic functions.
    /// </summary>
    public class CaplCompilerIntrinsics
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

        /// <summary>
        /// Gets the intrinsic functions of the compiler. They are asked from the compiler on the
        /// first read, under the compiler lock, and later reads return the same list.
        /// </summary>
        public virtual List<CaplCompilerIntrinsics.Function> Functions
        {
            get
            {
                CaplCompilerLock compilerLock = new CaplCompilerLock(this);
                try
                {
                    if (this.mFunctions == null)
                    {
                        LoadFunctions();
                    }

                    return this.mFunctions;
                }
                finally
                {
                    compilerLock.Dispose();
                }
            }
        }

        /// <summary>
        /// Wraps the compiler's intrinsic functions into mFunctions and its categories into
        /// mCategories.
        /// </summary>
        private void LoadFunctions()
        {
            Dictionary<int, string> categories = new Dictionary<int, string>();
            foreach (var category in Module1.GetIntrinsicCategories())
            {
                categories.Add(category.Id, category.Name);
            }

            List<CaplCompilerIntrinsics.Function> functions = new List<CaplCompilerIntrinsics.Function>();
            foreach (var intrinsic in Module1.GetIntrinsicFunctions())
            {
                CaplCompilerIntrinsics.Function function = new CaplCompilerIntrinsics.Function(intrinsic.Name + "(" + intrinsic.Arguments + ")");
                function.Descr = intrinsic.Descr;
                function.Insert = intrinsic.Insert;
                function.Hint = intrinsic.Hint;
                function.Category = intrinsic.Category;
                functions.Add(function);
            }

            this.mCategories = categories;
            this.mFunctions = functions;
        }
    }
}
