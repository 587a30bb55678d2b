using System;
using System.Collections.Generic;
using System.IO;

namespace Utils
{
    /// <summary>
    /// Lee y escribe archivos .ini ([seccion] y lineas llave=valor) en código administrado.
    /// </summary>
    public class IniFilesManager
    {
        private string path;

        public IniFilesManager(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Valor de la llave en la sección, o "" si no está.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            List<string> lines = ReadLines();
            int end;
            int index = Find(lines, Section, Key, out end);
            return index < 0 ? "" : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Escribe el valor de la llave; agrega la llave o la sección si faltan.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = ReadLines();
            int end;
            int index = Find(lines, Section, Key, out end);
            if (index >= 0)
            {
                lines[index] = Key + "=" + Value;
            }
            else if (end >= 0)
            {
                lines.Insert(end + 1, Key + "=" + Value);
            }
            else
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            File.WriteAllLines(path, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        /// <summary>
        /// Línea de la llave en la sección (-1 si no está); end es la última línea no vacía de la sección.
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int end)
        {
            bool inSection = false;
            end = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        end = i;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    end = i;
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
