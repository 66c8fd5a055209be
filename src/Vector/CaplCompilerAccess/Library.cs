/*
 * Wraps one native library entry of a compiled CAPL document, holding its native pointer alongside
 * the owning document content.
 */
namespace Vector.CaplCompilerAccess
{
    public class Library: DocumentContentObject
	{
        private unsafe DocumentContentAPI.ILibrary* m_pLibrary = default(DocumentContentAPI.ILibrary*);

        internal unsafe Library(CaplDocumentContent dc, DocumentContentAPI.ILibrary* pLibrary) : base(dc)
		{
			m_pLibrary = pLibrary;
		}
	}
}
