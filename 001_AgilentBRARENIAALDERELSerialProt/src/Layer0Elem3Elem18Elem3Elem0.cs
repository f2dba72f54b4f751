/*
 * Handles a 64-bit field named Reserved that is kept as a byte array rather than a number. Execute
 * fills FieldData through ExecuteMain. ExecuteValue never assigns a known ID, so GetVisual and
 * GetValue show the raw text from StringFromField. Search treats the field as text, and
 * CreateBitStream and SetValue convert between the packed bytes and one byte per bit; any bits
 * beyond a multiple of 8 sit in the low end of the first byte.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.ComponentModel;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
  public class Layer0Elem3Elem18Elem3Elem0 : Field
  {

    /// <summary>
    /// Null until the field is parsed, loaded or set; SetValue allocates ceil(Length / 8) bytes,
    /// which is 8 for 64 bits.
    /// </summary>
    protected byte[] FieldData = null;

    public Layer0Elem3Elem18Elem3Elem0(Variables theVariables) : base(theVariables)
    {
      DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
    }

    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
    }

    protected override bool ExecuteConditions(int DataLeft)
    {
      return true;
    }

    protected override string ExecuteCheck(int DataLeft)
    {
      return "";
    }

    /// <summary>
    /// The field has no named values, so the ID is always unknown and no error text is added.
    /// </summary>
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
      // Saved under type code 224, which Load passes too.
      SaveGeneric(packetWriter,224,FieldData);
    }

    public override bool Load(Stream packetReader, ref short type)
    {
      return LoadGeneric(packetReader,ref type,224,ref FieldData);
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
      field.Name = "Reserved";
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
      // The switch has only a default case, so description stays empty and the plain text is
      // returned.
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
      returnValue.FieldType = ProtocolInterface.FieldTypes.Array;
      returnValue.Variability = ProtocolInterface.FieldVariability.Constant;

      returnValue.Length = (ushort)System.Math.Max(Length, 64);

      returnValue.MinValue = 0;
      // For an array field MaxValue is the size in bytes: 64 bits make 8.
      returnValue.MaxValue = 8;
      returnValue.SupportedDisplayTypes = 
        new ProtocolInterface.DisplayTypes[]{
        ProtocolInterface.DisplayTypes.Automatic,
        ProtocolInterface.DisplayTypes.Binary,
        ProtocolInterface.DisplayTypes.Hex};

      return returnValue;
    }


    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Reserved", this);
    }
    
    /// <summary>
    /// Compares the text form made with a null mask, so masked bits do not change what is matched.
    /// cond.Value must be a string. For BeginsWith, EndsWith and Contains it is used as a regular
    /// expression, so characters such as '.' or '+' act as pattern syntax rather than as literal
    /// text.
    /// </summary>
    public override bool Search(ProtocolInterface.SearchConditions cond)
    {
      if (!DataValid)
        return false;

      if (!(cond.Value is string))
        return false;

      switch (cond.Type)
      {
        case ProtocolInterface.SearchType.Equal: 
          if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
          {
            if (cond.ValueID == ValueID)
              return true;
          }
          else if (GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat) == (string)cond.Value)
            return true;
          break;
        case ProtocolInterface.SearchType.BeginsWith: 
          if (System.Text.RegularExpressions.Regex.IsMatch(GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat), "^" + (string)cond.Value))
            return true;
          break;
        case ProtocolInterface.SearchType.EndsWith: 
          if (System.Text.RegularExpressions.Regex.IsMatch(GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat), (string)cond.Value + "$"))
            return true;
          break;
        case ProtocolInterface.SearchType.Contains: 
          if (System.Text.RegularExpressions.Regex.IsMatch(GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat), (string)cond.Value))
            return true;
          break;
      }

      return false;
    }

    /// <summary>
    /// Emits one byte per bit. When Length is not a multiple of 8, the leading bits come from the
    /// low end of FieldData[0]; after that each whole byte gives 8 bits, most significant first.
    /// For Length 12, bits 3..0 of byte 0 come first, then all 8 bits of byte 1. For Length 64 the
    /// first loop does nothing and bytes 0 to 7 are unpacked in turn.
    /// </summary>
    public override byte[] CreateBitStream(byte[] payload)
    {
      if (!DataValid)
        return new byte[0];

      byte[] returnValue = new byte[Length];
      int j = 0;
      int bi = 0;
      for (int i=Length % 8 - 1;i>=0;i--,j++)
      {
        returnValue[j] = (byte)((FieldData[bi] >> i) & 0x1);
      }
      if (Length % 8 > 0)
        bi++;
      for (;bi < (int)System.Math.Ceiling(Length / 8.0);bi++)
      {
        for (int k=7;k >= 0;k--,j++)
        {
          returnValue[j] = (byte)((FieldData[bi] >> k) & 0x1);
        }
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
    
    /// <summary>
    /// Packs Data back into bytes, the reverse of CreateBitStream, using only the low bit of each
    /// entry. It reads Data[0] to Data[Length-1], so Data is expected to hold at least Length
    /// entries.
    /// </summary>
    public override void SetValue(byte[] Data, byte[] mask)
    {
      if (!DataValid)
        return;

      int len = (int)System.Math.Ceiling(Length / 8.0);
      FieldData = new byte[len];
      int i, j = 0;
      for (i=0;i < Length % 8;i++)
      {
        // Shifts the partial leading bits into byte 0 one at a time, so they end up right-aligned.
        FieldData[j] = (byte) ((FieldData[j] << 1) | ((Data[i] & 0x1) >> 0));
      }
      if (Length % 8 > 0)
        j++;
      while(j < len)
      {
        FieldData[j] = (byte) (((Data[i+0] & 0x01) << 7) |
                               ((Data[i+1] & 0x01) << 6) |
                               ((Data[i+2] & 0x01) << 5) |
                               ((Data[i+3] & 0x01) << 4) |
                               ((Data[i+4] & 0x01) << 3) |
                               ((Data[i+5] & 0x01) << 2) |
                               ((Data[i+6] & 0x01) << 1) |
                               ((Data[i+7] & 0x01) << 0));
        i += 8;
        j++;
      }
      // After both loops i equals Length (the partial bits plus 8 for each whole byte), so the
      // mask gets Length entries.
      Mask = new byte[Math.Max(i, Length)];
      SetValueGeneric(mask, i);
    }

    public override ulong ID
    {
      get{return 8473285500738928862;}
    }
  }
}
