// Stand-in for the protocol analyzer's CRC routine, which the decoder calls for the link CRCs;
// the analyzer itself can't be had here. It computes a real CRC: register seeded with all ones,
// each byte fed least significant bit first (the bus sends bit 0 first), the result reflected
// back and inverted, as in the common CRC-32 of zlib for width 32 and polynomial 0x04C11DB7.
using System;

namespace Agilent.BRARENIA.Serial_Protocol_Protocol_Classes
{
	public class CRC32
	{
		/// <summary>The CRC of the first byteCount bytes of data, width bits wide (up to 32), with the given polynomial.</summary>
		public static uint IGComputeCRC(int width, uint polynomial, uint byteCount, byte[] data)
		{
			uint top = 1u << (width - 1);
			uint all = top | (top - 1);
			uint crc = all;
			for (int i = 0; i < byteCount; i++)
				for (int bit = 0; bit < 8; bit++)
				{
					bool feedback = ((crc & top) != 0) ^ (((data[i] >> bit) & 1) != 0);
					crc = (crc << 1) & all;
					if (feedback)
						crc ^= polynomial & all;
				}
			uint reflected = 0;
			for (int bit = 0; bit < width; bit++)
				reflected |= ((crc >> bit) & 1) << (width - 1 - bit);
			return ~reflected & all;
		}
	}
}
