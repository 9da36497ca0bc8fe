/*
 * Gathers one row per data array, holding its name, element type and element count, into a
 * "Data_Arrays" table, and writes that table as CSV when serialized.
 */
using System;
using Providers;
using System.IO;
using FieldServerDataType;

namespace FieldServerConfig
{
    public class DataArraySection 
    {
        private readonly Table dataArrayTable;

        public DataArraySection(TextWriter ostream)
        {
            string[] dataArraySectionHeader = {
                                               "Data_Array_Name", 
                                               "Data_Format", 
                                               "Data_Array_Length"};
            dataArrayTable = new Table("Data_Arrays", dataArraySectionHeader, ostream);
        }
        /// <summary>
        /// A Sint16 array of 17 elements added as "DA_1" becomes the row "DA_1,Sint16,17". The type
        /// column is the enum member name, and the length is an element count, not bytes.
        /// </summary>
        public void Add(string name, DataArray dataArray)
        {
            string[] dataArrayRow = { 
                                      name, 
                                      dataArray.Type().ToString(),
                                      dataArray.Size().ToString() 
                                    };
            dataArrayTable.Add(dataArrayRow);
        }
        /// <summary>
        /// Builds the same row as the named overload, but the name column is whatever
        /// dataArray.ToString() returns.
        /// </summary>
        public void Add(DataArray dataArray)
        {
            string[] dataArrayRow = { 
                                      dataArray.ToString(), 
                                      dataArray.Type().ToString(),
                                      dataArray.Size().ToString() 
                                    };
            dataArrayTable.Add(dataArrayRow);
        }
        /// <summary>
        /// Rows reach the writer only here, so rows added after a call need another Serialize,
        /// which repeats the title and header.
        /// </summary>
        public void Serialize()
        {
            dataArrayTable.Serialize();
        }
    }
}
