// Stand-in for the Xft effects library: the scripts name its namespace and call nothing in it, so
// it holds only a marker that makes the namespace exist.
namespace Xft
{
    sealed class XftNamespace
    {
    }
}
