/*
 * Decodes a 12-bit unsigned field shown as "Byte Count" and keeps it in an int, storing a decoded
 * zero as 4096 so every later reader of FieldData sees 4096 instead of 0. Execute passes FieldData
 * to the base ExecuteMain along with the fixed width of 12 and the action hook. Save and Load keep
 * the value under record tag 249. The other methods format, search, re-encode or overwrite that
 * one stored value, and each returns empty, null or false, or does nothing, while DataValid is
 * false.
 */
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
  using System;
  //////////////////////////////////////////////
  public class Layer0Elem3Elem19Elem3 : Field
  {
    /////////////////////////////////////////
    protected int FieldData = 0;
    /////////////////////////////////////////
    public Layer0Elem3Elem19Elem3(Variables theVariables) : base(theVariables)
    {
      this.DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
    }
    /////////////////////////////////////////
    override protected void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
      // A value of 0 is stored as 4096, while any value from 1 to 4095 is kept as decoded, so
      // display, search and Save all see 4096 for a decoded zero.
      if (FieldData==0)
      {
        FieldData=4096;
      }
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
      // The width is fixed at 12 bits whatever data remains, and GetFieldType reports at least
      // this width.
      return 12;
    } // ExecuteLength
    /////////////////////////////////////////
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
      return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
    } // Execute
    /////////////////////////////////////////
    public override void Save(System.IO.Stream packetWriter)
    {
    // Tag 249 and the size argument 2 must match those in Load, or a saved record will not be read
    // back into this field.
    SaveGeneric(packetWriter, 249, this.FieldData, 2);
    }

    /////////////////////////////////////////
    public override bool Load(System.IO.Stream packetReader, ref short type)
    {
    return LoadGeneric(packetReader, ref type, 249, ref this.FieldData, 2);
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
      retVal.Name="Byte Count";
      retVal.Description="";
      retVal.TransportType=DataTransport.TransportTypes.Field;
      retVal.Error=Error;
      // Formats the stored value, so a decoded zero is shown as 4096.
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
      retVal.FieldType=ProtocolInterface.FieldTypes.Signed;
      retVal.Variability=ProtocolInterface.FieldVariability.Dependent;

      // Reports at least 12 bits even when Length is smaller.
      retVal.Length = Math.Max((ushort)Length,(ushort)12);

      // The range is the unsigned 12 bits, 0 to 4095, so the 4096 stored for a decoded zero lies
      // outside it.
      retVal.MinValue=(long)0;
      retVal.MaxValue=
        (ulong)(Math.Pow(2,12))-1;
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
      ElementList.Add("Byte Count",this);
    } // FillElementList
    /////////////////////////////////////////
    public override bool Search(ProtocolInterface.SearchConditions cond)
    {
      if (!DataValid)
        return false;

      if (!(cond.Value is ulong))
        return false;

      // The search value arrives unsigned with a separate sign, so Value 5 with Sign -1 gives -5,
      // and every stored count then matches Greater.
      long val=(long)(ulong)(cond.Value)*cond.Sign;

      switch (cond.Type)
      {
        case ProtocolInterface.SearchType.Equal:
          // Without a value ID the comparison is numeric, so a search for Equal 0 does not match a
          // decoded zero, because that zero is stored as 4096.
          if (cond.ValueID==VALUEID_UNKNOWN_VALUE)
          {
            if (FieldData==val)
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
          if (FieldData<val) return true;
          break;
        case ProtocolInterface.SearchType.Greater:
          if (FieldData>val) return true;
          break;
        case ProtocolInterface.SearchType.GreaterEqual:
          if (FieldData>=val) return true;
          break;
        case ProtocolInterface.SearchType.LessEqual:
          if (FieldData<=val) return true;
          break;
      }
      return false;
    } // Search     
    /////////////////////////////////////////
    public override byte[] CreateBitStream(byte[] payload)
    {
      if (!DataValid)
        return new byte[]{};

      // Writes one output byte per bit, most significant first. With a Length of 12, a stored 4096
      // has no bits in the low 12 positions, so it re-encodes as twelve zeros, the same as the
      // wire value it came from.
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

      // Rebuilds the value from the low bit of each input byte, most significant first, stopping
      // at the shorter of Length and Data. With Length 12 and Data {1,0,1} the result is 0xA00 and
      // the remaining bits stay 0. No zero-to-4096 substitution is made here.
      this.FieldData=0x00;
      int i=0;
      for (;(i<this.Length)&&(i<Data.Length);i++)
      {
        this.FieldData|=((Data[i]&0x01)<<(this.Length-i-1));
      }
      // The loop never passes Length, so the new mask always has Length entries.
      this.Mask=new byte[Math.Max(i,this.Length)];
      SetValueGeneric(mask, i);

    } // SetValue
    /////////////////////////////////////////
    override public ulong ID
    { 
      get {return 8473285500738928887; }
    } // ID
    /////////////////////////////////////////

  }; // class Layer0Elem3Elem19Elem3

}; // namespace
