/*
 * Groups the requester's bus, device and function fields under "Requester ID" and keeps the
 * combined number they build in TheVariables.ReqID. Execute runs the three children in array
 * order. If they consumed input, it copies ReqID into FieldData and marks the group valid. The
 * children depend on that order, because the first one assigns ReqID and the other two OR their
 * bits into it. Save and Load wrap the children's records in a record tagged 250 (negated when an
 * error text follows) that holds the combined value in four bytes.
 */
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
using System;
using System.IO;

/////////////////////////////////////////
public class Layer0Elem3Elem19Elem4 : Group
{
  /////////////////////////////////////////
  private string Error;
  /// <summary>
  /// Holds the combined requester value, copied from TheVariables.ReqID after a successful Execute
  /// or read back by Load.
  /// </summary>
  private uint FieldData;
  private bool DataValid;
  private ProtocolInterface.DisplayTypes displayType;
  /////////////////////////////////////////
  public Layer0Elem3Elem19Elem4(Variables theVariables) : base(theVariables)
  {
    // init trivial components
    Typ=8473285500738928888; //"Requester ID"
    DataValid=false;
    displayType=ProtocolInterface.DisplayTypes.Automatic;
    Error="";
    // The order matters here: Elem0 assigns ReqID, then Elem1 and Elem2 OR their bits into it.
    Elems=new Element[3];
    Elems[0]=new Layer0Elem3Elem19Elem4Elem0(theVariables);
    Elems[1]=new Layer0Elem3Elem19Elem4Elem1(theVariables);
    Elems[2]=new Layer0Elem3Elem19Elem4Elem2(theVariables);
  } // Layer0Elem3Elem19Elem4
  /////////////////////////////////////////
  override public ulong GetNextID(ref ulong ID)
  {
    // Passing ulong.MaxValue asks for the first valid element, and this group answers with its own
    // ID when it is valid.
    if ((ID==ulong.MaxValue)&&(DataValid))
      return this.ID;

    // When the caller's ID is this group, it is reset to MaxValue so that the first child able to
    // answer becomes the next element.
    if (ID==this.ID)
      ID=ulong.MaxValue;

    ulong retVal=ulong.MaxValue;

    // Children are asked in order and the first answer other than MaxValue wins; if no child
    // answers, MaxValue is returned.
    foreach (Element elem in Elems)
    {
      retVal=elem.GetNextID(ref ID);
      if (retVal!=ulong.MaxValue)
        break;
    }

    return retVal;
  } // GetNextID
  /////////////////////////////////////////
  override public bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
  {
    // The pointer value before decoding shows whether the children consumed anything.
    long oldDataPtr=DataPtr;
    foreach (Element ele in Elems)
    {
      // A child that returns true ends the loop at once, and this method returns true without the
      // validity and FieldData update below.
      if (ele.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
      return true;
    }
    // A moved pointer means the children decoded data. For example, bus 0x12, device 3 and
    // function 5 leave ReqID as 0x1200 | 0x18 | 5 = 0x121D, which becomes FieldData.
    if (oldDataPtr!=DataPtr)
    {
      DataValid=true;
      FieldData=TheVariables.ReqID;
    }
    else
      DataValid=false;
    Error="";
    return false;
  } // Execute
  /////////////////////////////////////////
  public override void Save(Stream PacketWriter)
  {
    // An invalid group writes nothing, not even its tag.
    if (!DataValid)
      return;

    if (Error.Length>0)
    {
      // A negative tag signals that a 2-byte length and the ASCII error text follow, which is the
      // layout Load expects when Type is below zero.
      PacketWriter.Write(BitConverter.GetBytes((short)-250), 0, 2);
      byte[] msg=System.Text.ASCIIEncoding.ASCII.GetBytes(this.Error);
      PacketWriter.Write(BitConverter.GetBytes((short)msg.Length), 0, 2);
      PacketWriter.Write(msg, 0, msg.Length);
    }
    else
      PacketWriter.Write(BitConverter.GetBytes((short)250),0,2);

    // Marshal.SizeOf of a uint is 4, so four bytes are written, matching the four bytes Load
    // reads.
    PacketWriter.Write(BitConverter.GetBytes(FieldData),0,System.Runtime.InteropServices.Marshal.SizeOf(FieldData));

    // Children are written in array order, the same order in which Load passes the next tag
    // through them.
    Elems[0].Save(PacketWriter);
    Elems[1].Save(PacketWriter);
    Elems[2].Save(PacketWriter);
  }  // Save
  /////////////////////////////////////////
  public override void Reset()
  {
    base.Reset();
    DataValid=false;
  } // Reset
  /////////////////////////////////////////
  public override bool Load(Stream PacketReader, ref short Type)
  {
  // Not this group's record.
  if (Math.Abs(Type)!=250)
    return false;

  byte[] data;
  int strSize;
  if (Type<0)
  {
    data=new byte[2];
    PacketReader.Read(data,0,2);
    strSize=BitConverter.ToInt16(data,0);
    data=new byte[strSize];
    PacketReader.Read(data,0,strSize);
    Error=System.Text.ASCIIEncoding.ASCII.GetString(data);
  }
  else
    Error="";

  data=new byte[4];
  PacketReader.Read(data,0,4);
  FieldData=BitConverter.ToUInt32(data,0);

  bool retVal=false;

  // Reads the next record tag into the first two bytes of the reused buffer and passes it by
  // reference to each child in turn.
  PacketReader.Read(data,0,2);
  Type=BitConverter.ToInt16(data,0);
  retVal|=Elems[0].Load(PacketReader, ref Type);
  retVal|=Elems[1].Load(PacketReader, ref Type);
  retVal|=Elems[2].Load(PacketReader, ref Type);

  // The group counts as valid if at least one child loaded.
  DataValid=retVal;
  return retVal;

  } // Load
  /////////////////////////////////////////
  override public DataTransport GetVisual()
  {
    DataTransport retVal=new DataTransport();
    retVal.ID=ID;
    retVal.Name="Requester ID";
    retVal.Description="";
    // Unlike the child fields, the group sets ID and Name even on an invalid result.
    if (!DataValid)
    {
      retVal.TransportType=DataTransport.TransportTypes.Invalid;
      return retVal;
    }

    retVal.TransportType=DataTransport.TransportTypes.Group;
    // The combined value is formatted as a 16-bit field with no mask.
    retVal.Value=Agilent.BRARENIA.GlobalFunctions.StringFromField(FieldData, 16, null, this.displayType);
    retVal.ValueDescription=null;
    retVal.Error="";
    retVal.ChildElems=new System.Collections.ArrayList();
    retVal.ChildElems.Add(Elems[0].GetVisual());
    retVal.ChildElems.Add(Elems[1].GetVisual());
    retVal.ChildElems.Add(Elems[2].GetVisual());
    
    return retVal;
  } // GetVisual
  /////////////////////////////////////////
  override public void FillElementList(ObjectHashTable ElementList)
  {
    // Registers itself under its display name before the base class call.
    ElementList.Add("Requester ID",this);
    base.FillElementList(ElementList);
  } // FillElementList
  /////////////////////////////////////////
  override public bool Search(ProtocolInterface.SearchConditions cond)
  {
    if (!DataValid)
      return false; // can't compare invalid data
    if (!(cond.Value is ulong))
      return false;
    switch (cond.Type)
    {
      case ProtocolInterface.SearchType.Equal:
        // The comparison is unsigned on the combined value, and cond.Sign is not applied here,
        // unlike in the child fields.
        if (this.FieldData==(ulong)cond.Value)
          return true;
        break;
      case ProtocolInterface.SearchType.Less:
        if (this.FieldData<(ulong)cond.Value)
          return true;
        break;
      case ProtocolInterface.SearchType.Greater:
        if (this.FieldData>(ulong)cond.Value)
          return true;
        break;
      case ProtocolInterface.SearchType.GreaterEqual:
        if (this.FieldData>=(ulong)cond.Value)
          return true;
        break;
      case ProtocolInterface.SearchType.LessEqual:
        if (this.FieldData<=(ulong)cond.Value)
          return true;
        break;
    }
    return false;
  } // Search
  /////////////////////////////////////////
  // Get the current elements value
  // Remarks:
  // Returns the elements value as string
  // If the element cannot be interpreted as a value or is invalid this method returns NULL
  override public string GetValue()
  {
    if (DataValid)
    {
      return Agilent.BRARENIA.GlobalFunctions.StringFromField(FieldData,16,null,displayType);
    }
    return null;
  } // GetValue
  /////////////////////////////////////////
  public override ProtocolInterface.FieldInformation GetFieldType()
  {
    ProtocolInterface.FieldInformation retVal=new ProtocolInterface.FieldInformation();
    retVal.FieldType=ProtocolInterface.FieldTypes.Compound;
    retVal.Variability=ProtocolInterface.FieldVariability.Constant;
    retVal.SupportedDisplayTypes=new ProtocolInterface.DisplayTypes[]
    {
      ProtocolInterface.DisplayTypes.Automatic,
      ProtocolInterface.DisplayTypes.Hex,
      ProtocolInterface.DisplayTypes.Decimal
    };
    retVal.MinValue=0;
    // The reported range is the full 32-bit unsigned span of FieldData.
    retVal.MaxValue=(ulong)(Math.Pow(2,32))-1;
    return retVal;
  } // GetFieldType
  /////////////////////////////////////////
  override public ProtocolInterface.DisplayTypes DisplayFormat
  {
    get {return displayType;}
    set {displayType=value;}
  }
  /////////////////////////////////////////
  override public bool IsValid
  {
    get {return DataValid;}
  }
} // class Layer0Elem3Elem19Elem4
}; // namespace
