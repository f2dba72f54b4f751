using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>Value IDs of the one-bit flag fields, and the ID of no known value.</summary>
	public enum ValidValues : ushort
	{
		absent = 161,
		present = 162,
		False = 164,
		True = 165,
		UNKNOWN = Field.VALUEID_UNKNOWN_VALUE,
		ANY = UNKNOWN,
		UNTESTABLE = UNKNOWN
	}
}
