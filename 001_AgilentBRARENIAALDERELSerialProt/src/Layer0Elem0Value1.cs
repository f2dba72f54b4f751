/*
 * Matches 0xBC, the value StartTag calls COM; on a match it sets isCOM and counts a "Link
 * elements" statistic.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem0Value1
	{
		static public bool Check(UInt32 Value, Variables TheVariables)
		{
			bool Ret=(Value==0xBC);
			if (Ret)
			{
				TheVariables.isCOM=true; 
				Statistics.Increase("Link elements");
			}
			return Ret;
		}
	}
}
