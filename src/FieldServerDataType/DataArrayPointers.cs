/*
 * Provides two offset sequences: one counts up from zero, and the other visits each block of
 * sixteen with its upper eight offsets before its lower eight.
 */
namespace FieldServerDataType
{
    public class LinearDataArrayPointer : IDataArrayPointer 
    {
        /// <summary>
        /// This field is public and mutable, so callers can set the starting offset directly.
        /// </summary>
        public int pointer = 0;

        #region IDataArrayPointer Members

        public void Increment()
        {
            pointer++;
           
        }

        public int Offset() => pointer;

        #endregion
    }
    public class SwappedDataArrayPointer : IDataArrayPointer
    {
        private int pointer = 8;

        #region IDataArrayPointer Members

        public void Increment()
        {
            pointer++;
            // Starting at 8 the offsets run 8..15, then 16 wraps to 0 and runs 0..7, then 8 jumps
            // to 24 and runs 24..31, then 32 wraps to 16 and runs 16..23, and then 24 jumps to 40.
            if ((pointer % 16) == 0)
            { 
                pointer -= 16;
            }
            else
            {
                if ((pointer % 8) == 0)
                {
                    pointer += 16;
                }
            }
               
        }

        public int Offset() => pointer;

        #endregion
    }
}
