// Stand-in for the maker's shared library Sellerix.Common.
namespace Sellerix.Common;

public static class CustomDate
{
    public static DateTime DateTimeFromSeconds(long seconds) => DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
}
