/*
 * Reads and rewrites a sectioned key=value text file. Each call loads every line from disk, keeps
 * track of the most recent section header while scanning, and matches keys through KeyOf and
 * SameName. Reads return the first match. Writes either replace one line or insert one line, then
 * write the whole file back.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SELDALIX
{
    public class Ini
    {
        /// <summary>
        /// Plain "[section]" / "key=value" settings file. Section and key names compare without
        /// case, as the Windows profile functions do.
        /// </summary>
        public class IniFile
        {
            public string path;

            public IniFile(string INIPath)
            {
                path = INIPath;
            }

            /// <summary>
            /// Returns "" when the file, the section or the key is missing.
            /// </summary>
            public string IniReadValue(string Section, string Key)
            {
                if (!File.Exists(path))
                    return "";
                // Starts as null, so lines above the first header never match, because SameName
                // rejects a null section.
                string section = null;
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                        section = line.Substring(1, line.Length - 2).Trim();
                    else if (SameName(section, Section) && SameName(KeyOf(line), Key))
                        return line.Substring(line.IndexOf('=') + 1).Trim();
                }
                return "";
            }

            /// <summary>
            /// Replaces the key's value, or adds the key (and its section) when it is missing.
            /// </summary>
            public void IniWriteValue(string Section, string Key, string Value)
            {
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
                string entry = Key + "=" + Value;
                string section = null;
                // Marks where a new key goes: first the matching header's index, then the last
                // non-blank line seen under that section name.
                int sectionEnd = -1;
                for (int i = 0; i < lines.Count; i++)
                {
                    string line = lines[i].Trim();
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = line.Substring(1, line.Length - 2).Trim();
                    }
                    else if (SameName(section, Section))
                    {
                        if (SameName(KeyOf(line), Key))
                        {
                            // Replaces the whole original line, so any indentation or spacing
                            // around "=" is dropped.
                            lines[i] = entry;
                            File.WriteAllLines(path, lines);
                            return;
                        }
                        if (line != "")
                            sectionEnd = i;
                    }
                    // Only a matching header line gets here with sectionEnd unset, so an empty
                    // section still receives the key right below its header.
                    if (sectionEnd < 0 && SameName(section, Section))
                        sectionEnd = i;
                }
                if (sectionEnd < 0)
                {
                    lines.Add("[" + Section + "]");
                    lines.Add(entry);
                }
                else
                {
                    // For "[a]", "x=1", "", "[b]" and key y, sectionEnd ends at 1, so y goes to
                    // index 2, ahead of the blank line.
                    lines.Insert(sectionEnd + 1, entry);
                }
                File.WriteAllLines(path, lines);
            }

            static string KeyOf(string line)
            {
                int eq = line.IndexOf('=');
                // A line starting with "=" has no key (eq is 0), and lines starting with ";" count
                // as comments.
                return (eq > 0 && !line.StartsWith(";")) ? line.Substring(0, eq).Trim() : null;
            }

            static bool SameName(string a, string b)
            {
                // A null first argument never matches, even when the second one is null.
                return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
