/*
 * Builds native document-content structures in stack and unmanaged memory, passes their pointers
 * to the managed wrappers, and checks what the wrappers make of them. It covers a handler's
 * signature text and a compile result's user-group tree and pointer release. Private fields are
 * read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using DocumentContentAPI;
using Vector.CaplCompilerAccess;
using Xunit;

namespace CaplCompilerAccess.Tests
{
    public class DocumentContentTests
    {
        /// <summary>
        /// In these cases, parameters give the call form with the names joined by a comma and a
        /// space. Without parameters the text is on, then the name, then the signature text after a
        /// space when it is not empty.
        /// </summary>
        [Theory]
        [InlineData("OnIpX(a, b)", "OnIpX", "", "a", "b")]
        [InlineData("on message CAN1.*", "message", "CAN1.*")]
        [InlineData("on start", "start", "")]
        public void GetSignatureTakesTheFormOfTheHandler(string expected, string name, string signatureText, params string[] parameters)
        {
            Assert.Equal(expected, GetSignature(name, signatureText, parameters));
        }

        [Fact]
        public unsafe void CompileResultWrapsTheNativeDocumentWithItsUserGroups()
        {
            Assert.Null(new CompileResult(0, null).DocumentContent);

            IUserGroup parent = new IUserGroup();
            // The child points at the parent's stack address, so the wrappers must rebuild that
            // link: exactly one group has no parent, and the other group's parent is that
            // top-level wrapper.
            IUserGroup child = new IUserGroup { parent = &parent };
            IUserGroup** userGroups = stackalloc IUserGroup*[] { &child, &parent };
            IDocumentContent document = new IDocumentContent { userGroups = userGroups, userGroupCount = 2 };

            CompileResult result = new CompileResult(0, &document);

            List<UserGroup> groups = (List<UserGroup>)typeof(CaplDocumentContent)
                .GetField("mUserGroups", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(result.DocumentContent);
            Assert.Equal(2, groups.Count);
            UserGroup topLevel = Assert.Single(groups, group => group.ParentGroup == null);
            Assert.Single(groups, group => group.ParentGroup == topLevel);

            // After Dispose, the wrapper's native pointer field must be null. The boxed pointer
            // returned by reflection is unboxed for the comparison.
            result.DocumentContent.Dispose();
            object nativeDocument = typeof(CaplDocumentContent)
                .GetField("mpDocumentContent", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(result.DocumentContent);
            Assert.True(Pointer.Unbox(nativeDocument) == null);
        }

        private static unsafe string GetSignature(string name, string signatureText, string[] parameters)
        {
            List<IntPtr> strings = new List<IntPtr>();
            // Each native UTF-16 copy is recorded so that all of them can be freed, but only after
            // the signature has been read.
            char* Native(string text)
            {
                strings.Add(Marshal.StringToHGlobalUni(text));
                return (char*)strings[strings.Count - 1];
            }

            IFunctionParameter* nativeParameters = stackalloc IFunctionParameter[parameters.Length];
            // The signature holds an array of parameter pointers, so each pointer aims at its
            // struct in the first array.
            IFunctionParameter** parameterPointers = stackalloc IFunctionParameter*[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                nativeParameters[i].text = Native(parameters[i]);
                parameterPointers[i] = &nativeParameters[i];
            }

            IFunctionSignature signature = new IFunctionSignature { signatureText = Native(signatureText), parameters = parameterPointers, parameterCount = parameters.Length };
            IHandler handler = new IHandler();
            handler.functionOrHandler.name = Native(name);
            handler.functionOrHandler.signature = &signature;

            string result = new Handler(null, &handler, null).GetSignature();
            strings.ForEach(Marshal.FreeHGlobal);
            return result;
        }
    }
}
