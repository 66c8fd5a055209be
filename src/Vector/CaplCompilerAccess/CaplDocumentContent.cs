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
            // true does the managed cleanup as well; the unmanaged cleanup runs on both paths.
            if (disposing)
            {
                DisposeManagedResources();
            }
            DisposeUnmanagedResources();
        }

        /// <summary>
        /// Summary for inner method public Dispose()
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Wraps each native user group of the document once, with the UserGroup of its native
        /// parent group as parent (null at top level).
        /// </summary>
        private unsafe void InitUserGroups()
        {
            mUserGroups = new List<UserGroup>();
            for (int i = 0; i < mpDocumentContent->userGroupCount; i++)
            {
                GetUserGroup(mpDocumentContent->userGroups[i]);
            }
        }

        /// <summary>
        /// Returns the UserGroup of a native user group, creating it and its parents on first use.
        /// </summary>
        private unsafe UserGroup GetUserGroup(DocumentContentAPI.IUserGroup* pUserGroup)
        {
            if (pUserGroup == null)
            {
                return null;
            }

            UserGroup userGroup;
            if (!mMapNativeUG2ManagedUG.TryGetValue((IntPtr)pUserGroup, out userGroup))
            {
                userGroup = new UserGroup(this, pUserGroup, GetUserGroup(pUserGroup->parent));
                mMapNativeUG2ManagedUG.Add((IntPtr)pUserGroup, userGroup);
                mUserGroups.Add(userGroup);
            }

            return userGroup;
        }

        /// <summary>
        /// Drops the managed wrappers of the document content.
        /// </summary>
        private void DisposeManagedResources()
        {
            mGlobalVariableSection = null;
            mIncludeSection = null;
            mCompileErrors = null;
            mLibraries = null;
            mHandlers = null;
            mFunctions = null;
            mUserGroups = null;
            mDocumentStatements = null;
            mVariableReferences = null;
            mMapNativeUG2ManagedUG = null;
        }

        /// <summary>
        /// Forgets the native document content, which this object does not own.
        /// </summary>
        private unsafe void DisposeUnmanagedResources()
        {
            mpDocumentContent = null;
        }

    }

}
