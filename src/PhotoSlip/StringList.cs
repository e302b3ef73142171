/*
 * Parses a text file of name=value lines into two parallel lists and looks values up by exact
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PhotoSlip
{
    /// <summary>
    /// A list of "name=value" lines, as the language (.lan) and skin files hold them.
    /// </summary>
    public class StringList : IDisposable
    {
        List<string> names = new List<string>();
        List<string> values = new List<string>();

        public void LoadFromFile(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName))
            {
                int pos = line.IndexOf('=');
                // pos > 0 skips lines with no '=' and lines that start with it, which would have
                // an empty name.
                if (pos > 0)
                {
                    names.Add(line.Substring(0, pos).Trim());
                    // Only the name is trimmed. " Title = Hello=1" gives the name "Title" and the
                    // value " Hello=1".
                    values.Add(line.Substring(pos + 1));
                }
            }
        }

        public int IndexOf(string name)
        {
            return names.IndexOf(name);
        }

        public string GetValue(string name)
        {
            int index = IndexOf(name);
            // With duplicate names the first one wins. A missing name gives an empty string.
            // Loading a second file appends to the lists.
            return index >= 0 ? values[index] : string.Empty;
        }

        public void Dispose()
        {
            names.Clear();
            values.Clear();
        }
    }
}
