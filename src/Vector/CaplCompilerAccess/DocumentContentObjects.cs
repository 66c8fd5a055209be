using System.Collections.Generic;
using System.Globalization;
using Vector.CaplIntrinsics.CommonAPI;

namespace Vector.CaplCompilerAccess
{
    /// <summary>
    /// Each wrapper keeps the native pointer it was built from and does not own or free it.
    /// </summary>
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

    /// <summary>
    /// TypeKind and EnumRawType return stored fields and do no native call when read.
    /// </summary>
    public class TypeDeclaration : DocumentContentObject
    {
        private unsafe DocumentContentAPI.ITypeDeclaration* mpTypeDeclaration;
        private List<SubElement> mSubElements;
        private List<EnumValue> mEnumValues;
        private ECaplType mTypeKind;
        private TextRegion mValidityArea;
        private EEnumRawType mEnumRawType;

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
        /// A null parentGroup marks a top-level group; ParentGroup returns it unchanged.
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

        public UserGroup UserGroup
        {
            get { return mUserGroup; }
        }
    }

    public class Handler : FunctionOrHandler
    {
        private unsafe DocumentContentAPI.IHandler* mpHandler;
        private Category mCategory;

        /// <summary>
        /// Builds the header line shown for a handler, in one of three forms chosen by name and
        /// signature text.
        /// </summary>
        public string GetSignature()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Prefix matching ignores case under the current culture, so "onmost..." also takes
            // the call form.
            bool usesCallSyntax =
                Name.StartsWith("OnMost", true, culture) ||
                Name.StartsWith("OnIp", true, culture) ||
                Name.StartsWith("OnUdp", true, culture) ||
                Name.StartsWith("OnTcp", true, culture) ||
                Name.StartsWith("OnXcp", true, culture) ||
                Name.StartsWith("OnCANopen", true, culture);

            // These handlers are shown like a call, e.g. name "OnIpX" with parameters a and b
            // gives "OnIpX(a, b)".
            if (usesCallSyntax)
            {
                return Name + "(" + string.Join<FunctionParameter>(", ", Signature.Parameters) + ")";
            }

            // Non-empty signature text is shown after the name with a single space between them.
            if (Signature.SignatureTxt.Length > 0)
            {
                return "on " + Name + " " + Signature.SignatureTxt;
            }

            // With no signature text the parameters follow the name with no space or brackets;
            // with zero parameters this is just "on " and the name.
            return "on " + Name + string.Join<FunctionParameter>(", ", Signature.Parameters);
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
        /// Keeps the given Variable as it is; ReferencedVariable returns that same object.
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
}
