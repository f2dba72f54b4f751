/*
 * Groups five child elements decoded in array order over one shared Variables object and one
 * advancing DataPtr, but only when TypeB is 4 or 5.
 */
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem3Elem17Elem5 : Group
	{
		public Layer0Elem3Elem17Elem5(Variables theVariables)
			: base(theVariables)
		{
			Typ = 8473285500738928819;

			Elems = new Element[5];
			Elems[0] = new Layer0Elem3Elem17Elem5Elem0(theVariables);
			Elems[1] = new Layer0Elem3Elem17Elem5Elem1(theVariables);
			Elems[2] = new Layer0Elem3Elem17Elem5Elem2(theVariables);
			Elems[3] = new Layer0Elem3Elem17Elem5Elem3(theVariables);
			Elems[4] = new Layer0Elem3Elem17Elem5Elem4(theVariables);
		}
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// For any other TypeB the group returns false without calling a child, so DataPtr
			// stays unchanged and the parent loop moves on to its next element.
			if (!(TheVariables.TypeB == 4 || TheVariables.TypeB == 5)) return false;

			foreach(Element Elem in Elems)
			{
				// A child returning true stops the packet. Later elements are not decoded.
				if (Elem.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun)) return true;
			}
			return false;
		}
	}
}
