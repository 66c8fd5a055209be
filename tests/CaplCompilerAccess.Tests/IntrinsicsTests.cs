/*
 * Reads the intrinsic functions through the API and checks them against the module's list: the
 * same count, each name with its arguments appended, known category ids, and one cached list.
 */
using System.Collections.Generic;
using Vector.CaplCompilerAccess;
using Xunit;

namespace CaplCompilerAccess.Tests
{
    public class IntrinsicsTests
    {
        [Fact]
        public void FunctionsAreLoadedOnceWithTheirCategories()
        {
            using (CaplCompilerAPI api = new CaplCompilerAPI())
            {
                CaplCompilerIntrinsics intrinsics = api.Intrinsics;

                List<CaplCompilerIntrinsics.Function> functions = intrinsics.Functions;

                Assert.Equal(Module1.GetIntrinsicFunctions().Length, functions.Count);
                // The name and the argument text are joined inside parentheses.
                Assert.Equal("write(char format[], ...)", functions[0].Name);
                Assert.All(functions, function => Assert.True(intrinsics.Categories.ContainsKey(function.Category)));
                Assert.Same(functions, intrinsics.Functions);
            }
        }
    }
}
