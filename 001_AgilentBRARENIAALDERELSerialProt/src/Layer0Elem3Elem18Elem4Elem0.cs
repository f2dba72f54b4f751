/*
 * Decodes a 64-bit unsigned Address field whose condition holds only when the low bit of the
 * shared Fmt value is set. Its check flags an address whose two lowest bits are not zero. It has
 * no named values, so it always shows as a number. Search compares the stored ulong directly, and
 * CreateBitStream and SetValue convert between the value and one byte per bit, most significant
 * first.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.ComponentModel;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
  public class Layer0Elem3Elem18Elem4Elem0 : Field
  {

    protected ulong FieldData = 0;

    public Layer0Elem3Elem18Elem4Elem0(Variables theVariables) : base(theVariables)
    {
      DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
    }

    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
    }

    /// <summary>
    /// Returns true only when bit 0 of Fmt is set: Fmt 3 gives 3 &amp; 1 = 1 and passes, while Fmt
    /// 2 gives 0 and fails.
    /// </summary>
    protected override bool ExecuteConditions(int DataLeft)
    {
      bool result = true;
      result &= ((TheVariables.Fmt & 0x1) == 0x1);
      return result;
    }

    /// <summary>
    /// Adds a message when either of the two lowest bits is set: 0x1004 passes, while 0x1006 has
    /// low bits 10 and is reported.
    /// </summary>
    protected override string ExecuteCheck(int DataLeft)
    {
      string result = "";
      if ((FieldData & 0x3) != 0)
        result += "Address not DWORD-aligend\n";
      return result;
    }

    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
    {
      return VALUEID_UNKNOWN_VALUE;
    }

    protected override int ExecuteLength(int DataLeft, int DataPtr)
    {
      return 64;
    }

    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
      return ExecuteMain(ref FieldData,Data,mask,ref DataPtr, ignoreBufferUnderrun, false);
    }

    public override void Save(Stream packetWriter)
    {
      // Saved under type code 226, matching Load.
      SaveGeneric(packetWriter,226,FieldData);
    }

    public override bool Load(Stream packetReader, ref short type)
    {
      return LoadGeneric(packetReader,ref type,226,ref FieldData);
    }


    public override DataTransport GetVisual()
    {
      DataTransport field = new DataTransport();
      if (DataValid == false)
      {
        field.TransportType = DataTransport.TransportTypes.Invalid;
        return field;
      }

      field.ID = ID;
      field.Name = "Address";
      field.Description = "";
      field.TransportType = DataTransport.TransportTypes.Field;
      field.Error = Error;
      field.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
      field.ValueDescription = "";

      field.ChildElems = null;
      return field;
    }

    public override string GetValue()
    {
      if (DataValid == false)
      {
        return null;
      }
      String description = "";
      switch (ValueID) 
      {
        default: break;
      }
      if (description != "")
      {
        return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + description + ")";
      }
      return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
    }

    public override string GetValue(ProtocolInterface.DisplayTypes dt)
    {
      if (DataValid == false)
      {
        return null;
      }
      return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
    }

    public override ProtocolInterface.FieldInformation GetFieldType()
    {
      ProtocolInterface.FieldInformation returnValue = new ProtocolInterface.FieldInformation ();
      returnValue.FieldType = ProtocolInterface.FieldTypes.Unsigned;
      returnValue.Variability = ProtocolInterface.FieldVariability.Constant;

      returnValue.Length = (ushort)System.Math.Max(Length, 64);

      returnValue.MinValue = 0;
      // The full 64-bit maximum; the double 2^64 has no ulong value to cast.
      returnValue.MaxValue = ulong.MaxValue;
      returnValue.SupportedDisplayTypes = 
        new ProtocolInterface.DisplayTypes[]{
        ProtocolInterface.DisplayTypes.Automatic,
        ProtocolInterface.DisplayTypes.Decimal,
        ProtocolInterface.DisplayTypes.Hex};

      return returnValue;
    }


    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Address", this);
    }
    
    /// <summary>
    /// Unlike the 8-bit message code, the comparison is unsigned with no Sign factor; cond.Value
    /// must be a ulong.
    /// </summary>
    public override bool Search(ProtocolInterface.SearchConditions cond)
    {
      if (!DataValid)
        return false;

      if (!(cond.Value is ulong))
        return false;

      switch (cond.Type)
      {
        case ProtocolInterface.SearchType.Equal: 
          if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
          {
            if (cond.ValueID == ValueID)
              return true;
          }
          else if (FieldData == (ulong)cond.Value)
            return true;
          break;
        case ProtocolInterface.SearchType.GreaterEqual: 
          if (FieldData >= (ulong)cond.Value)
            return true;
          break;
        case ProtocolInterface.SearchType.Greater: 
          if (FieldData > (ulong)cond.Value)
            return true;
          break;
        case ProtocolInterface.SearchType.LessEqual: 
          if (FieldData <= (ulong)cond.Value)
            return true;
          break;
        case ProtocolInterface.SearchType.Less: 
          if (FieldData < (ulong)cond.Value)
            return true;
          break;
      }

      return false;
    }

    /// <summary>
    /// One byte per bit, most significant first; with Length 64 the first entry is bit 63.
    /// </summary>
    public override byte[] CreateBitStream(byte[] payload)
    {
      if (!DataValid)
        return new byte[0];

      byte[] returnValue = new byte[Length];
      for (int i=0;i<Length;i++)
      {
        returnValue[i] = (byte) ((FieldData >> (Length - i - 1)) & 0x1);
      }
      return returnValue;
    }
    
    public override byte[] GetMask(byte[] payloadMask)
    {
      if (!DataValid)
        return new byte[0];

      if (Mask == null)
        return new byte[Length];
      return Mask;
    }
    
    public override void SetValue(byte[] Data, byte[] mask)
    {
      if (!DataValid)
        return;

      FieldData = 0;
      int i = 0;
      for (;(i < Length) && (i < Data.Length); i++)
        FieldData |= (((ulong)Data[i]) & 0x1) << (Length - i - 1);
      // i never exceeds Length, so the mask has Length entries.
      Mask = new byte[Math.Max(i, Length)];
      SetValueGeneric(mask, i);
    }

    /// <summary>
    /// Fixed identifier reported as DataTransport.ID by GetVisual.
    /// </summary>
    public override ulong ID
    {
      get{return 8473285500738928864;}
    }
  }
}
