/*
 * Holds one per-user setting, MainFormLocation, which defaults to "0, 0". It is reached through a
 * single synchronized shared instance; callers change it and then call Save.
 */
using System.Configuration;

namespace List_of_Stuff.My
{
    internal sealed class MySettings : ApplicationSettingsBase
    {
        public static MySettings Default { get; } = (MySettings)Synchronized(new MySettings());

        [UserScopedSetting()]
        [DefaultSettingValue("0, 0")]
        public System.Drawing.Point MainFormLocation
        {
            get { return (System.Drawing.Point)this["MainFormLocation"]; }
            set { this["MainFormLocation"] = value; }
        }
    }
}
