/*
 * Wraps a field data type and maps it to its size in bytes and in bits, using a table indexed by
 * the enum value.
 */
using System;

namespace FieldServerDataType
{
    public class DataType
    {
        private DataType.Types type;
        /// <summary>
        /// Byte sizes are listed in enum order, and the enum values 0..6 index this array, so the
        /// two must stay aligned.
        /// </summary>
        private int[] typeSize = {4,1,2,2,4,4,1};

        public enum Types
        {
            Float = 0x0,
            Bit = 0x1,
            Uint16 = 0x2,
            Sint16 = 0x3,
            Uint32 = 0x4, 
            Sint32 = 0x5, 
            Byte = 0x6
        };

        public DataType(DataType.Types type)
        {
            this.type = type;
        }
        public override string ToString()
        {
            return (type.ToString());
        }
        public int Size()
        {
            return typeSize[(int)type];
        }
        public int Bits()
        {
            // Bit counts as one bit even though its table size is one byte. Every other type gives
            // bytes times eight, so Sint16 gives 16.
            if (type == Types.Bit)
            {
              return (1);
            }
            else
            return typeSize[(int)type] * 8;
        }
    }
}
