using System;
using System.IO;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Address of memory and I/O requests (TypeB 0 to 2): 64 bits in a 4DW header, 32 bits in a
	/// 3DW header. Config requests take no address here.
	/// </summary>
	public class Layer0Elem3Elem17Elem4 : Group
	{
		public Layer0Elem3Elem17Elem4(Variables theVariables) : base(theVariables)
		{
			Typ = 8473285500738928816;
			Elems = new Element[2];
			Elems[0] = new Layer0Elem3Elem17Elem4Elem0(theVariables);
			Elems[1] = new Layer0Elem3Elem18Elem4Elem1(theVariables);
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			if (!(TheVariables.TypeB < 3)) return false;
			foreach (Element e in Elems)
				if (e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
					return true;
			return false;
		}
	}
}
