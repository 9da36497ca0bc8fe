/*
 * Holds a titled table with a fixed column count, buffering rows until Serialize writes the title,
 * header and rows as comma-separated lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Providers;

namespace FieldServerConfig
{
    public class Table
    {
        readonly string title;
        readonly string[] header;
        readonly System.IO.TextWriter ostreamer;
        readonly int columns;
        private List<string[]> table = new List<string[]>();

        public Table(string title, string[] header, TextWriter ostreamer)
        {
            this.title = title;
            this.header = header;
            this.ostreamer = ostreamer;
            // The header fixes the width, and every later row must match it.
            this.columns = header.Length;
        }

        public void Add(string[] items)
        {
            // A row with a different field count is rejected with ArgumentOutOfRangeException and
            // is not stored.
            if (items.Length == columns)
                table.Add(items);
            else
                throw new System.ArgumentOutOfRangeException("Items count doesn't match table size");
        }

        public void Serialize()
        {
            // Rows are never cleared, so each call rewrites the title, the header and all rows
            // added so far.
            CSV csv = new CSV(ostreamer, ',');
            csv.Insert(new string[] { title });
            csv.Insert(header);
            foreach(string[] row in table)
                csv.Insert(row);
        }
    }
}
