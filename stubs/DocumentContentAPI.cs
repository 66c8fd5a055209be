// Stand-in for the native compiler's document-content interface (DocumentContentAPI), which is
// outside code and not available here. Plain unmanaged structs: each holds only the fields that
// the wrappers read, and strings are native UTF-16 pointers.
namespace DocumentContentAPI
{
    internal unsafe struct IDocumentContent
    {
        public IUserGroup** userGroups;
        public int userGroupCount;
    }

    internal unsafe struct IUserGroup
    {
        public IUserGroup* parent;
    }

    internal unsafe struct IFunctionOrHandler
    {
        public char* name;
        public IFunctionSignature* signature;
    }

    internal struct IHandler
    {
        public IFunctionOrHandler functionOrHandler;
    }

    internal unsafe struct IFunctionSignature
    {
        public char* signatureText;
        public IFunctionParameter** parameters;
        public int parameterCount;
    }

    internal unsafe struct IFunctionParameter
    {
        public char* text;
    }

    internal struct ITypeDeclaration
    {
        public int typeKind;
        public int enumRawType;
    }

    internal struct ILibrary
    {
    }

    internal struct ITextRegion
    {
    }

    internal struct IGlobalVariablesSection
    {
    }

    internal struct IIncludeFile
    {
    }

    internal struct IIncludesSection
    {
    }

    internal struct ISubElement
    {
    }

    internal struct IEnumValue
    {
    }

    internal struct IStatement
    {
    }

    internal struct IVariableReference
    {
    }

    internal struct ICompileError
    {
    }

    internal struct ICategory
    {
    }

    internal struct IVariable
    {
    }
}
