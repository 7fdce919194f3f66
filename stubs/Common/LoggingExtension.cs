// Stand-in for the maker's shared library Sellerix.LoggingExtension: a client's log is plain UTF-8 text.
using System.Text;

namespace Sellerix.LoggingExtension;

public static class LogExtensions
{
    public static string ReadLog(this byte[] logBytes) => Encoding.UTF8.GetString(logBytes);
}
