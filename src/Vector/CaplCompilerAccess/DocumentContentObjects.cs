/*
 * Managed wrappers over CAPL document content reached through DocumentContentAPI pointers. Each
 * wrapper keeps the raw pointer given to its internal constructor and passes the owning
 * CaplDocumentContent to its DocumentContentObject base. Names and text are copied out of native
 * memory on each request, while TypeDeclaration copies its two enum fields once at construction
 * and FunctionSignature builds its parameter list at once. A FunctionOrHandler creates its
 * FunctionSignature on first use of Signature, and Handler.GetSignature joins the name with that
 * signature's text or parameters into a display string. The native memory must outlive every
 * wrapper that reads through it.
 */
using System.Collections.Generic;
using System.Globalization;
using Vector.CaplIntrinsics.CommonAPI;

namespace Vector.CaplCompilerAccess
{
    public class TextRegion : DocumentContentObject
    {
        private unsafe DocumentContentAPI.ITextRegion* mpTextRegion;

        internal unsafe TextRegion(CaplDocumentContent dc, DocumentContentAPI.ITextRegion* pTextRegion)
            : base(dc)
        {
            mpTextRegion = pTextRegion;
        }
    }

    public class GlobalVariableSection : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IGlobalVariablesSection* mpGlobalVariableSection;
        private List<GlobalVariable> mGlobalVariables;
        private List<TypeDeclaration> mGlobalTypeDeclarations;
        private TextRegion mTextRegion;

