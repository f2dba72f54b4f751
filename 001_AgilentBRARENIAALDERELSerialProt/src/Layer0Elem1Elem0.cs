/*
 * Decoding elements for one layer of a serial packet. Groups gate their children on the shared
 * flags isCOM and isTS in Variables. Fields read a 16-unit or an 8-unit value and test it in order
 * against constant-matching Check classes; a match can set TheVariables.PacketType and bump a
 * named Statistics counter. The fields also supply display text, search, save/load and bit-stream
 * rebuilding. Layer0Elem1 runs only when isCOM is set, then tries Layer0Elem1Elem0 (isTS set) and
 * Layer0Elem1Elem1 (isTS clear), so at most one of those two ever gets past its gate.
 */
using System;
using System.IO;

using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite{
#region Group
/// <summary>
/// Group tried only when TheVariables.isTS is set; its six children are the fields of a training
/// sequence, decoded in order until one stops the packet.
/// </summary>
public class Layer0Elem1Elem0:Group
{
  public Layer0Elem1Elem0(Variables theVariables) : base(theVariables)
  {
    Typ = 8473285500738928704ul;
    Elems = new Element[6];
    Elems[0] = new Layer0Elem1Elem0Elem0(theVariables);
    Elems[1] = new Layer0Elem1Elem0Elem1(theVariables);
    Elems[2] = new Layer0Elem1Elem0Elem2(theVariables);
    Elems[3] = new Layer0Elem1Elem0Elem3(theVariables);
    Elems[4] = new Layer0Elem1Elem0Elem4(theVariables);
    Elems[5] = new Layer0Elem1Elem0Elem5(theVariables);
  }

  public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
  {
    // The flag is read from the shared Variables on every call, not at construction, so the same
    // instance can accept one packet and decline the next.
    if(!TheVariables.isTS)
      return false;
    
    // Children run in array order and the loop returns on the first true, so later children are
    // skipped once one succeeds; if none succeeds the group reports false.
    foreach(Element e in Elems)
      if(e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
        return true;
    
  return false;
  }
}
#endregion Group
#region ValueClasses
/// <summary>
/// Each ValueN class tests one constant for the field below; on a match it records a packet type
/// and a statistics counter as a side effect, so a Check call is not a pure test.
/// </summary>
public class Layer0Elem1Elem1Elem0Value1
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x11c;
    if(Retval)
    {
      TheVariables.PacketType = 17;
      Statistics.Increase("SKP");
    }
    return Retval;
  }
}public class Layer0Elem1Elem1Elem0Value2
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x13c;
    if(Retval)
    {
      TheVariables.PacketType = 18;
      Statistics.Increase("FTS");
    }
    return Retval;
  }
}public class Layer0Elem1Elem1Elem0Value3
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x17c;
    if(Retval)
    {
      TheVariables.PacketType = 16;
      Statistics.Increase("EIDL");
    }
    return Retval;
  }
}public class Layer0Elem1Elem1Elem0Value4
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x4a;
    if(Retval)
    {
      TheVariables.PacketType = 21;
      Statistics.Increase("Compliance");
    }
    return Retval;
  }
}public class Layer0Elem1Elem1Elem0Value5
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0xb5;
    if(Retval)
    {
      TheVariables.PacketType = 21;
      Statistics.Increase("Compliance");
    }
    return Retval;
  }
}public class Layer0Elem1Elem1Elem0Value6
{
  /// <summary>
  /// Unlike its siblings, a match here changes neither PacketType nor any counter; it only lets the
  /// field return ValueID 88.
  /// </summary>
  public static bool Check(uint Value, Variables TheVariables)
  {
    return Value == 0x1f7;
  }
}
#endregion Values
#region Field
/// <summary>
/// A 16-unit field whose value selects one of six named constants; it is shown in binary by
/// default.
/// </summary>
public class Layer0Elem1Elem1Elem0:Field
{
  /// <summary>
  /// Raw bits of the field, most significant first; filled through ExecuteMain or SetValue and read
  /// by every display, search and save method.
  /// </summary>
  protected UInt32 FieldData=0;
  public Layer0Elem1Elem1Elem0(Variables theVariables) : base(theVariables)
  {
    DisplayFormat = ProtocolInterface.DisplayTypes.Binary;
  }

