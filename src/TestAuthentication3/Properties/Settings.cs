using System.Configuration;

namespace TestAuthentication3.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// A HighDpiMode value as an integer; 1 is SystemAware.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int DpiMode
        {
            get => (int)this[nameof(DpiMode)];
            set => this[nameof(DpiMode)] = value;
        }
    }
}
