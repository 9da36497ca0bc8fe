/*
 * Reads, sets and clears single bits in a 32-bit pin mask, where pin numbers 1 to 32 map to bit
 * positions with the byte order reversed. getNormalBitValue instead reads a plain bit position.
 */
using System;

namespace MCXShape.OEMTool.Utilities
{
    class UtilityBit
    {
        /// <summary>
        /// XOR with 24 swaps the byte index but keeps the bit within its byte: pin 1 maps to bit
        /// 24, pin 9 to bit 16 and pin 25 to bit 0. Pins outside 1 to 32 give position 0, the same
        /// bit as pin 25.
        /// </summary>
        private static int findBitPosition(int iPinNo)
        {
            Int32 iRetVal = 0;
            if (iPinNo <= 32 && iPinNo > 0)
            {
                iRetVal = (iPinNo-1) ^ 24;
            }
            return iRetVal;
        }
        public static byte getBitValue(Int64 value, int iPinNo)
        {
            Int32 iTempValue = 1 << findBitPosition(iPinNo);
            Int64 uiBitValue = value & (UInt32)iTempValue;
            if (uiBitValue > 0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        public static void setBitValue(ref Int32 value, int iPinNo)
        {
            Int32 iTempValue = 1 << findBitPosition(iPinNo);
            value = value | iTempValue;
        }
        public static void clearBitValue(ref Int32 value, int iPinNo)
        {
            Int32 iTempValue = 1 << findBitPosition(iPinNo);
            value = value & ~iTempValue;
        }

        public static void setBitValue(ref Int32 value, int iPinNo, byte bitValue)
        {
            // Any nonzero bitValue sets the bit; only 0 clears it.
            if (bitValue > 0)
            {
                setBitValue(ref value, iPinNo);
            }
            else
            {
                clearBitValue(ref value, iPinNo);
            }
        }
        /// <summary>
        /// get normal bit value
        /// used in DI/DO cyclic module
        /// </summary>
        /// <param name="bitPos"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Int32 getNormalBitValue(int bitPos, Int32 value)
        {
            // No byte reordering here. Example: bitPos 3 with value 8 gives 1.
            value = (Int32)((value >> bitPos) & 0x1);
            return value;
        }
    }
}
