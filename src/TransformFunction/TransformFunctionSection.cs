/*
 * Buffers rows of a "Moves" table, one for each transform from a source data array to a target
 * data array, and writes them as CSV on Serialize.
 */
using FieldServerConfig;
using System.IO;

namespace TransformFunction
{
    public class TransformFunctionSection
    {
        private Table transformFunctionTable;
        public TransformFunctionSection(TextWriter ostream)
        {
            string[] transformFunctionSectionHeader = {
                                                          "Function", 
                                                          "Source_Data_Array",
                                                          "Source_Offset",
                                                          "Target_Data_Array",
                                                          "Target_Offset",
                                                          "Length"
                                                      };
            transformFunctionTable = new Table("Moves", transformFunctionSectionHeader, ostream);
        }
        /// <summary>
        /// Both offsets are fixed at 0 and size fills the Length column, so Add("Move_Only",
        /// "DA_A", "DA_B", 17) gives the row "Move_Only,DA_A,0,DA_B,0,17".
        /// </summary>
        public void Add(string functionName, string sourceDataArray, string targetDataArray, int size)
        {
            transformFunctionTable.Add(new string[] {
                                                        functionName,
                                                        sourceDataArray,
                                                        "0",
                                                        targetDataArray,
                                                        "0",
                                                        size.ToString()});
        }
        public void Serialize()
        {
            // Writes the title, the header and every row added so far. Rows stay buffered, so a
            // second call repeats them.
            transformFunctionTable.Serialize();
        }
    }
}
