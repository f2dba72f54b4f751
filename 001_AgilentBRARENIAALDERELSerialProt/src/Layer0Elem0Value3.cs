/*
 * Matches 0x5C, shown as SDP, then marks a DLLP, sets PacketType to 15 and counts it.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem0Value3
	{
		static public bool Check(UInt32 Value, Variables TheVariables)
		{
			bool Ret=(Value==0x5C);
			if (Ret) 
			{
				TheVariables.isDLLP=true; 
				TheVariables.PacketType=15;
				Statistics.Increase("DLLP");
			}
			return Ret;
		}
	}
}