  /// <summary>
  /// For anything other than the two compliance constants the pointer jumps by DataLeft minus this
  /// field's 16 units, e.g. DataLeft 80 moves DataPtr forward by 64. The two compliance values
  /// leave DataPtr alone so later data keeps being read.
  /// </summary>
  protected override void  ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
  {
    if ((FieldData != 0x4A) && (FieldData != 0xB5)){
       DataPtr += DataLeft-16;
    }
  }
  protected override bool ExecuteConditions(int DataLeft){
    return true;
  }
  protected override string ExecuteCheck(int DataLeft){
    return "";
  }
  /// <summary>
  /// Checks run in a fixed order and stop at the first match, so only one Check's side effects
  /// happen per call. An unmatched value returns VALUEID_UNKNOWN_VALUE, and "Invalid Value" is
  /// appended to Error unless DisableCheck is set.
  /// </summary>
  protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
  {
    if(Layer0Elem1Elem1Elem0Value1.Check(FieldData,TheVariables))
      return 83;
    if(Layer0Elem1Elem1Elem0Value2.Check(FieldData,TheVariables))
      return 84;
    if(Layer0Elem1Elem1Elem0Value3.Check(FieldData,TheVariables))
      return 85;
    if(Layer0Elem1Elem1Elem0Value4.Check(FieldData,TheVariables))
      return 86;
    if(Layer0Elem1Elem1Elem0Value5.Check(FieldData,TheVariables))
      return 87;
    if(Layer0Elem1Elem1Elem0Value6.Check(FieldData,TheVariables))
      return 88;
    
    if(!DisableCheck)
      Error += "Invalid Value";
    
    return VALUEID_UNKNOWN_VALUE;
  }
  /// <summary>
  /// The length is fixed at 16 whatever data is left; GetFieldType, CreateBitStream and SetValue
  /// all work in these same units.
  /// </summary>
  protected override int ExecuteLength(int DataLeft, int DataPtr)
  {
    return 16;
  }
  
