/*
 * Matches 1, shown as Disparity Error Pseudo Packet, and has no side effects.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem0Value5
	{
		static public bool Check(UInt32 Value, Variables TheVariables)
		{
			return Value==1;
		}
	}
}
