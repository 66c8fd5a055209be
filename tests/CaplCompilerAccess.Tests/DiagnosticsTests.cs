/*
 * Checks four things: diagnostics reach their event subscribers with their arguments intact, an
 * empty or null source file is replaced by the API's source file name, a removed handler stops
 * receiving errors, and holding a compiler lock shows in the static locked check. Because that
 * check reads shared state, the assembly runs its tests one at a time.
 */
using Vector.CaplCompilerAccess;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaplCompilerAccess.Tests
{
    public class DiagnosticsTests
    {
        [Fact]
        public void DiagnosticsReachTheirSubscribersWithTheirValues()
        {
            using (CaplCompilerAPI api = new CaplCompilerAPI())
            {
                ErrorEventArgs error = null;
                MessageEventArgs message = null;
                TraceEventArgs trace = null;
                ProgressEventArgs progress = null;
                api.OnCompilerError += (sender, e) => error = e;
                api.OnCompilerMessage += (sender, e) => message = e;
                api.OnCompilerTrace += (sender, e) => trace = e;
                api.OnCompilerProgress += (sender, e) => progress = e;

                api.PutError("a.can", "unknown symbol", 3, 7, 1, 1300, true);
                api.PutMessage("b.can", "unused variable", 5);
                api.Trace("parsed");
                api.ReportCompileState(60, "Semantic pass", 20);

                Assert.Equal(("a.can", "unknown symbol", 3, 7, 1, 1300, true),
                    (error.SourceFile, error.Message, error.Line, error.Column, error.OnlyWarning, error.ErrorNumber, error.LastError));
                Assert.Equal(("b.can", "unused variable", 5), (message.SourceFile, message.Message, message.Line));
                Assert.Equal("parsed", trace.Message);
                Assert.Equal((60, "Semantic pass", 20), (progress.TotalPercent, progress.CompilerState, progress.Percent));
            }
        }

        [Fact]
        public void AnEmptyOrNullSourceFileFallsBackToSourceFileName()
        {
            using (CaplCompilerAPI api = new CaplCompilerAPI())
            {
                api.SourceFileName = "node.can";
                ErrorEventArgs error = null;
                MessageEventArgs message = null;
                api.OnCompilerError += (sender, e) => error = e;
                api.OnCompilerMessage += (sender, e) => message = e;

                // Both the empty string here and the null below must fall back to node.can.
                api.PutError("", "unknown symbol", 3, 7, 0, 1300, false);
                api.PutMessage(null, "unused variable", 5);

                Assert.Equal("node.can", error.SourceFile);
                Assert.Equal("node.can", message.SourceFile);
            }
        }

        [Fact]
        public void ARemovedHandlerGetsNothingMore()
        {
            using (CaplCompilerAPI api = new CaplCompilerAPI())
            {
                int removedCalls = 0;
                int keptCalls = 0;
                // The delegate is kept in a variable so that this very instance can be removed; a
                // new lambda with the same code would not match. Trace: after the first error both
                // counters are 1; after the removal the second error gives removed 1 and kept 2.
                CompilerError removed = (sender, e) => removedCalls++;
                api.OnCompilerError += removed;
                api.OnCompilerError += (sender, e) => keptCalls++;

                api.PutError("a.can", "first", 1, 1, 0, 1, false);
                api.OnCompilerError -= removed;
                api.PutError("a.can", "second", 2, 1, 0, 1, false);

                Assert.Equal(1, removedCalls);
                Assert.Equal(2, keptCalls);
            }
        }

        [Fact]
        public void TheCompilerIsLockedWhileACompilerLockIsHeld()
        {
            // Any object can serve as the lock's argument, because the state checked is static and
            // not tied to that object.
            CaplCompilerLock compilerLock = new CaplCompilerLock(new object());
            Assert.True(CaplCompilerAPI.IsCompilerRunningAndLocked());

            compilerLock.Dispose();

            Assert.False(CaplCompilerAPI.IsCompilerRunningAndLocked());
        }
    }
}
