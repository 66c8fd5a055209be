namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// Base class of all objects that belong to a compiled CAPL document
    /// </summary>
    public abstract class DocumentContentObject
    {
        protected CaplDocumentContent mCaplDocumentContent;

        protected DocumentContentObject(CaplDocumentContent caplDocumentContent)
        {
            // Every document object keeps a back reference to its owning CaplDocumentContent; null
            // is not rejected.
            mCaplDocumentContent = caplDocumentContent;
        }
    }
}
