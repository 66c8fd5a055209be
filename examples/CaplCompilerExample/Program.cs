/*
 * Hooks a console printer to each diagnostic event of the compiler API and raises one progress
 * report, one error and one message by hand so each printer runs. It then prints the intrinsic
 * function names grouped under their category names.
 */
using System;
using System.Collections.Generic;
using Vector.CaplCompilerAccess;

namespace CaplCompilerExample
{
    /// <summary>
    /// Reports diagnostics for the CAPL source file named by the argument and lists the compiler's
    /// intrinsic functions by category.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (CaplCompilerAPI api = new CaplCompilerAPI())
            {
                // The first command-line argument must be given, or indexing args throws. It is
                // also the file name printed for diagnostics raised with an empty source file.
                api.SourceFileName = args[0];
                api.OnCompilerError += (sender, e) => Console.WriteLine("error {0} in {1}({2},{3}): {4}", e.ErrorNumber, e.SourceFile, e.Line, e.Column, e.Message);
                api.OnCompilerMessage += (sender, e) => Console.WriteLine("message in {0}({1}): {2}", e.SourceFile, e.Line, e.Message);
                api.OnCompilerTrace += (sender, e) => Console.WriteLine("trace: {0}", e.Message);
                api.OnCompilerOutput += (sender, e) => Console.WriteLine("output: {0}", e.Message);
                api.OnCompilerProgress += (sender, e) => Console.WriteLine("progress {0}%: {1} {2}%", e.TotalPercent, e.CompilerState, e.Percent);

                // The arguments are total 10, a state name from the table, and 50, so the line
                // printed reads progress 10%, then the state, then 50%.
                api.ReportCompileState(10, ProgressEventArgs.CompilerStates[2], 50);
                api.PutError("", "unknown symbol 'x'", 12, 5, 0, 1001, false);
                api.PutMessage("", "variable 'y' is never used", 20);

                // For each category, the whole function list is scanned and only functions with
                // that id are printed. With the module's data, Output lists write and output, and
                // Timer lists setTimer and cancelTimer, each name with its argument list.
                foreach (KeyValuePair<int, string> category in api.Intrinsics.Categories)
                {
                    Console.WriteLine(category.Value + ":");
                    foreach (CaplCompilerIntrinsics.Function function in api.Intrinsics.Functions)
                    {
                        if (function.Category == category.Key)
                        {
                            Console.WriteLine("    " + function.Name);
                        }
                    }
                }
            }
        }
    }
}
