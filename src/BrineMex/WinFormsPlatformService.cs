/*
 * Provides Windows Forms versions of platform calls: a message box, a per-user data path, and two
 * ways to wait for a Task<bool> while the UI keeps processing messages. WaitForTask awaits the
 * task inside a hidden modal form. WaitForTaskUnsafe polls the task with Application.DoEvents.
 * Both allow 30 seconds on top of the requested timeout.
 */
using BRIVANIX;

namespace BrineMex;

public class WinFormsPlatformService : IPlatformService
{
    public void ShowMessage(string message)
    {
        MessageBox.Show(message, "Desktop Notification");
    }

    public string GetAppDataPath()
    {
        // Joins the roaming ApplicationData folder with a fixed relative subpath. The folder is
        // not created here.
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MyCompany/App");
    }

    public bool WaitForTask(int timeoutSeconds, Task<bool> asyncTask, string taskName, out string error, out double elapsedTime)
    {
        string internalError = string.Empty;
        elapsedTime = 0;
        DateTime startTime = DateTime.Now;
        bool taskSuccessResult = false;

        // A task that has already finished skips the form. GetResult rethrows the task's
        // exception, which becomes the error text.
        if (asyncTask.IsCompleted)
        {
            try
            {
                error = string.Empty;
                return asyncTask.GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                error = $"{taskName} error: {ex.Message}";
                return false;
            }
        }

        using Form pumpForm = new()
        {
            Width = 0,
            Height = 0,
            FormBorderStyle = FormBorderStyle.None,
            ShowInTaskbar = false,
            WindowState = FormWindowState.Minimized,
            StartPosition = FormStartPosition.Manual,
            Cursor = Cursors.WaitCursor,
            Location = new Point(-2000, -2000) 
        };

        using var timeoutTimer = new System.Windows.Forms.Timer();
        // The interval is in milliseconds and adds 30 seconds of grace. For example, a
        // timeoutSeconds of 10 gives 40,000 ms.
        timeoutTimer.Interval = (timeoutSeconds + 30) * 1000;
        timeoutTimer.Tick += (s, e) =>
        {
            // Closing the form ends ShowDialog. The task keeps running, but the error text makes
            // the method return false.
            internalError = $"Timeout waiting for {taskName}!";
            timeoutTimer.Stop();
            pumpForm.Close();
        };

        pumpForm.Load += async (s, e) =>
        {
            timeoutTimer.Start();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The await resumes inside the form's modal message loop, so the finally block
                // runs on the UI thread before ShowDialog returns.
                taskSuccessResult = await asyncTask;
            }
            catch (Exception ex)
            {
                internalError = $"{taskName} error: {ex.Message}";
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                timeoutTimer.Stop();
                pumpForm.Close();
            }
        };

        pumpForm.ShowDialog();
        // The elapsed time is in milliseconds, counted from the start of the call.
        elapsedTime = DateTime.Now.Subtract(startTime).TotalMilliseconds;
        if (!string.IsNullOrEmpty(internalError))
        {
            error = internalError;
            return false;
        }

        error = string.Empty;
        return taskSuccessResult;
    }

    /// <summary>
    /// Returns true whenever the task ends without an exception, whatever bool the task produced. A
    /// canceled task throws from GetResult and is handled by the general catch.
    /// </summary>
    public bool WaitForTaskUnsafe(int timeoutSeconds, Task<bool> tokenTask, string taskName, out string error)
    {
        try
        {
            DateTime timeLimit = DateTime.Now.AddSeconds(timeoutSeconds + 30);

            while (!tokenTask.IsCompleted && !tokenTask.IsCanceled && !tokenTask.IsFaulted)
            {
                Application.DoEvents();

                // The timeout message names the deadline, not the task.
                if (DateTime.Now > timeLimit)
                    throw new TimeoutException("Timeout " + timeLimit.ToString());

                Thread.Sleep(20);
            }

            tokenTask.GetAwaiter().GetResult();

            error = string.Empty;
            return true;
        }
        catch (TimeoutException ex)
        {
            error = ex.Message;
            return false;
        }
        catch (Exception ex)
        {
            error = $"{taskName} error: {ex.Message}";
            return false;
        }
    }
}
