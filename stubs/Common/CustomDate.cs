// Stand-in for the maker's shared library Sellerix.Common.
namespace Sellerix.Common;

public static class CustomDate
{
    /// <summary>The UTC time of a Unix time in seconds.</summary>
    public static DateTime DateTimeFromSeconds(long seconds) => DateTimeOffset.FromUnixTimeSeconds(seconds).UtcDateTime;
}
