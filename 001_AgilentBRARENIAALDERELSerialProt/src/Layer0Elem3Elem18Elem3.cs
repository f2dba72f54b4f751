/*
 * Wraps a single 64-bit Reserved field in a group with a fixed type code. Execute returns false
 * before reading anything when RoutingType is nonzero and at most 2, or when the shared VendorMsg
 * flag is set. Otherwise it stops at the first element whose Execute succeeds.
 */
using System.Runtime.CompilerServices;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
  public class Layer0Elem3Elem18Elem3 : Group
  {
    public Layer0Elem3Elem18Elem3(Variables theVariables) : base(theVariables)
    {
      Typ = 8473285500738928861;
      Elems = new Element[1];
      Elems[0] = new Layer0Elem3Elem18Elem3Elem0(theVariables);
    }

    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
      if  (((TheVariables.RoutingType != 0) && (TheVariables.RoutingType <= 2)) ||
           (TheVariables.VendorMsg == true))
        return false;
      foreach (Element elem in Elems)
      {
        if (elem.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
          return true;
      }
      return false;
    }
  }
}
