using System.Collections.Generic;

namespace Vector.CaplCompilerAccess
{
    public partial class CaplCompilerIntrinsics
    {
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
