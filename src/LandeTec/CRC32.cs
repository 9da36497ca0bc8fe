/*
 * Standard CRC-32 (reflected polynomial 0xEDB88320, initial value and final XOR 0xFFFFFFFF), the
 * one used by zip and Ethernet: the bytes of "123456789" give 0xCBF43926.
 */
using System;

namespace LandeTec
{
	public class CRC32 {
		static readonly UInt32[] m_Table = CreateTable();

		static UInt32[] CreateTable() {
			UInt32[] table = new UInt32[256];
			for( UInt32 i = 0; i < 256; i++ ) {
				UInt32 c = i;
				for( int k = 0; k < 8; k++ ) {
					c = ( c & 1 ) != 0 ? 0xEDB88320 ^ ( c >> 1 ) : c >> 1;
				}
				table[i] = c;
			}
			return table;
		}

		public UInt32 CalcCRC32( byte[] data ) {
			UInt32 crc = 0xFFFFFFFF;
			foreach( byte b in data ) {
				crc = m_Table[( crc ^ b ) & 0xFF] ^ ( crc >> 8 );
			}
			return crc ^ 0xFFFFFFFF;
		}
	}
}
