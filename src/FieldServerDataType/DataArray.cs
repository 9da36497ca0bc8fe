/*
 * Pairs an element type with an element count; the copy constructor copies both and shares the
 * same DataType instance.
 */
using System;

namespace FieldServerDataType
{
    public class DataArray
    {
        readonly private DataType dataType;
        readonly private int dataSize;

        public DataArray(DataType dataType, int dataSize)
        {
            this.dataType = dataType;
            this.dataSize = dataSize;
        }
        public DataArray(DataArray dataArray) : this(dataArray.dataType, dataArray.dataSize){}
        public DataType Type() => dataType;
        /// <summary>
        /// This is a count of elements, not of bytes.
        /// </summary>
        public int Size() => dataSize;
    }
}
