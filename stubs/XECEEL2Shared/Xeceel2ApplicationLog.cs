/*
 * Stand-in for the application log of the shared library XECEEL2Shared, which the program this
 * library belongs to provides: writes each entry as one line to standard error.
 */
namespace XECEEL2Shared.Support.Log;

public class Xeceel2ApplicationLog
{
    public enum SEVERITY
    {
        ERROR,
    }

    public void Log(string message, SEVERITY severity, Exception exception)
    {
        Console.Error.WriteLine($"{severity}: {message}{(exception is null ? string.Empty : $": {exception.Message}")}");
    }
}
