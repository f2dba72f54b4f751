/*
 * Turns a field's raw bits into display text for the tree view and packet list. Each
 * StringFromField overload first unpacks its value into one bit per byte, most significant first.
 * Format then renders those bits as binary, decimal, printable characters or hex, and shows each
 * masked bit as X.
 */
using System;
using System.Numerics;
using System.Text;
using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA
{
	/// <summary>Formatting shared by the elements of every layer.</summary>
	public static class GlobalFunctions
	{
		/// <summary>
		/// The lowest length bits of value in the given format. A masked bit shows as X; hex
		/// starts with 0x.
		/// </summary>
		public static string StringFromField(long value, int length, byte[] Mask, ProtocolInterface.DisplayTypes format)
		{
			if (format == ProtocolInterface.DisplayTypes.SignedDecimal && !IsMasked(Mask, length))
				return value.ToString();
			// Any other case goes through the unsigned path, so a negative value shows its low
			// length bits in two's complement: -1 with length 4 in hex gives 0xF.
			return StringFromField(unchecked((ulong)value), length, Mask, format);
		}

		public static string StringFromField(ulong value, int length, byte[] Mask, ProtocolInterface.DisplayTypes format)
		{
			byte[] bits = new byte[Math.Max(length, 0)];
			for (int i = 0; i < bits.Length; i++)
				if (bits.Length - 1 - i < 64)
					bits[i] = (byte)((value >> (bits.Length - 1 - i)) & 1);
			return Format(bits, Mask, format);
		}

		/// <summary>The array holds the length%8 leading bits right-aligned in its first byte, then whole bytes.</summary>
		public static string StringFromField(byte[] value, int length, byte[] Mask, ProtocolInterface.DisplayTypes format)
		{
			if (value == null)
				return "";
			byte[] bits = new byte[Math.Max(Math.Min(length, value.Length * 8), 0)];
			// Drops the unused high bits of the first byte: { 0x03, 0xFF } with length 10 skips 6
			// bits and keeps 11 then 11111111.
			int skip = value.Length * 8 - bits.Length;
			for (int i = 0; i < bits.Length; i++)
				bits[i] = (byte)((value[(skip + i) / 8] >> (7 - (skip + i) % 8)) & 1);
			return Format(bits, Mask, format);
		}

		/// <summary>The bytes of a byte-array known value as hex digits without 0x, as a search value.</summary>
		public static string KnownValueToHexString(ProtocolInterface.FieldInformation.KnownValueType kv)
		{
			if (kv.Number is byte[])
				return BitConverter.ToString((byte[])kv.Number).Replace("-", "");
			return string.Format("{0:X}", kv.Number);
		}

		private static bool IsMasked(byte[] Mask, int bit)
		{
			return Mask != null && bit < Mask.Length && Mask[bit] != 0;
		}

		private static string Format(byte[] bits, byte[] Mask, ProtocolInterface.DisplayTypes format)
		{
			if (bits.Length == 0)
				return "";
			bool masked = false;
			for (int i = 0; i < bits.Length; i++)
				masked |= IsMasked(Mask, i);
			StringBuilder text = new StringBuilder();
			switch (format)
			{
				case ProtocolInterface.DisplayTypes.Binary:
				// Any masked bit forces a binary string, since a decimal number cannot show an
				// unknown bit.
				case ProtocolInterface.DisplayTypes.Decimal when masked:
				case ProtocolInterface.DisplayTypes.SignedDecimal when masked:
					for (int i = 0; i < bits.Length; i++)
						text.Append(IsMasked(Mask, i) ? 'X' : (char)('0' + bits[i]));
					return text.ToString();
				case ProtocolInterface.DisplayTypes.Decimal:
				case ProtocolInterface.DisplayTypes.SignedDecimal:
					// BigInteger keeps byte-array fields wider than 64 bits exact.
					BigInteger number = 0;
					foreach (byte bit in bits)
						number = number * 2 + bit;
					return number.ToString();
				case ProtocolInterface.DisplayTypes.String:
					for (int i = 0, first = (bits.Length - 1) % 8 + 1; i < bits.Length; i += (i == 0 ? first : 8))
					{
						int c = 0;
						for (int j = i; j < i + (i == 0 ? first : 8); j++)
							c = c * 2 + bits[j];
						text.Append(c >= 32 && c < 127 ? (char)c : '.');
					}
					return text.ToString();
				default:
					text.Append("0x");
					// Digits are grouped from the least significant end, so the first digit takes
					// the leftover bits: 10 bits give groups of 2, 4 and 4, which is three digits.
					// A digit with any masked bit shows X.
					for (int i = 0, first = (bits.Length - 1) % 4 + 1; i < bits.Length; i += (i == 0 ? first : 4))
					{
						int digit = 0;
						bool digitMasked = false;
						for (int j = i; j < i + (i == 0 ? first : 4); j++)
						{
							digit = digit * 2 + bits[j];
							digitMasked |= IsMasked(Mask, j);
						}
						text.Append(digitMasked ? 'X' : "0123456789ABCDEF"[digit]);
					}
					return text.ToString();
			}
		}
	}
}
