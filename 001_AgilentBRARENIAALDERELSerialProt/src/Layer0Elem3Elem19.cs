
/*
 * Matches one of eight alternative elements, and only when TypeB in the shared Variables is 10 or
 * 11. Execute tries the children in array order, passing the same data pointer by reference, and
 * stops at the first child that reports success.
 */
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	// ******************************************
	// * REPRESENTATION OF Layer0Elem3Elem19 Group
	// ******************************************

	public class Layer0Elem3Elem19 : Group
	{
    public Layer0Elem3Elem19(Variables theVariables) : base(theVariables)
		{
      Typ = 8473285500738928876;
      Elems = new Element[8];
      Elems[0] = new Layer0Elem3Elem19Elem0(theVariables);
      Elems[1] = new Layer0Elem3Elem19Elem1(theVariables);
      Elems[2] = new Layer0Elem3Elem19Elem2(theVariables);
      Elems[3] = new Layer0Elem3Elem19Elem3(theVariables);
      Elems[4] = new Layer0Elem3Elem19Elem4(theVariables);
      Elems[5] = new Layer0Elem3Elem19Elem5(theVariables);
      Elems[6] = new Layer0Elem3Elem19Elem6(theVariables);
      Elems[7] = new Layer0Elem3Elem19Elem7(theVariables);
    }

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			if (TheVariables.TypeB != 10 && TheVariables.TypeB != 11)
				return false;
			// Order matters: a child that succeeds earlier hides all later ones. False is returned
			// only when no child matched.
			foreach(Element e in Elems){
        if(e.Execute(Data,mask,ref DataPtr, ignoreBufferUnderrun)){
          return true;
        }
      }
      return false;
    }
	}
}
