using System;
using System.Windows.Forms;
using System.Security.Principal;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using BrineMex;
using BRIVANIX;
using System.Runtime.InteropServices;

namespace TestAuthentication3
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    static class Program
    {
        // P/Invoke declaration
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // To customize application configuration such as set high DPI settings,
            // or default font, see https://aka.ms/applicationconfiguration.
            doOnStart();
        }

        public static string DpiVal = "";

        static void doOnStart()
        {
            // This runs before doFormsRendering, and both must come before the first window is
            // created, which happens in Application.Run.
            ApplicationConfiguration.Initialize();

            doFormsRendering();

            // Wir bauen einen generischen Host nur für die Dependency Injection auf
            var builder = Host.CreateDefaultBuilder();
            builder.ConfigureServices((context, services) =>
            {
                // Registrierung Ihrer konkreten Klasse WinFormsPlatformService als IPlatformService Instanz
                services.AddSingleton<IPlatformService, WinFormsPlatformService>();
                services.AddSingleton<AppLandscape>();

                services.AddTransient<Form1>();
            });

            var host = builder.Build();
            // The host is never started; only its container is used. Run blocks until the form
            // closes.
            Application.Run(host.Services.GetRequiredService<Form1>());
        }

        static void doFormsRendering()
        {
            // The setting holds a HighDpiMode value as an integer.
            HighDpiMode dpiMode = (HighDpiMode)TestAuthentication3.Properties.Settings.Default.DpiMode;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The requested mode may not take effect, so both the result and the mode actually in
            // force are kept.
            bool result = Application.SetHighDpiMode(dpiMode);

            DpiVal = string.Format("SetHighDpiMode({0}) returned {1}. Current HighDpiMode: {2}.",
            dpiMode, result, Application.HighDpiMode.ToString());
        }
    }

    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The configured mode, since the process's DPI awareness can be set only once.
            Application.SetHighDpiMode((HighDpiMode)TestAuthentication3.Properties.Settings.Default.DpiMode);
        }
    }
}
