// Compatibility file: .NET Framework's Windows Forms has no HighDpiMode, Application.SetHighDpiMode
// or Application.HighDpiMode. Nothing is set here, so SetHighDpiMode returns false and the mode
// in force is reported as DpiUnaware.
namespace System.Windows.Forms;

public enum HighDpiMode
{
    DpiUnaware,
    SystemAware,
    PerMonitor,
    PerMonitorV2,
    DpiUnawareGdiScaled
}

public static class HighDpiApplication
{
    extension(Application)
    {
        public static bool SetHighDpiMode(HighDpiMode highDpiMode) => false;

        public static HighDpiMode HighDpiMode => System.Windows.Forms.HighDpiMode.DpiUnaware;
    }
}
