using System;
using System.Globalization;
using System.IO;

namespace InstantKeyLibrary
{
    /// <summary>
    /// Reads an INI file in managed code, as the Windows profile functions do: the file is read
    /// again on every call, sections and keys match whatever their case, and whatever is missing
    /// gives the caller's default.
    /// </summary>
    public class IniFile
    {
        /// <summary>
        /// Path of the file that is read.
        /// </summary>
        private readonly string m_path;

        public IniFile(string path)
        {
            m_path = path;
        }

        /// <summary>
        /// The value of key in section, or defaultValue where the file, the section or the key
        /// is missing.
        /// </summary>
        public string GetString(string section, string key, string defaultValue)
        {
            if (!File.Exists(m_path))
            {
                return defaultValue;
            }

            bool bInSection = false;
            foreach (string rawLine in File.ReadAllLines(m_path))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    bInSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    continue;
                }

                int equals = line.IndexOf('=');
                if (bInSection && equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// The value of key in section as a number, or defaultValue where it is missing. A value
        /// that is there but is not a number throws a <see cref="FormatException"/>.
        /// </summary>
        public int GetInt32(string section, string key, int defaultValue)
        {
            string value = GetString(section, key, null);
            if (value == null)
            {
                return defaultValue;
            }

            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
