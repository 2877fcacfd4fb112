// Stand-in for the maker's common library: INI file reader and writer in managed code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CZStudio.CommonLibrary.GeneralLibrary.Text
{
    public class INIFile
    {
        private readonly string path;

        public INIFile(string path)
        {
            this.path = path;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            if (!File.Exists(path)) return defaultValue;
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                if (IsSection(line))
                {
                    inSection = IsSection(line, section);
                    continue;
                }
                if (inSection && IsKey(line, key))
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return defaultValue;
        }

        public bool ReadBool(string section, string key, bool defaultValue)
        {
            string value = ReadString(section, key, null);
            if (value == null) return defaultValue;
            bool result;
            if (bool.TryParse(value, out result)) return result;
            if (value == "1") return true;
            if (value == "0") return false;
            return defaultValue;
        }

        public void WriteString(string section, string key, string value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
            int sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (IsSection(line))
                {
                    if (inSection) break;
                    inSection = IsSection(line, section);
                    if (inSection) sectionEnd = i + 1;
                    continue;
                }
                if (inSection && IsKey(line, key))
                {
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
                    return;
                }
                if (inSection && line.Length > 0) sectionEnd = i + 1;
            }
            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(path, lines.ToArray(), Encoding.UTF8);
        }

        /// <summary>A trimmed line "[name]", of any section or, given one, of that section.</summary>
        private static bool IsSection(string line, string section = null)
        {
            return line.StartsWith("[") && line.EndsWith("]")
                && (section == null || string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A trimmed line "key=value" of that key.</summary>
        private static bool IsKey(string line, string key)
        {
            int eq = line.IndexOf('=');
            return eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase);
        }
    }
}
