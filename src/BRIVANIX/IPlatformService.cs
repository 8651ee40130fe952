/*
 * Declares a timed wait on a boolean task, with error text and elapsed time returned as out
 * parameters.
 */
using System.Threading.Tasks;

namespace BRIVANIX
{
    public interface IPlatformService
    {
        bool WaitForTask(int timeoutSeconds, Task<bool> asyncTask, string taskName, out string error, out double elapsedTime);
    }
}
