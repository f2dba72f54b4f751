/*
 * Decodes the reserved field, vendor ID and vendor-defined value in that order, and only when the
 * shared VendorMsg flag is set. The children share DataPtr by reference, each starting where the
 * last stopped; the first child returning true ends the group with true.
 */
using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem18Elem6 : Group
{
	public Layer0Elem3Elem18Elem6(Variables theVariables)
	    : base(theVariables)
	{
		Typ = 0X75972845000300E7;
		Elems = new Element[3]; 
		Elems[0] = new Layer0Elem3Elem18Elem6Elem0(theVariables); 
		Elems[1] = new Layer0Elem3Elem18Elem6Elem1(theVariables); 
		Elems[2] = new Layer0Elem3Elem18Elem6Elem2(theVariables); 
	}

	public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
	{
		if(!(TheVariables.VendorMsg)) return false;
		foreach(Element currElem in Elems)
		{
			if(currElem.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun)) return true ; 
		}
		return false; 
	} // Execute(...)


} // class Layer0Elem3Elem18Elem6

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
