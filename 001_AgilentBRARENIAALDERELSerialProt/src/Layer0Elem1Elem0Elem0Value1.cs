/*
 * Matches 503, the raw value LinkNumber shows as PAD; no side effects.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem1Elem0Elem0Value1
	{
		static public bool Check(UInt32 Value, Variables TheVariables)
		{
			return Value==503;
		}
	}
}