  public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun){
    return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
  }
  
  /// <summary>
  /// Persisted under type code 82 in 2 bytes; Load must use the same code and width or the stream
  /// read falls out of step.
  /// </summary>
  public override void Save(Stream packetWriter){
    SaveGeneric(packetWriter, 82, FieldData, 2);
  }
  
  public override bool Load(Stream packetReader, ref short type){
   return LoadGeneric(packetReader, ref type, 82, ref FieldData, 2);
  }
  
  /// <summary>
  /// When the mask is null or all zeros and the value is known, the description replaces the
  /// formatted number in Value and ValueDescription is then cleared, so the name appears only in
  /// Value. Any set mask byte keeps the raw formatted bits, because a partly masked value cannot be
  /// named.
  /// </summary>
  public override DataTransport GetVisual()
  {
    DataTransport Retval = new DataTransport();
    if(!DataValid)
      Retval.TransportType = DataTransport.TransportTypes.Invalid;
    else
    {
      Retval.ID = ID;
      Retval.Name = "Type";
      Retval.Description = "";
      Retval.TransportType =  DataTransport.TransportTypes.Field;
      Retval.Error = Error;
      // Formatted with the current mask, so masked positions are rendered by StringFromField
      // rather than as plain bits.
      Retval.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
      Retval.ValueDescription = "";
      switch(ValueID)
      {      
      case 83 :
        Retval.ValueDescription = "Skip Ordered Set";
        break;
      case 84 :
        Retval.ValueDescription = "Fast Training Sequence";
        break;
      case 85 :
        Retval.ValueDescription = "Electrical Idle Ordered Set";
        break;
      case 86 :
        Retval.ValueDescription = "Compliance Pattern";
        break;
      case 87 :
        Retval.ValueDescription = "Compliance Pattern";
        break;
      case 88 :
        Retval.ValueDescription = "PAD";
        break;
      }
      bool unmasked=true;
      if(Mask != null)
        for(int i=0;i< Mask.Length;i++)
          unmasked &= Mask[i]==0; 
      if(unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
        Retval.Value = Retval.ValueDescription;

      Retval.ValueDescription = "";
      Retval.ChildElems = null;
    }
    return Retval;
  }
  /// <summary>
  /// Follows the same rule as GetVisual: a name only when nothing is masked and the ValueID is
  /// known, otherwise the formatted bits in the default display format; returns null when the data
  /// is not valid.
  /// </summary>
  public override string GetValue(){
    if(DataValid)
    {
      bool unmasked=true;
      if(Mask != null)
        for(int i=0;i< Mask.Length;i++)
          unmasked &= Mask[i]==0; 
      if(unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
      {
        switch(ValueID)
        {      
        case 83 :
          return "Skip Ordered Set";
        case 84 :
          return "Fast Training Sequence";
        case 85 :
          return "Electrical Idle Ordered Set";
        case 86 :
          return "Compliance Pattern";
        case 87 :
          return "Compliance Pattern";
        case 88 :
          return "PAD";
        }
      }
      return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
    }
    return null;
  }
  /// <summary>
  /// Ignores ValueID and always formats the bits in the requested display type.
  /// </summary>
  public override string GetValue(ProtocolInterface.DisplayTypes dt){
    if(DataValid)
      return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
    return null;
  }
  
  public override ProtocolInterface.FieldInformation GetFieldType(){
    ProtocolInterface.FieldInformation FieldInfo = new ProtocolInterface.FieldInformation();
    FieldInfo.FieldType = ProtocolInterface.FieldTypes.Unsigned;
    FieldInfo.Variability = ProtocolInterface.FieldVariability.Variable;
    
    // Reports at least 16 even if Length is smaller. MaxValue is 2^16 − 1 = 65535, computed as a
    // double and then cast.
    FieldInfo.Length = Math.Max((ushort)Length,(ushort)16);
    FieldInfo.MinValue = 0;
    FieldInfo.MaxValue = (UInt64)Math.Pow(2,16)-1;
    
    // This table mirrors the constants and ValueIDs in ExecuteValue; a value added to one must be
    // added to the other or display and search drift apart.
    FieldInfo.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[6];
    FieldInfo.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("Skip Ordered Set" , 0x11c, 
      83, FieldInfo.Length);
    FieldInfo.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("Fast Training Sequence" , 0x13c, 
      84, FieldInfo.Length);
    FieldInfo.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("Electrical Idle Ordered Set" , 0x17c, 
      85, FieldInfo.Length);
    FieldInfo.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("Compliance Pattern" , 0x4a, 
      86, FieldInfo.Length);
    FieldInfo.KnownValues[4] = new ProtocolInterface.FieldInformation.KnownValueType("Compliance Pattern" , 0xb5, 
      87, FieldInfo.Length);
    FieldInfo.KnownValues[5] = new ProtocolInterface.FieldInformation.KnownValueType("PAD" , 0X1f7, 
      88, FieldInfo.Length);
    
    FieldInfo.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Hex};

    return FieldInfo;
  }
  
  
  public override void FillElementList(ObjectHashTable ElementList){
    ElementList.Add("Type",this);
  }
  
  /// <summary>
  /// cond.Value must be a boxed UInt64; any other boxed type, including int, makes the search
  /// return false. Equal matches by ValueID when the condition names one and by raw value
  /// otherwise, while the ordered comparisons always use the raw value. This version ignores
  /// cond.Sign.
  /// </summary>
  public override bool Search(ProtocolInterface.SearchConditions cond){
    if(!DataValid)
      return false;
    if(!(cond.Value is UInt64))
      return false;
    
    switch(cond.Type){
      case ProtocolInterface.SearchType.Equal:
        if(cond.ValueID != VALUEID_UNKNOWN_VALUE)
        {
          if(cond.ValueID == ValueID)
            return true;
        } else
          if(((UInt64)FieldData) == (UInt64)cond.Value)
            return true;
        break;
      case ProtocolInterface.SearchType.LessEqual:
        if( ((UInt64)FieldData) <= (UInt64)cond.Value )
          return true;
        break;
      case ProtocolInterface.SearchType.Less:
        if( ((UInt64)FieldData) < (UInt64)cond.Value )
          return true;
        break;
      case ProtocolInterface.SearchType.GreaterEqual:
        if( ((UInt64)FieldData) >= (UInt64)cond.Value)
          return true;
        break;
      case ProtocolInterface.SearchType.Greater:
        if( ((UInt64)FieldData) > (UInt64)cond.Value )
          return true;
        break;
    } // end switch
    
    return false;
  }
  
  /// <summary>
  /// Rebuilds the field as one byte per bit, most significant first; e.g. Length 16 and FieldData
  /// 0x11c gives seven zeros, then 1,0,0,0,1,1,1,0,0. Returns an empty array when the data is
  /// invalid.
  /// </summary>
  public override byte[] CreateBitStream(byte[] payload){
    if(!DataValid)
      return new byte[0];
    
    byte[] ByteStream = new byte[this.Length];
  
    for(int i = 0; i < this.Length; i++)
  	  ByteStream[i] = (byte)((FieldData >> (this.Length - i - 1))&0x01);
  	 
  	return ByteStream;
  }
  
  /// <summary>
  /// A null mask is returned as a zero-filled array of Length, meaning no positions are masked.
  /// Otherwise the stored array itself is returned, so a caller that writes to it changes this
  /// field's mask.
  /// </summary>
  public override byte[] GetMask(byte[] payloadMask){
    if(!DataValid)
      return new byte[0];
    
    if(Mask == null)
      return new byte[Length];
      
	  return Mask;
  }
  
  /// <summary>
  /// Does nothing unless the field already holds valid data. Only the low bit of each input byte is
  /// used, placed most significant first. If Data is shorter than Length, the remaining low bits
  /// stay zero; e.g. Length 16 with 3 bytes fills only the top three bits.
  /// </summary>
  public override void SetValue(byte[] Data, byte[] mask)
  {
    if(DataValid){
      FieldData = 0;
      int i=0;
      for(; (i<Length)&&(i<Data.Length); i++)
        FieldData |= (UInt32)((Data[i]&0x01) << (Length-i-1));
        
      // Because i never exceeds Length, the new mask is always Length long.
      Mask = new byte[Math.Max(i,Length)];
      SetValueGeneric(mask, i);
    }
  }
  public override UInt64 ID{
    get{
      return 8473285500738928722ul;
    }
  }
}
#endregion Field
#region Group
/// <summary>
/// Counterpart of Layer0Elem1Elem0: it runs only when isTS is clear, so exactly one of the two
/// decodes the ordered-set type for a given flag state.
/// </summary>
public class Layer0Elem1Elem1:Group
{
  public Layer0Elem1Elem1(Variables theVariables) : base(theVariables)
  {
    Typ = 8473285500738928721ul;
    Elems = new Element[1];
    Elems[0] = new Layer0Elem1Elem1Elem0(theVariables);
  }