        internal unsafe GlobalVariableSection(CaplDocumentContent dc, DocumentContentAPI.IGlobalVariablesSection* pGlobalVariableSection)
            : base(dc)
        {
            mpGlobalVariableSection = pGlobalVariableSection;
        }
    }

    public class IncludeFile : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IIncludeFile* mpIncludeFile;
        private TextRegion mTextRegion;

        internal unsafe IncludeFile(CaplDocumentContent dc, DocumentContentAPI.IIncludeFile* pIncludeFile)
            : base(dc)
        {
            mpIncludeFile = pIncludeFile;
        }
    }

    public class IncludeSection : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IIncludesSection* mpIncludeSection;
        private List<IncludeFile> mIncludeFiles;
        private TextRegion mTextRegion;

        internal unsafe IncludeSection(CaplDocumentContent dc, DocumentContentAPI.IIncludesSection* pIncludeSection)
            : base(dc)
        {
            mpIncludeSection = pIncludeSection;
        }
    }

    public class SubElement : DocumentContentObject
    {
        private unsafe DocumentContentAPI.ISubElement* mpSubElement;
        private TypeDeclaration mType;

        internal unsafe SubElement(CaplDocumentContent dc, DocumentContentAPI.ISubElement* pSubElement)
            : base(dc)
        {
            mpSubElement = pSubElement;
        }
    }

    public class EnumValue : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IEnumValue* mpEnumValue;

        internal unsafe EnumValue(CaplDocumentContent dc, DocumentContentAPI.IEnumValue* pEnumValue)
            : base(dc)
        {
            mpEnumValue = pEnumValue;
        }
    }

    public class TypeDeclaration : DocumentContentObject
    {
        private unsafe DocumentContentAPI.ITypeDeclaration* mpTypeDeclaration;
        private List<SubElement> mSubElements;
        private List<EnumValue> mEnumValues;
        private ECaplType mTypeKind;
        private TextRegion mValidityArea;
        private EEnumRawType mEnumRawType;

        /// <summary>
        /// Reads typeKind and enumRawType once and casts them to the managed enums, so TypeKind and
        /// EnumRawType report the native values as they were when this wrapper was made; the cast
        /// does not check that a value is a defined enum member.
        /// </summary>
        internal unsafe TypeDeclaration(CaplDocumentContent dc, DocumentContentAPI.ITypeDeclaration* pTypeDeclaration)
            : base(dc)
        {
            mpTypeDeclaration = pTypeDeclaration;
            mTypeKind = (ECaplType)pTypeDeclaration->typeKind;
            mEnumRawType = (EEnumRawType)pTypeDeclaration->enumRawType;
        }

        public ECaplType TypeKind
        {
            get { return mTypeKind; }
        }

        public EEnumRawType EnumRawType
        {
            get { return mEnumRawType; }
        }
    }

    public class UserGroup : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IUserGroup* mpUserGroup;
        private List<UserGroup> mChildGroups;
        private List<Function> mFunctions;
        private List<Handler> mHandlers;
        private UserGroup mParentGroup;

        /// <summary>
        /// The parent is whatever the caller passes and is not looked up through the native
        /// pointer; ParentGroup simply returns it.
        /// </summary>
        internal unsafe UserGroup(CaplDocumentContent dc, DocumentContentAPI.IUserGroup* pUserGroup, UserGroup parentGroup)
            : base(dc)
        {
            mpUserGroup = pUserGroup;
            mParentGroup = parentGroup;
        }

        public UserGroup ParentGroup
        {
            get { return mParentGroup; }
        }
    }

    /// <summary>
    /// Common part of functions and handlers; Handler hands in the address of the functionOrHandler
    /// member inside its own native struct, so both kinds read name and signature through the same
    /// IFunctionOrHandler layout.
    /// </summary>
    public class FunctionOrHandler : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IFunctionOrHandler* mpFunctionOrHandler;
        private TextRegion mTextRegion;
        private TextRegion mHeaderPosition;
        private TextRegion mBodyPosition;
        private FunctionSignature mSignature;
        private List<LocalVariable> mLocalVariables;
        private List<TypeDeclaration> mLocalTypeDeclarations;
        private UserGroup mUserGroup;

        internal unsafe FunctionOrHandler(CaplDocumentContent dc, DocumentContentAPI.IFunctionOrHandler* pFunctionOrHandler, UserGroup userGroup)
            : base(dc)
        {
            mpFunctionOrHandler = pFunctionOrHandler;
            mUserGroup = userGroup;
        }

        public UserGroup UserGroup
        {
            get { return mUserGroup; }
        }

        /// <summary>
        /// Copies the null-terminated native name into a new managed string on every call, so
        /// GetSignature makes several copies while testing prefixes.
        /// </summary>
        public unsafe string Name
        {
            get { return new string(mpFunctionOrHandler->name); }
        }

        public unsafe FunctionSignature Signature
        {
            get
            {
                // Built on first access and cached, so later calls return the same
                // FunctionSignature, whose parameter list was fixed when it was built.
                if (mSignature == null)
                {
                    mSignature = new FunctionSignature(mCaplDocumentContent, mpFunctionOrHandler->signature);
                }

                return mSignature;
            }
        }
    }

    public class Function : FunctionOrHandler
    {
        internal unsafe Function(CaplDocumentContent dc, DocumentContentAPI.IFunctionOrHandler* pFunction, UserGroup userGroup)
            : base(dc, pFunction, userGroup)
        {
        }
    }

    public class FunctionSignature : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IFunctionSignature* mpFunctionSignature;
        private List<FunctionParameter> mParameters;

        internal unsafe FunctionSignature(CaplDocumentContent dc, DocumentContentAPI.IFunctionSignature* pFunctionSignature)
            : base(dc)
        {
            mpFunctionSignature = pFunctionSignature;
            mParameters = new List<FunctionParameter>();
            // Wraps each of the parameterCount entries in order, treating parameters as an array
            // of IFunctionParameter pointers; a count of zero or less leaves the list empty.
            for (int i = 0; i < pFunctionSignature->parameterCount; i++)
            {
                mParameters.Add(new FunctionParameter(dc, pFunctionSignature->parameters[i]));
            }
        }

        /// <summary>
        /// Read from native memory on each call; GetSignature treats an empty result as having no
        /// signature text.
        /// </summary>
        public unsafe string SignatureTxt
        {
            get { return new string(mpFunctionSignature->signatureText); }
        }

        /// <summary>
        /// Returns the internal list itself, so a caller that adds or removes items changes what
        /// GetSignature joins.
        /// </summary>
        public List<FunctionParameter> Parameters
        {
            get { return mParameters; }
        }
    }

    public class FunctionParameter : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IFunctionParameter* mpFunctionParameter;

        internal unsafe FunctionParameter(CaplDocumentContent dc, DocumentContentAPI.IFunctionParameter* pFunctionParameter)
            : base(dc)
        {
            mpFunctionParameter = pFunctionParameter;
        }

        /// <summary>
        /// Gives the parameter as written in the source.
        /// </summary>
        public override unsafe string ToString()
        {
            // Reads up to the first null character of the native text; string.Join in
            // Handler.GetSignature relies on this override to render each parameter.
            return new string(mpFunctionParameter->text);
        }
    }

    public class Handler : FunctionOrHandler
    {
        private unsafe DocumentContentAPI.IHandler* mpHandler;
        private Category mCategory;

        internal unsafe Handler(CaplDocumentContent dc, DocumentContentAPI.IHandler* pHandler, UserGroup userGroup)
            : base(dc, &pHandler->functionOrHandler, userGroup)
        {
            // mpHandler keeps the whole handler struct, while the base only sees the embedded
            // functionOrHandler part.
            mpHandler = pHandler;
        }

        /// <summary>
        /// Builds a display string in one of three forms, tried in this order: call syntax for the
        /// listed name prefixes, then "on" with the native signature text, then "on" with the
        /// joined parameters.
        /// </summary>
        public string GetSignature()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The prefix test ignores case under the current culture, so a name starting with
            // onudp also takes the call-syntax path.
            bool usesCallSyntax =
                Name.StartsWith("OnMost", true, culture) ||
                Name.StartsWith("OnIp", true, culture) ||
                Name.StartsWith("OnUdp", true, culture) ||
                Name.StartsWith("OnTcp", true, culture) ||
                Name.StartsWith("OnXcp", true, culture) ||
                Name.StartsWith("OnCANopen", true, culture);

            if (usesCallSyntax)
            {
                // Example: name OnMostMsg with parameters rendered as a and b gives OnMostMsg(a,
                // b); with no parameters it gives OnMostMsg().
                return Name + "(" + string.Join<FunctionParameter>(", ", Signature.Parameters) + ")";
            }

            if (Signature.SignatureTxt.Length > 0)
            {
                // Example: name key with signature text 'x' gives on key 'x'; the parameters are
                // not used on this path.
                return "on " + Name + " " + Signature.SignatureTxt;
            }

            // With no signature text the parameters follow the name after a single space, with no
            // brackets; with zero parameters this is just "on " and the name.
            return "on " + Name + (Signature.Parameters.Count > 0 ? " " : "") + string.Join<FunctionParameter>(", ", Signature.Parameters);
        }
    }

    public class Category : DocumentContentObject
    {
        private unsafe DocumentContentAPI.ICategory* mpCategory;

        internal unsafe Category(CaplDocumentContent dc, DocumentContentAPI.ICategory* pCategory)
            : base(dc)
        {
            mpCategory = pCategory;
        }
    }

    public class CompileError : DocumentContentObject
    {
        private unsafe DocumentContentAPI.ICompileError* mpCompileError;

        internal unsafe CompileError(CaplDocumentContent dc, DocumentContentAPI.ICompileError* pCompileError)
            : base(dc)
        {
            mpCompileError = pCompileError;
        }
    }

    public class Statement : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IStatement* mpStatement;
        private TextRegion mPosition;

        internal unsafe Statement(CaplDocumentContent dc, DocumentContentAPI.IStatement* pStatement)
            : base(dc)
        {
            mpStatement = pStatement;
        }
    }

    public class VariableReference : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IVariableReference* mpVariableReference;
        private TextRegion mTextRegion;
        private Variable mVariable;

        /// <summary>
        /// The Variable comes from the caller rather than from the native reference, so
        /// ReferencedVariable returns exactly the object passed in.
        /// </summary>
        internal unsafe VariableReference(CaplDocumentContent dc, Variable variable, DocumentContentAPI.IVariableReference* pVariableReference)
            : base(dc)
        {
            mpVariableReference = pVariableReference;
            mVariable = variable;
        }

        public Variable ReferencedVariable
        {
            get { return mVariable; }
        }
    }

    public class Variable : DocumentContentObject
    {
        private unsafe DocumentContentAPI.IVariable* mpVariable;

        internal unsafe Variable(CaplDocumentContent dc, DocumentContentAPI.IVariable* pVariable)
            : base(dc)
        {
            mpVariable = pVariable;
        }
    }

    /// <summary>
    /// GlobalVariable and LocalVariable add no members to Variable and only pass the pointer
    /// through.
    /// </summary>
    public class GlobalVariable : Variable
    {
        internal unsafe GlobalVariable(CaplDocumentContent dc, DocumentContentAPI.IVariable* pVariable)
            : base(dc, pVariable)
        {
        }
    }

    public class LocalVariable : Variable
    {
        internal unsafe LocalVariable(CaplDocumentContent dc, DocumentContentAPI.IVariable* pVariable)
            : base(dc, pVariable)
        {
        }
    }
}
