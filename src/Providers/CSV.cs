/*
 * Joins fields with a chosen separator into a line written to a text writer. Separately, it splits
 * a line on a separator into trimmed fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Providers
{
    class SplitLine
    {
        private char _splitCharacter;
        public SplitLine(char splitCharacter)
        {
            _splitCharacter = splitCharacter;
        }
        public string[] Get(string line)
        {
            // Splitting " a , b " on ',' gives "a" and "b", and empty fields stay as empty
            // strings.
            string[] resultArray = line.Split(_splitCharacter);
            for (int i = 0; i < resultArray.Length; i++)
            {
                resultArray[i] = resultArray[i].Trim();
            }
            return (resultArray);
        }
    }
    public class CSV
    {
        readonly private TextWriter ostreamer;
        readonly private char fieldSeparator;
        
        public CSV(TextWriter ostreamer, char fieldSeparator)
        {
            this.ostreamer = ostreamer;
            this.fieldSeparator = fieldSeparator;
            
        }
        public void Insert(string [] items)
        {
            Insert(new List<string>(items));
        }
        /// <summary>
        /// A new Row is built on each call, and WriteLine adds the newline, so each Insert writes
        /// exactly one line.
        /// </summary>
        public void Insert(List<string> items)
        {
            Row csvRow = new Row(fieldSeparator);
            ostreamer.WriteLine(csvRow.Get(items));
        }

        public class Row
        {
            readonly private char fieldSeparator;
            public Row(char fieldSeparator)
            {
                this.fieldSeparator = fieldSeparator;
            }
            public string Get(string[] items)
            {
                return Get(new List<string>(items));
            }
            /// <summary>
            /// Fields are concatenated with no quoting or escaping. An empty list gives "", and a
            /// null item adds nothing between its separators.
            /// </summary>
            public string Get(List<string> items)
            {
                
                string content = "";
                bool firstIteration = true;
                foreach (string item in items)
                {
                    // The separator goes before every item except the first, so {"name","sarge"}
                    // with ';' gives "name;sarge".
                    if (!firstIteration)
                        content += fieldSeparator.ToString();
                    content += item;
                    firstIteration = false;
                }
                return content;
            }
        }
       
    }
}
