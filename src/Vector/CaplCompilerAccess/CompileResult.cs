namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// Result of compiled document (see CaplCompilerAPI::Compile())
    /// </summary>
    public class CompileResult
    {
        private int mCompilerResultCode = default(int);							//result of compiler user group run (see possible values for returned int value in public functions of used user group).
        private CaplDocumentContent mCaplDocumentContent = default(CaplDocumentContent);							//Content of compiled CAPL document (see CaplDocumentContent)

        /// <summary>
        /// A null native pointer leaves DocumentContent null, so callers must check it before use.
        /// The pointer itself is handed on, so the wrapper refers to the same native object.
        /// </summary>
        internal unsafe CompileResult(int compilerResultCode, DocumentContentAPI.IDocumentContent* pDocumentContent)
        {
            mCaplDocumentContent = null;
            if (pDocumentContent != null)
            {
                mCaplDocumentContent = new CaplDocumentContent(pDocumentContent);
            }

            mCompilerResultCode = compilerResultCode;
        }

        /// <summary>
        /// Gets/Sets the compiler result code See ClientCompilerErrorRes at the end of the header for all valid results codes from client user groups and CptlCompilerErrorRes at the end of the header for valid server user group result codes
        /// </summary>
        public int CompilerResultCode
        {
            get
            {
                return this.mCompilerResultCode;
            }

            // The setter only replaces the stored code; DocumentContent is unaffected.
            set
            {
                this.mCompilerResultCode = value;
            }
        }

        /// <summary>
        /// Provides access to the document content of the compiled document.
        /// </summary>
        public CaplDocumentContent DocumentContent
        {
            get
            {
                return this.mCaplDocumentContent;
            }
        }
    }
}
