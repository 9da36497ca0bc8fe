/*
 * Collects preload rows that give string-valued data arrays their initial content, and writes them
 * as a "Preloads" CSV table on serialization.
 */
using Providers;
using System.IO;
using FieldServerDataType;

namespace FieldServerConfig
{
    public class PrelodSection 
    {
        private readonly Table prelodTable;

        public PrelodSection(TextWriter ostream)
        {
            string[] prelodSectionHeader = {
                                               "Data_Array_Name", 
                                               "Preload_Data_Value", 
                                               "Preload_Data_Format",
                                               "Preload_Data_Index",
                                               "length"};
            prelodTable = new Table("Preloads", prelodSectionHeader, ostream);
        }
        public void Add(StringDataArray stringDataArray)
        {
            DataArray dataArray = stringDataArray.DataArray();
            
            // Each row preloads the whole string as one string-format value at index 0 with length
            // 1. The CSV writer puts the content out as it is, with no quoting.
            string[] dataArrayRow = {
                                        stringDataArray.Name(),
                                        stringDataArray.Content(),
                                        "string",
                                        "0",
                                        "1"
                                    };
            prelodTable.Add(dataArrayRow);
        }
        public void Serialize()
        {
            // Nothing is written until this call, because Add only buffers the row.
            prelodTable.Serialize();
        }
    }
}
