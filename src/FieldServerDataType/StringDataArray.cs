/*
 * Binds a name and string content to a Byte data array that is sized to hold the content plus one
 * extra element.
 */
using System;

namespace FieldServerDataType
{
    public class StringDataArray
    {
        readonly private DataArray dataArray;
        readonly private string name;
        readonly private string content;

        public StringDataArray(string name, string content)
        {
            this.name = name;
            this.content = content;
            // The content "abc" gives a Byte array of 4 elements. Length counts UTF-16 characters,
            // and null content throws here.
            this.dataArray = new FieldServerDataType.DataArray(new DataType(DataType.Types.Byte), content.Length+1);
        }
        public DataArray DataArray()
        {
            return dataArray;
        }
        public string Name()
        {
            return name;
        }
        public string Content()
        {
            return content;
        }
    }
}
