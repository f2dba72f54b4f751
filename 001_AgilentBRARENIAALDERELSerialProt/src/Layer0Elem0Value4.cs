/*
 * Matches 0, shown as Un-aligned Packet, and has no side effects.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem0Value4
	{
		static public bool Check(UInt32 Value, Variables TheVariables)
		{
			return Value==0;
		}
	}
}
