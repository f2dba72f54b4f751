using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
/// <summary>
/// Group of seven elements, decoded only when TypeA equals 2.
/// </summary>
public class Layer0Elem3Elem18 : Group
{
	public Layer0Elem3Elem18(Variables theVariables)
	    : base(theVariables)
	{
		Typ = 0X75972845000300BC;
		Elems = new Element[7]; 
		Elems[0] = new Layer0Elem3Elem18Elem0(theVariables); 
		Elems[1] = new Layer0Elem3Elem17Elem1(theVariables); 
		Elems[2] = new Layer0Elem3Elem18Elem2(theVariables); 
		Elems[3] = new Layer0Elem3Elem18Elem3(theVariables); 
		Elems[4] = new Layer0Elem3Elem18Elem4(theVariables); 
		Elems[5] = new Layer0Elem3Elem18Elem5(theVariables); 
		// The vendor message group comes last. It runs only when the message code field (Elems[2])
		// has set VendorMsg.
		Elems[6] = new Layer0Elem3Elem18Elem6(theVariables); 
	}

	public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
	{
		// Any other TypeA value means the whole group is absent, so none of its children consume
		// data.
		if(TheVariables.TypeA != 2) return false;
		foreach(Element currElem in Elems)
		{
			// A child returning true ends the group's decoding and is reported to the caller.
			if(currElem.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun)) return true ; 
		}
		return false; 
	} // Execute(...)


} // class Layer0Elem3Elem18

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
