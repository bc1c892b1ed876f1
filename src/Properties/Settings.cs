using System.Configuration;

namespace LannoVel.Properties
{
    /// <summary>The user's saved defaults for new labels and printing; Save() keeps them for the next start.</summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int printspeed
        {
            get { return (int)this["printspeed"]; }
            set { this["printspeed"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int printdarkness
        {
            get { return (int)this["printdarkness"]; }
            set { this["printdarkness"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int labelcolumnnum
        {
            get { return (int)this["labelcolumnnum"]; }
            set { this["labelcolumnnum"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int labelrownum
        {
            get { return (int)this["labelrownum"]; }
            set { this["labelrownum"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int pagestartlocation
        {
            get { return (int)this["pagestartlocation"]; }
            set { this["pagestartlocation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int pagelabelorder
        {
            get { return (int)this["pagelabelorder"]; }
            set { this["pagelabelorder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int printSleepSeconds
        {
            get { return (int)this["printSleepSeconds"]; }
            set { this["printSleepSeconds"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int printnum
        {
            get { return (int)this["printnum"]; }
            set { this["printnum"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int copynum
        {
            get { return (int)this["copynum"]; }
            set { this["copynum"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("60")]
        public float labelwidth
        {
            get { return (float)this["labelwidth"]; }
            set { this["labelwidth"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("40")]
        public float labelheight
        {
            get { return (float)this["labelheight"]; }
            set { this["labelheight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float labelcolumngap
        {
            get { return (float)this["labelcolumngap"]; }
            set { this["labelcolumngap"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public float labelrowgap
        {
            get { return (float)this["labelrowgap"]; }
            set { this["labelrowgap"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float leftoffset
        {
            get { return (float)this["leftoffset"]; }
            set { this["leftoffset"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float topoffset
        {
            get { return (float)this["topoffset"]; }
            set { this["topoffset"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float pageleftedges
        {
            get { return (float)this["pageleftedges"]; }
            set { this["pageleftedges"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float pagerightedges
        {
            get { return (float)this["pagerightedges"]; }
            set { this["pagerightedges"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool labelhavegap
        {
            get { return (bool)this["labelhavegap"]; }
            set { this["labelhavegap"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UsePrinterNoDriver
        {
            get { return (bool)this["UsePrinterNoDriver"]; }
            set { this["UsePrinterNoDriver"] = value; }
        }
    }
}
