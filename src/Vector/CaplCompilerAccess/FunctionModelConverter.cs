/*
 * Declares a converter class whose only member is a parameterless constructor.
 */
namespace Vector.CaplCompilerAccess
{
    public class FunctionModelConverter
    {
        public FunctionModelConverter()
        {
        }
    }
}
