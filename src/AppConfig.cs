/*
 * Reads and writes the ports of the cash detector and the card reader as appSettings entries. The
 * getters read the loaded configuration and give null when a key is absent. The setters go through
 * setValue, which writes the exe's config file and then reloads the section, so the next getter
 * sees the new value.
 */
using System.Configuration;

namespace BraneVia
{
    /// <summary>
    /// The device ports kept in the appSettings of App.config; the setters save the exe's config.
    /// </summary>
    public static class AppConfig
    {
        private const string KEY_PORT_OF_CASH_DETECTOR = "PORT_OF_CASH_DETECTOR";
        private const string KEY_PORT_OF_CARD_READER = "PORT_OF_CARD_READER";

        public static string getPortOfCashDetector()
        {
            return ConfigurationManager.AppSettings[KEY_PORT_OF_CASH_DETECTOR];
        }

        public static void setPortOfCashDetector(string port)
        {
            setValue(KEY_PORT_OF_CASH_DETECTOR, port);
        }

        public static string getPortOfCardReader()
        {
            return ConfigurationManager.AppSettings[KEY_PORT_OF_CARD_READER];
        }

        public static void setPortOfCardReader(string port)
        {
            setValue(KEY_PORT_OF_CARD_READER, port);
        }

        private static void setValue(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Removing first makes the new value replace the old one; Remove does nothing when the
            // key is absent.
            config.AppSettings.Settings.Remove(key);
            config.AppSettings.Settings.Add(key, value);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
