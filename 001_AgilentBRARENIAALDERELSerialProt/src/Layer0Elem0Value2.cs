/*
 * Matches 0xFB, shown as STP, then marks a TLP, sets PacketType to 8 and counts it.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem0Value2
	{
		static public bool Check(UInt32 Value, Variables TheVariables)
		{
			bool Ret=(Value==0xFB);
			if (Ret) 
			{
				TheVariables.isTLP=true; 
				TheVariables.PacketType=8;
				Statistics.Increase("TLP");
			}
			return Ret;
		}
	}
}
