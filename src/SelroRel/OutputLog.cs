/*
 * Holds logging helpers that write only to the console. Each exception helper prints the context
 * and the exception message, then returns the message for callers to reuse as error text.
 */
namespace SelroRel;

public static class OutputLog
{
    /// <summary>
    /// The values are not sequential. LOG prints the member name, not the number, so LOG("x")
    /// writes "[INFO] x".
    /// </summary>
    public enum LOG_TYPE : int 
    {
        DEBUG = 10,
        TEST = 0,
        FATAL_ERROR = 7,
        CRITICAL = 6,
        LOG = 1,
        ERROR = 5,
        INFO = 3,    	// Default
        WARNING = 4,
    }

    public static string PROCESS_EXCEPTION(string context, Exception ex)
    {
        Console.WriteLine($"Exception in {context}: {ex.Message}");
        return ex.Message;
    }

    public static string PROCESS_EXCEPTION_NOTIFY(string context, Exception ex)
    {
        Console.WriteLine($"Exception in {context}: {ex.Message}");
        return ex.Message;
    }

    public static string LOG_NET_STATUS(string message, AsyncResponse statusCode)
    {
        // Prints the response's StatusCode and returns the message unchanged.
        Console.WriteLine($" {message} (Status Code: {statusCode.StatusCode})");
        return message;
    }

    public static string ASYNC_EXCEPTION_VERBOSE(string context, Exception ex)
    {
        Console.WriteLine($"Exception in {context}: {ex.Message}");
        return ex.Message;
    }

    public static void LOG(string message, LOG_TYPE type = LOG_TYPE.INFO)
    {
        Console.WriteLine($"[{type}] {message}");
    }
}    
