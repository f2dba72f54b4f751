/*
 * Decodes the requester's 5-bit device number and ORs it, shifted left by 3, into
 * TheVariables.ReqID. This places it below the bus byte and above the 3-bit function number. It
 * depends on the bus field having assigned ReqID first, since it only adds bits. Save and Load
 * keep the value under tag 252. The remaining methods format, search, re-encode or overwrite the
 * stored value and return empty, null or false while DataValid is false.
 */
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
  using System;
  /////////////////////////////////////////
  public class Layer0Elem3Elem19Elem4Elem1 : Field
  {
    /////////////////////////////////////////
    protected uint FieldData = 0;
    /////////////////////////////////////////
    public Layer0Elem3Elem19Elem4Elem1(Variables theVariables) : base(theVariables)
    {
      this.DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
    }
    /////////////////////////////////////////
    override protected void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
      // Sets bits 3 to 7, so the largest device number, 31, gives 0xF8 and stays clear of the bus
      // byte. For example, device 3 on bus 0x12 turns 0x1200 into 0x1218.
      TheVariables.ReqID|=(ushort)(this.FieldData<<3);
    } // ExecuteActions
    /////////////////////////////////////////
    override protected bool ExecuteConditions(int DataLeft)
    {
      return true;
    } // ExecuteConditions
    /////////////////////////////////////////
    override protected string ExecuteCheck(int DataLeft)
    {
      return "";
    } // ExecuteCheck
    /////////////////////////////////////////
    override protected ushort ExecuteValue(ref string Error, bool DisableCheck)
    {
      return VALUEID_UNKNOWN_VALUE;
    } // ExecuteValue
    /////////////////////////////////////////
    override protected int ExecuteLength(int DataLeft, int DataPtr)
    {
      // The width is fixed at 5 bits, independent of the data left.
      return 5;
    } // ExecuteLength
    /////////////////////////////////////////
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
      return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
    } // Execute
    /////////////////////////////////////////
    public override void Save(System.IO.Stream packetWriter)
    {
    // Tag 252 and size 1 must match the values in Load so the record is recognised when read back.
    SaveGeneric(packetWriter, 252, this.FieldData, 1);
    }

    /////////////////////////////////////////
    public override bool Load(System.IO.Stream packetReader, ref short type)
    {
    return LoadGeneric(packetReader, ref type, 252, ref this.FieldData, 1);
    }

    /////////////////////////////////////////
    public override DataTransport GetVisual()
    {
      DataTransport retVal=new DataTransport();
      if (!DataValid)
      {
        retVal.TransportType=DataTransport.TransportTypes.Invalid;
        return retVal;
      }
      retVal.ID=ID;
      retVal.Name="Device Number (Requester)";
      retVal.Description="";
      retVal.TransportType=DataTransport.TransportTypes.Field;
      retVal.Error=Error;
      retVal.Value=Agilent.BRARENIA.GlobalFunctions.StringFromField(this.FieldData, this.Length, this.Mask, this.DisplayFormat);
      retVal.ValueDescription="";
      retVal.ChildElems=null;
      return retVal;
    } // GetVisual
    /////////////////////////////////////////
    public override string GetValue()
    {
      if (DataValid)
      {
        string desc="";
        if (desc!="")
        {
          return Agilent.BRARENIA.GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)+"("+desc+")";
        }
        return Agilent.BRARENIA.GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
      }
      return null;
    } // GetValue
    /////////////////////////////////////////
    public override string GetValue(ProtocolInterface.DisplayTypes dt)
    {
      if (DataValid)
      {
        return Agilent.BRARENIA.GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
      }
      return null;
    } // GetValue
    /////////////////////////////////////////
    public override ProtocolInterface.FieldInformation GetFieldType()
    {
      ProtocolInterface.FieldInformation retVal=new ProtocolInterface.FieldInformation();
      retVal.FieldType=ProtocolInterface.FieldTypes.Unsigned;
      retVal.Variability=ProtocolInterface.FieldVariability.Dependent;

      // Reports at least 5 bits even when Length is smaller.
      retVal.Length = Math.Max((ushort)Length,(ushort)5);

      retVal.MinValue=0;
      retVal.MaxValue=
        (ulong)(Math.Pow(2,5))-1;
      retVal.SupportedDisplayTypes=new ProtocolInterface.DisplayTypes[]
      {
        ProtocolInterface.DisplayTypes.Automatic,
        ProtocolInterface.DisplayTypes.Hex,
        ProtocolInterface.DisplayTypes.Decimal
      };
      return retVal;
    } // GetFieldType
    /////////////////////////////////////////
    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Device Number (Requester)",this);
    } // FillElementList
    /////////////////////////////////////////
    public override bool Search(ProtocolInterface.SearchConditions cond)
    {
      if (!DataValid)
        return false;

      if (!(cond.Value is ulong))
        return false;

      // The unsigned value is multiplied by the sign, so Value 4 with Sign 1 stays 4, and
      // LessEqual then matches device numbers 0 to 4.
      long val=(long)(ulong)(cond.Value)*cond.Sign;

      switch (cond.Type)
      {
        case ProtocolInterface.SearchType.Equal:
          if (cond.ValueID==VALUEID_UNKNOWN_VALUE)
          {
            // FieldData is widened to long so that a negative search value compares as a number
            // below it.
            if (((long)FieldData)==val)
              return true;
          }
          else
          {
            // With a value ID, equality is decided by the field's ValueID and not by its number.
            if (this.ValueID==cond.ValueID)
              return true;
          }
          break;
        case ProtocolInterface.SearchType.Less:
          if (((long)FieldData)<val) return true;
          break;
        case ProtocolInterface.SearchType.Greater:
          if (((long)FieldData)>val) return true;
          break;
        case ProtocolInterface.SearchType.GreaterEqual:
          if (((long)FieldData)>=val) return true;
          break;
        case ProtocolInterface.SearchType.LessEqual:
          if (((long)FieldData)<=val) return true;
          break;
      }
      return false;
    } // Search     
    /////////////////////////////////////////
    public override byte[] CreateBitStream(byte[] payload)
    {
      if (!DataValid)
        return new byte[]{};

      // Writes one byte per bit, most significant first, so device 22 with Length 5 gives
      // {1,0,1,1,0}.
      byte[] retVal=new byte[Length];
      for (int i=0;i<Length;i++)
      {
        retVal[i]=(byte)((this.FieldData>>(Length-1-i))&0x01);
      }
      return retVal;
    } // CreateBitStream
    /////////////////////////////////////////
    public override byte[] GetMask(byte[] payloadMask)
    {
      if (!DataValid)
        return new byte[]{};

      // Without a mask, returns an all-zero array of Length bytes.
      if (Mask==null)
        return new byte[this.Length];

      return this.Mask;
    } // GetMask
    /////////////////////////////////////////
    public override void SetValue(byte[] Data, byte[] mask)
    {
      if (!DataValid)
        return;

      // Rebuilds the value from the low bit of each byte, stopping at the shorter of Length and
      // Data, so {1} with Length 5 gives 16 and the other bits stay 0. TheVariables.ReqID is not
      // updated here.
      this.FieldData=0x00;
      int i=0;
      for (;(i<this.Length)&&(i<Data.Length);i++)
      {
        this.FieldData|=((uint)((Data[i]&0x01))<<(this.Length-i-1));
      }
      // The loop never passes Length, so the new mask always has Length entries.
      this.Mask=new byte[Math.Max(i,this.Length)];
      SetValueGeneric(mask, i);

    } // SetValue
    /////////////////////////////////////////
    override public ulong ID
    { 
      get {return 8473285500738928890; }
    } // ID
    /////////////////////////////////////////

  }; // class Layer0Elem3Elem19Elem4Elem1
}; // namespace
