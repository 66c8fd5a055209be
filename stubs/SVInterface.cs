// Stand-in for the native compiler's system-variable interface (SVInterface), which is outside
// code and not available here. The library only keeps pointers to it.
namespace SVInterface
{
    internal struct ISVNamespace
    {
    }
}
