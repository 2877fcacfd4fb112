using CZStudio.CommonLibrary.GeneralLibrary.Text;
using CyreTro;

namespace FSCADUtilities.Config
{
    /// <summary>
    /// Represents a configuration file handler that reads and writes INI formatted configuration files.
    /// </summary>
    public class IniHandler
    {
        /// <summary>
        /// Reads a configuration value from the config.ini file located in the same directory as the executing assembly.
        /// </summary>
        /// <param name="sectionName">The name of the section containing the desired key.</param>
        /// <param name="key">The name of the key for which to retrieve the value.</param>
        /// <returns>The value associated with the specified key in the specified section, or an empty string if the key does not exist.</returns>
        public static string ReadConfig(string sectionName, string key)
        {
            // Read the configuration value from the ini file
            var iniFile = new INIFile(Utilities.GetDllPath() + Constant.con_inifileName);
            // The empty default means a missing key and a key stored with an empty value look the
            // same to callers; test for empty text rather than null.
            return iniFile.ReadString(sectionName, key, string.Empty);
        }

        /// <summary>
        /// Writes a configuration value to an INI file.
        /// </summary>
        /// <param name="sectionName">The name of the section to write to.</param>
        /// <param name="key">The name of the key to write.</param>
        /// <param name="value">The value to write.</param>
        public static void WriteConfig(string sectionName, string key, string value)
        {
            // The path is joined with no separator, so it only resolves when GetDllPath returns a
            // folder ending in a separator. Each call opens the file afresh, so a write is seen by
            // the next read.
            var iniFile = new INIFile(Utilities.GetDllPath() + Constant.con_inifileName);
            iniFile.WriteString(sectionName, key, value);
        }
    }
}