  public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
  {
    if(TheVariables.isTS)
      return false;
    
    foreach(Element e in Elems)
      if(e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
        return true;
    
  return false;
  }
}
#endregion Group
#region Group
/// <summary>
/// Top of this branch: nothing below runs unless isCOM is set, and the isTS group is tried before
/// the non-isTS group.
/// </summary>
public class Layer0Elem1:Group
{
  public Layer0Elem1(Variables theVariables) : base(theVariables)
  {
    Typ = 8473285500738928703ul;
    Elems = new Element[2];
    Elems[0] = new Layer0Elem1Elem0(theVariables);
    Elems[1] = new Layer0Elem1Elem1(theVariables);
  }

  public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
  {
    if(!TheVariables.isCOM)
      return false;
    
    foreach(Element e in Elems)
      if(e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
        return true;
    
  return false;
  }
}
#endregion Group
#region ValueClasses
/// <summary>
/// Values 3 to 6 below all map to PacketType 12 and the same counter, so only the ValueID returned
/// by the field keeps them distinct.
/// </summary>
public class Layer0Elem2Elem0Elem0Value1
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0;
    if(Retval)
    {
      TheVariables.PacketType = 10;
      Statistics.Increase("Ack");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem0Value2
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x10;
    if(Retval)
    {
      TheVariables.PacketType = 11;
      Statistics.Increase("Nak");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem0Value3
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x20;
    if(Retval)
    {
      TheVariables.PacketType = 12;
      Statistics.Increase("Power Management");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem0Value4
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x21;
    if(Retval)
    {
      TheVariables.PacketType = 12;
      Statistics.Increase("Power Management");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem0Value5
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x23;
    if(Retval)
    {
      TheVariables.PacketType = 12;
      Statistics.Increase("Power Management");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem0Value6
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x24;
    if(Retval)
    {
      TheVariables.PacketType = 12;
      Statistics.Increase("Power Management");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem0Value7
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x30;
    if(Retval)
    {
      TheVariables.PacketType = 13;
      Statistics.Increase("Vendor defined");
    }
    return Retval;
  }
}
#endregion Values
#region Field
/// <summary>
/// An 8-unit type field shown in hex; besides naming the value, its actions record the type and a
/// CRC start position in the shared Variables.
/// </summary>
public class Layer0Elem2Elem0Elem0:Field
{
  protected UInt32 FieldData=0;
  public Layer0Elem2Elem0Elem0(Variables theVariables) : base(theVariables)
  {
    DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
  }

  /// <summary>
  /// The body reads FieldData, so it only has meaning once the field's bits have been read. It sets
  /// PacketType 15, while a matching Check in ExecuteValue sets 10 to 13; which value remains
  /// depends on which of the two runs last.
  /// </summary>
  protected override void  ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
  {
    TheVariables.PacketType = 15;
    TheVariables.DLLPType = FieldData;
    // Eight is this field's length, so if DataPtr has already moved past the field, CRCBegin marks
    // the field's own start.
    TheVariables.CRCBegin = DataPtr-8;

    // Values below 64 are always kept. From 64 up, a value is kept only if both bits 0x30 are set.
    // For example, 0x40 gives 0x40 & 0x30 = 0, so the field is marked invalid, DataPtr is rewound
    // by Length so the next element starts at the same position, and VCField is set. For 0x70,
    // 0x70 & 0x30 = 0x30, so the field is kept and VCField is cleared.
    if ((FieldData >= 64) && ((FieldData&0x30)!=0x30))  {
      DataValid = false;
      DataPtr-=Length;
      TheVariables.VCField = true;
      return;
    }
    TheVariables.VCField = false;
  }
  protected override bool ExecuteConditions(int DataLeft){
    return true;
  }
  protected override string ExecuteCheck(int DataLeft){
    return "";
  }
  /// <summary>
  /// Seven constants are tested in order and the first match wins. Values 0x20, 0x21, 0x23 and 0x24
  /// share a packet type and a counter but return separate ValueIDs, 94 to 97.
  /// </summary>
  protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
  {
    if(Layer0Elem2Elem0Elem0Value1.Check(FieldData,TheVariables))
      return 92;
    if(Layer0Elem2Elem0Elem0Value2.Check(FieldData,TheVariables))
      return 93;
    if(Layer0Elem2Elem0Elem0Value3.Check(FieldData,TheVariables))
      return 94;
    if(Layer0Elem2Elem0Elem0Value4.Check(FieldData,TheVariables))
      return 95;
    if(Layer0Elem2Elem0Elem0Value5.Check(FieldData,TheVariables))
      return 96;
    if(Layer0Elem2Elem0Elem0Value6.Check(FieldData,TheVariables))
      return 97;
    if(Layer0Elem2Elem0Elem0Value7.Check(FieldData,TheVariables))
      return 98;
    
    if(!DisableCheck)
      Error += "Invalid Value";
    
    return VALUEID_UNKNOWN_VALUE;
  }
  protected override int ExecuteLength(int DataLeft, int DataPtr)
  {
    return 8;
  }
  
  public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun){
    return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
  }
  
  /// <summary>
  /// Stored under type code 91 in 1 byte, matching the 8-unit length; Load must use the same code
  /// and width.
  /// </summary>
  public override void Save(Stream packetWriter){
    SaveGeneric(packetWriter, 91, FieldData, 1);
  }
  
  public override bool Load(Stream packetReader, ref short type){
   return LoadGeneric(packetReader, ref type, 91, ref FieldData, 1);
  }
  
  public override DataTransport GetVisual()
  {
    DataTransport Retval = new DataTransport();
    if(!DataValid)
      Retval.TransportType = DataTransport.TransportTypes.Invalid;
    else
    {
      Retval.ID = ID;
      Retval.Name = "Type";
      Retval.Description = "";
      Retval.TransportType =  DataTransport.TransportTypes.Field;
      Retval.Error = Error;
      Retval.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
      Retval.ValueDescription = "";
      switch(ValueID)
      {      
      case 92 :
        Retval.ValueDescription = "Ack";
        break;
      case 93 :
        Retval.ValueDescription = "Nak";
        break;
      case 94 :
        Retval.ValueDescription = "PM_Enter_L1";
        break;
      case 95 :
        Retval.ValueDescription = "PM_Enter_L23";
        break;
      case 96 :
        Retval.ValueDescription = "PM_Active_State_Request_L1";
        break;
      case 97 :
        Retval.ValueDescription = "PM_Request_Ack";
        break;
      case 98 :
        Retval.ValueDescription = "Vendor Specific";
        break;
      }
      bool unmasked=true;
      if(Mask != null)
        for(int i=0;i< Mask.Length;i++)
          unmasked &= Mask[i]==0; 
      if(unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
        Retval.Value = Retval.ValueDescription;

      Retval.ValueDescription = "";
      Retval.ChildElems = null;
    }
    return Retval;
  }
  /// <summary>
  /// Same naming rule as the 16-unit field: the name is given only when nothing is masked and the
  /// ValueID is known.
  /// </summary>
  public override string GetValue(){
    if(DataValid)
    {
      bool unmasked=true;
      if(Mask != null)
        for(int i=0;i< Mask.Length;i++)
          unmasked &= Mask[i]==0; 
      if(unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
      {
        switch(ValueID)
        {      
        case 92 :
          return "Ack";
        case 93 :
          return "Nak";
        case 94 :
          return "PM_Enter_L1";
        case 95 :
          return "PM_Enter_L23";
        case 96 :
          return "PM_Active_State_Request_L1";
        case 97 :
          return "PM_Request_Ack";
        case 98 :
          return "Vendor Specific";
        }
      }
      return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
    }
    return null;
  }
  public override string GetValue(ProtocolInterface.DisplayTypes dt){
    if(DataValid)
      return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
    return null;
  }
  
  public override ProtocolInterface.FieldInformation GetFieldType(){
    ProtocolInterface.FieldInformation FieldInfo = new ProtocolInterface.FieldInformation();
    FieldInfo.FieldType = ProtocolInterface.FieldTypes.Unsigned;
    FieldInfo.Variability = ProtocolInterface.FieldVariability.Constant;
    
    // At least 8 is reported; MaxValue is 2^8 − 1 = 255. The known values below must stay in step
    // with ExecuteValue.
    FieldInfo.Length = Math.Max((ushort)Length,(ushort)8);
    FieldInfo.MinValue = 0;
    FieldInfo.MaxValue = (UInt64)Math.Pow(2,8)-1;
    
    FieldInfo.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[7];
    FieldInfo.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("Ack" , 0x00, 
      92, FieldInfo.Length);
    FieldInfo.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("Nak" , 0x10, 
      93, FieldInfo.Length);
    FieldInfo.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("PM_Enter_L1" , 0x20, 
      94, FieldInfo.Length);
    FieldInfo.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("PM_Enter_L23" , 0x21, 
      95, FieldInfo.Length);
    FieldInfo.KnownValues[4] = new ProtocolInterface.FieldInformation.KnownValueType("PM_Active_State_Request_L1" , 0x23, 
      96, FieldInfo.Length);
    FieldInfo.KnownValues[5] = new ProtocolInterface.FieldInformation.KnownValueType("PM_Request_Ack" , 0x24, 
      97, FieldInfo.Length);
    FieldInfo.KnownValues[6] = new ProtocolInterface.FieldInformation.KnownValueType("Vendor Specific" , 0x30, 
      98, FieldInfo.Length);
    
    FieldInfo.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Hex};

    return FieldInfo;
  }
  
  
  public override void FillElementList(ObjectHashTable ElementList){
    ElementList.Add("Type",this);
  }
  
  /// <summary>
  /// Unlike the 16-unit field, this search applies cond.Sign and compares as signed 64-bit values.
  /// For example, Value 5 with Sign −1 gives v = −5; FieldData is never negative, so Greater and
  /// GreaterEqual match and Less does not.
  /// </summary>
  public override bool Search(ProtocolInterface.SearchConditions cond){
    if(!DataValid)
      return false;
    if(!(cond.Value is UInt64))
      return false;
    
    Int64 v = ((Int64)(UInt64)cond.Value)*cond.Sign;
    switch(cond.Type){
      case ProtocolInterface.SearchType.Equal:
        if(cond.ValueID != VALUEID_UNKNOWN_VALUE)
        {
          if(cond.ValueID == ValueID)
            return true;
        } else
          if(((Int64)(UInt64)FieldData) == v)
            return true;
        break;
      case ProtocolInterface.SearchType.LessEqual:
        if( ((Int64)(UInt64)FieldData) <= v )
          return true;
        break;
      case ProtocolInterface.SearchType.Less:
        if( ((Int64)(UInt64)FieldData) < v )
          return true;
        break;
      case ProtocolInterface.SearchType.GreaterEqual:
        if( ((Int64)(UInt64)FieldData) >= v)
          return true;
        break;
      case ProtocolInterface.SearchType.Greater:
        if( ((Int64)(UInt64)FieldData) > v )
          return true;
        break;
    }
    return false;
  }
  
  /// <summary>
  /// Emits one byte per bit, most significant first; e.g. 0x21 becomes 0,0,1,0,0,0,0,1.
  /// </summary>
  public override byte[] CreateBitStream(byte[] payload){
    if(!DataValid)
      return new byte[0];
    
    byte[] ByteStream = new byte[this.Length];
  
    for(int i = 0; i < this.Length; i++)
  	  ByteStream[i] = (byte)((FieldData >> (this.Length - i - 1))&0x01);
  	 
  	return ByteStream;
  }
  
  public override byte[] GetMask(byte[] payloadMask){
    if(!DataValid)
      return new byte[0];
    
    if(Mask == null)
      return new byte[Length];
      
	  return Mask;
  }
  
  /// <summary>
  /// Same per-bit rebuild as the 16-unit field, over 8 positions; nothing changes while the data is
  /// invalid.
  /// </summary>
  public override void SetValue(byte[] Data, byte[] mask)
  {
    if(DataValid){
      FieldData = 0;
      int i=0;
      for(; (i<Length)&&(i<Data.Length); i++)
        FieldData |= (UInt32)((Data[i]&0x01) << (Length-i-1));
        
      Mask = new byte[Math.Max(i,Length)];
      SetValueGeneric(mask, i);
    }
  }
  public override UInt64 ID{
    get{
      return 8473285500738928731ul;
    }
  }
}
#endregion Field
#region ValueClasses
/// <summary>
/// These Check classes only bump counters and never set PacketType. Their constants overlap values
/// tested by the type field above (0x10 here and in Layer0Elem2Elem0Elem0Value2), but they live in
/// separate classes, so the two tables do not interact.
/// </summary>
public class Layer0Elem2Elem0Elem1Value1
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 8;
    if(Retval)
    {
      Statistics.Increase("InitFC1-P");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value2
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0xa;
    if(Retval)
    {
      Statistics.Increase("InitFC1-NP");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value3
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0xc;
    if(Retval)
    {
      Statistics.Increase("InitFC1-Cpl");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value4
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x18;
    if(Retval)
    {
      Statistics.Increase("InitFC2-P");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value5
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x1a;
    if(Retval)
    {
      Statistics.Increase("InitFC2-NP");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value6
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x1c;
    if(Retval)
    {
      Statistics.Increase("InitFC2-Cpl");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value7
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    // Uses the same constant as the Nak check but a different counter; which counter changes
    // depends on which field's Check is called.
    bool Retval = Value == 0x10;
    if(Retval)
    {
      Statistics.Increase("UpdateFC-P");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value8
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x12;
    if(Retval)
    {
      Statistics.Increase("UpdateFC-NP");
    }
    return Retval;
  }
}public class Layer0Elem2Elem0Elem1Value9
{
  public static bool Check(uint Value, Variables TheVariables)
  {
    bool Retval = Value == 0x14;
    if(Retval)
    {
      Statistics.Increase("UpdateFC-Cpl");
    }
    return Retval;
  }
}
#endregion Values
}
