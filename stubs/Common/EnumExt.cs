// Stand-in for the maker's shared library Sellerix.Extensions.
namespace Sellerix.Extensions;

public static class EnumExt
{
    public static IEnumerable<T> Elements<T>() where T : struct, Enum => Enum.GetValues<T>();
}
