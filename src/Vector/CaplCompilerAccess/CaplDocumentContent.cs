using System;
using System.Collections.Generic;

namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// Provides access to the content of a compiled CAPL document
    /// </summary>
    public partial class CaplDocumentContent : System.IDisposable
    {
        private unsafe DocumentContentAPI.IDocumentContent* mpDocumentContent;
        private GlobalVariableSection mGlobalVariableSection;
        private IncludeSection mIncludeSection;
        private List<CompileError> mCompileErrors;
        private List<Library> mLibraries;
        private List<Handler> mHandlers;
        private List<Function> mFunctions;
        private List<UserGroup> mUserGroups;
        private List<Statement> mDocumentStatements;
        private List<VariableReference> mVariableReferences;
        private Dictionary<IntPtr, UserGroup> mMapNativeUG2ManagedUG;

        internal unsafe CaplDocumentContent(DocumentContentAPI.IDocumentContent* pDocumentContent)
        {
            // The native pointer is stored as given, without a null check.
            mpDocumentContent = pDocumentContent;
            // The map is created before InitUserGroups runs, so it is non-null during that call.
            mMapNativeUG2ManagedUG = new Dictionary<IntPtr, UserGroup>();
            InitUserGroups();
        }

        /// <summary>
        /// Summary for inner method protected Dispose(bool)
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only one branch runs: true does the managed cleanup only, and false does the
            // unmanaged cleanup only.
            if (disposing)
            {
                DisposeManagedResources();
            }
            else
            {
                DisposeUnmanagedResources();
            }
        }

        /// <summary>
        /// Summary for inner method public Dispose()
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

    }

}
