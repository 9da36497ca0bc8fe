/*
 * Three transforms each derive a target data array's type and element count from a source array,
 * and each reports a fixed function name string.
 */
using System;
using FieldServerDataType;

namespace TransformFunction
{
    public class Move : ITransformFunction
    {
        public Move()
        {
        }
        public string Name()
        {
            return "Move_Only";
        }
        public DataArray Apply(DataArray source)
        {
            // The result keeps the source's type and element count, so 17 Sint16 elements stay 17
            // Sint16 elements.
            DataArray move = new DataArray(source);
            return move;
        }
    }
    public class BitExtract : ITransformFunction
    {
        public BitExtract()
        {}
        public string Name()
        {
            return "Bit_Extract";
        }
        public DataArray Apply(DataArray source)
        {
           
            // One Bit element is made per source bit, so 17 Sint16 elements give 17*16 = 272. A
            // Bit source keeps its count, because Bits() is 1 for Bit.
            DataArray move = new DataArray(
                                                new DataType(DataType.Types.Bit),
                                                source.Size()*source.Type().Bits()
                                           );
            return move;
        }

    }

    public class JoinInt32 : ITransformFunction
    {
        public JoinInt32()
        { }
        public string Name()
        {
            return "2.i16-1.i32-sw";
        }
        /// <summary>
        /// Integer division drops an odd leftover element, so a source of 17 gives 8 Sint32
        /// elements; the source's element type is not checked.
        /// </summary>
        public DataArray Apply(DataArray source)
        {

            // Target size is half the source element count: two 16-bit elements per 32-bit element.
            DataArray move = new DataArray(
                                                new DataType(DataType.Types.Sint32),
                                                source.Size()/2
                                           );
            return move;
        }

    }
}
