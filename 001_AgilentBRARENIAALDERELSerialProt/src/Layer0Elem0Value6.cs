/*
 * Matches 2, shown as Invalid 10b symbol Pseudo Packet, and has no side effects.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem0Value6
	{
		static public bool Check(UInt32 Value, Variables TheVariables)
		{
			return Value==2;
		}
	}
}
