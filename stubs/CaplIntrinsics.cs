// Stand-in for the types of the intrinsics assembly (Vector.CaplIntrinsics) that ships beside the
// compiler and is not available here. The library uses only the type names, so none has members.
namespace Vector.CaplIntrinsics.Env
{
    public class SystemEnvironment
    {
    }
}

namespace Vector.CaplIntrinsics.CommonAPI
{
    public enum ECaplType
    {
    }

    public enum EEnumRawType
    {
    }
}
