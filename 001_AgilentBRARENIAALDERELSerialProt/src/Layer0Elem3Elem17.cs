using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Group that applies only when TypeB is 0, 1, 2, 4 or 5. Its elements are decoded in
	/// array order.
	/// </summary>
	public class Layer0Elem3Elem17 : Group
	{
		public Layer0Elem3Elem17(Variables theVariables)
			: base(theVariables)
		{
			Typ = 8473285500738928808;

			Elems = new Element[6];
			Elems[0] = new Layer0Elem3Elem17Elem0(theVariables);
			Elems[1] = new Layer0Elem3Elem17Elem1(theVariables);
			Elems[2] = new Layer0Elem3Elem17Elem2(theVariables);
			Elems[3] = new Layer0Elem3Elem17Elem3(theVariables);
			Elems[4] = new Layer0Elem3Elem17Elem4(theVariables);
			Elems[5] = new Layer0Elem3Elem17Elem5(theVariables);
		}
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// TypeB of 3, or greater than 5, skips the group without reading any data.
			if (!(TheVariables.TypeB < 3 || TheVariables.TypeB == 4 || TheVariables.TypeB == 5)) return false;

			foreach(Element Elem in Elems)
			{
				// A child returning true stops the packet. Later elements are not decoded.
				if (Elem.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun)) return true;
			}
			return false;
		}
	}
}
