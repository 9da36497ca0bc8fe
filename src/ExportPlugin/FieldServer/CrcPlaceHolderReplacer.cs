/*
 * Substitutes a number, turned into text once at construction, for every occurrence of a fixed
 * placeholder token in a line.
 */
using System;

namespace ExportPlugin.FieldServer
{
    public class CrcPlaceHolderReplacer : IReplacer
    {
        private const string placeholder = "<CRC-APP>";
        readonly private string crc32;

        public CrcPlaceHolderReplacer(int crc32)
        {
            this.crc32 = crc32.ToString();
        }

        #region IReplacer Members
        public string Replace(string input)
        {
            // string.Replace swaps all occurrences: with crc32 = 123 the line "v=<CRC-APP>"
            // becomes "v=123", and a line without the token comes back unchanged.
            return (input.Replace(FieldServer.CrcPlaceHolderReplacer.PlaceHolder(), crc32));
        }

        #endregion
        public static string PlaceHolder()
        {
            return (placeholder);
        }
    }
}
