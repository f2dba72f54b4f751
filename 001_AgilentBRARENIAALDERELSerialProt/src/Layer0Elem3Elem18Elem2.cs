/*
 * Decodes, shows, searches and rebuilds an 8-bit unsigned message code. Execute hands FieldData to
 * the base class's ExecuteMain. ExecuteValue maps the value read to one of 26 value IDs, 197 to
 * 222, and GetVisual and GetValue turn that ID back into a name when no mask entry is set.
 * GetFieldType publishes the same 26 names with their IDs, so the three tables must be kept in
 * step. The field's action also clears the shared VendorMsg flag in TheVariables, which the group
 * in Layer0Elem3Elem18Elem3 reads.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.ComponentModel;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
  public class Layer0Elem3Elem18Elem2 : Field
  {

    /// <summary>
    /// Holds the decoded bits right-aligned. SetValue fills only the low Length bits,
    /// CreateBitStream reads them, and Save and Load carry this value.
    /// </summary>
    protected uint FieldData = 0;

    public Layer0Elem3Elem18Elem2(Variables theVariables) : base(theVariables)
    {
      DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
    }

    /// <summary>
    /// Sets the shared VendorMsg flag to false for any input; the group in Layer0Elem3Elem18Elem3
    /// returns false without parsing while that flag is true.
    /// </summary>
    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
      TheVariables.VendorMsg = false;
    }

    /// <summary>
    /// Returns true for any DataLeft, so this field places no condition of its own on being parsed.
    /// </summary>
    protected override bool ExecuteConditions(int DataLeft)
    {
      return true;
    }

    /// <summary>
    /// Returns an empty string for any input, so this field adds no check message of its own.
    /// </summary>
    protected override string ExecuteCheck(int DataLeft)
    {
      return "";
    }

    /// <summary>
    /// Tests the value classes in order and returns the ID of the first whose Check accepts
    /// FieldData, so an earlier class wins if two would accept. With no match the result is
    /// VALUEID_UNKNOWN_VALUE, and unless DisableCheck is set "Invalid Value" is appended to Error,
    /// leaving any text already there in front of it.
    /// </summary>
    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
    {
      if (Layer0Elem3Elem18Elem2Value1.Check(FieldData, TheVariables))
        return 197;
      if (Layer0Elem3Elem18Elem2Value2.Check(FieldData, TheVariables))
        return 198;
      if (Layer0Elem3Elem18Elem2Value3.Check(FieldData, TheVariables))
        return 199;
      if (Layer0Elem3Elem18Elem2Value4.Check(FieldData, TheVariables))
        return 200;
      if (Layer0Elem3Elem18Elem2Value5.Check(FieldData, TheVariables))
        return 201;
      if (Layer0Elem3Elem18Elem2Value6.Check(FieldData, TheVariables))
        return 202;
      if (Layer0Elem3Elem18Elem2Value7.Check(FieldData, TheVariables))
        return 203;
      if (Layer0Elem3Elem18Elem2Value8.Check(FieldData, TheVariables))
        return 204;
      if (Layer0Elem3Elem18Elem2Value9.Check(FieldData, TheVariables))
        return 205;
      if (Layer0Elem3Elem18Elem2Value10.Check(FieldData, TheVariables))
        return 206;
      if (Layer0Elem3Elem18Elem2Value11.Check(FieldData, TheVariables))
        return 207;
      if (Layer0Elem3Elem18Elem2Value12.Check(FieldData, TheVariables))
        return 208;
      if (Layer0Elem3Elem18Elem2Value13.Check(FieldData, TheVariables))
        return 209;
      if (Layer0Elem3Elem18Elem2Value14.Check(FieldData, TheVariables))
        return 210;
      if (Layer0Elem3Elem18Elem2Value15.Check(FieldData, TheVariables))
        return 211;
      if (Layer0Elem3Elem18Elem2Value16.Check(FieldData, TheVariables))
        return 212;
      if (Layer0Elem3Elem18Elem2Value17.Check(FieldData, TheVariables))
        return 213;
      if (Layer0Elem3Elem18Elem2Value18.Check(FieldData, TheVariables))
        return 214;
      if (Layer0Elem3Elem18Elem2Value19.Check(FieldData, TheVariables))
        return 215;
      if (Layer0Elem3Elem18Elem2Value20.Check(FieldData, TheVariables))
        return 216;
      if (Layer0Elem3Elem18Elem2Value21.Check(FieldData, TheVariables))
        return 217;
      if (Layer0Elem3Elem18Elem2Value22.Check(FieldData, TheVariables))
        return 218;
      if (Layer0Elem3Elem18Elem2Value23.Check(FieldData, TheVariables))
        return 219;
      if (Layer0Elem3Elem18Elem2Value24.Check(FieldData, TheVariables))
        return 220;
      if (Layer0Elem3Elem18Elem2Value25.Check(FieldData, TheVariables))
        return 221;
      if (Layer0Elem3Elem18Elem2Value26.Check(FieldData, TheVariables))
        return 222;
      if (!DisableCheck)
      {
        Error += "Invalid Value";
      }
      return VALUEID_UNKNOWN_VALUE;
    }

    /// <summary>
    /// Fixed width of 8 bits, whatever DataLeft or DataPtr are.
    /// </summary>
    protected override int ExecuteLength(int DataLeft, int DataPtr)
    {
      return 8;
    }

    /// <summary>
    /// FieldData is passed by reference so ExecuteMain can store the bits it reads from Data
    /// directly in this field.
    /// </summary>
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
      return ExecuteMain(ref FieldData,Data,mask,ref DataPtr, ignoreBufferUnderrun, false);
    }

    public override void Save(Stream packetWriter)
    {
      // Written under type code 196, the same code Load passes, so a saved field is read back into
      // this class.
      SaveGeneric(packetWriter,196,FieldData,1);
    }

    public override bool Load(Stream packetReader, ref short type)
    {
      return LoadGeneric(packetReader,ref type,196,ref FieldData,1);
    }


    /// <summary>
    /// Builds the display record; an invalid field yields only a transport of type Invalid, with no
    /// name or value.
    /// </summary>
    public override DataTransport GetVisual()
    {
      DataTransport field = new DataTransport();
      if (DataValid == false)
      {
        field.TransportType = DataTransport.TransportTypes.Invalid;
        return field;
      }

      field.ID = ID;
      field.Name = "Message Code";
      field.Description = "";
      field.TransportType = DataTransport.TransportTypes.Field;
      field.Error = Error;
      // Numeric text first; it is replaced by the name below only when the mask and ID allow it.
      field.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
      field.ValueDescription = "";

      // Looks up the name for the ID from ExecuteValue; an unknown ID matches no case and leaves
      // ValueDescription empty.
      switch (ValueID)
      {
        case 197 : field.ValueDescription = @"Assert_INTA"; break;
        case 198 : field.ValueDescription = @"Assert_INTB"; break;
        case 199 : field.ValueDescription = @"Assert_INTC"; break;
        case 200 : field.ValueDescription = @"Assert_INTD"; break;
        case 201 : field.ValueDescription = @"Deassert_INTA"; break;
        case 202 : field.ValueDescription = @"Deassert_INTB"; break;
        case 203 : field.ValueDescription = @"Deassert_INTC"; break;
        case 204 : field.ValueDescription = @"Deassert_INTD"; break;
        case 205 : field.ValueDescription = @"PM_Active_State_Nak"; break;
        case 206 : field.ValueDescription = @"PM_PME"; break;
        case 207 : field.ValueDescription = @"PME_Turn_Off"; break;
        case 208 : field.ValueDescription = @"PME_TO_Ack"; break;
        case 209 : field.ValueDescription = @"ERR_COR"; break;
        case 210 : field.ValueDescription = @"ERR_NONFATAL"; break;
        case 211 : field.ValueDescription = @"ERR_FATAL"; break;
        case 212 : field.ValueDescription = @"Unlock"; break;
        case 213 : field.ValueDescription = @"Set_Slot_Power_Limit"; break;
        case 214 : field.ValueDescription = @"Vendor_Defined Type 0"; break;
        case 215 : field.ValueDescription = @"Vendor_Defined Type 1"; break;
        case 216 : field.ValueDescription = @"Attention_Indicator_On"; break;
        case 217 : field.ValueDescription = @"Attention_Indicator_Blink"; break;
        case 218 : field.ValueDescription = @"Attention_Indicator_Off"; break;
        case 219 : field.ValueDescription = @"Power_Indicator_On"; break;
        case 220 : field.ValueDescription = @"Power_Indicator_Blink"; break;
        case 221 : field.ValueDescription = @"Power_Indicator_Off"; break;
        case 222 : field.ValueDescription = @"Attention_Button_Pressed"; break;
      }
      
      // A name is shown only when Mask is null or every entry is zero; a single nonzero entry,
      // e.g. a mask of [0,0,1,0,0,0,0,0], keeps the numeric text from StringFromField.
      bool useValueDescription = true;
      if (Mask != null)
      {
        for(int i = 0; i < Mask.Length; ++i)
        {
          useValueDescription &= (Mask[i] == 0);
        }
      }
      if( useValueDescription  && ValueID!=VALUEID_UNKNOWN_VALUE)
      {
        field.Value = field.ValueDescription;
      }
      // Cleared after use, so the name reaches the caller only through Value.
      field.ValueDescription = "";

      field.ChildElems = null;
      return field;
    }

    /// <summary>
    /// Makes the same choice as GetVisual: the name when the mask is all zero and the ID is known,
    /// otherwise StringFromField's text in DisplayFormat.
    /// </summary>
    public override string GetValue()
    {
      if (DataValid == false)
      {
        return null;
      }
      bool useValueDescription = true;
      if (Mask != null)
      {
        for(int i = 0; i < Mask.Length; ++i)
        {
          useValueDescription &= (Mask[i] == 0);
        }
      }
      if( useValueDescription  && ValueID!=VALUEID_UNKNOWN_VALUE)
      {
        switch (ValueID)
        {
          case 197 : return @"Assert_INTA"; 
          case 198 : return @"Assert_INTB"; 
          case 199 : return @"Assert_INTC"; 
          case 200 : return @"Assert_INTD"; 
          case 201 : return @"Deassert_INTA"; 
          case 202 : return @"Deassert_INTB"; 
          case 203 : return @"Deassert_INTC"; 
          case 204 : return @"Deassert_INTD"; 
          case 205 : return @"PM_Active_State_Nak"; 
          case 206 : return @"PM_PME"; 
          case 207 : return @"PME_Turn_Off"; 
          case 208 : return @"PME_TO_Ack"; 
          case 209 : return @"ERR_COR"; 
          case 210 : return @"ERR_NONFATAL"; 
          case 211 : return @"ERR_FATAL"; 
          case 212 : return @"Unlock"; 
          case 213 : return @"Set_Slot_Power_Limit"; 
          case 214 : return @"Vendor_Defined Type 0"; 
          case 215 : return @"Vendor_Defined Type 1"; 
          case 216 : return @"Attention_Indicator_On"; 
          case 217 : return @"Attention_Indicator_Blink"; 
          case 218 : return @"Attention_Indicator_Off"; 
          case 219 : return @"Power_Indicator_On"; 
          case 220 : return @"Power_Indicator_Blink"; 
          case 221 : return @"Power_Indicator_Off"; 
          case 222 : return @"Attention_Button_Pressed"; 
          default: break;
        }
      }
      return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
    }

    /// <summary>
    /// Always gives the numeric text in the requested format, never the name.
    /// </summary>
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

      // Reports at least 8 bits even if Length is smaller.
      returnValue.Length = (ushort)System.Math.Max(Length, 8);

      returnValue.MinValue = 0;
      // 2^8 - 1 = 255, the largest 8-bit value.
      returnValue.MaxValue = ((ulong)(Math.Pow(2, 8) - 1));
        // One entry for each name in GetVisual and GetValue, 26 in all. Each pairs a name with a
        // number and with the ID that ExecuteValue returns for it, e.g. Unlock with 0 and 212.
        returnValue.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[26];

        returnValue.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("Assert_INTA",32,197,(long)returnValue.Length);

        returnValue.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("Assert_INTB",33,198,(long)returnValue.Length);

        returnValue.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("Assert_INTC",34,199,(long)returnValue.Length);

        returnValue.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("Assert_INTD",35,200,(long)returnValue.Length);

        returnValue.KnownValues[4] = new ProtocolInterface.FieldInformation.KnownValueType("Deassert_INTA",36,201,(long)returnValue.Length);

        returnValue.KnownValues[5] = new ProtocolInterface.FieldInformation.KnownValueType("Deassert_INTB",37,202,(long)returnValue.Length);

        returnValue.KnownValues[6] = new ProtocolInterface.FieldInformation.KnownValueType("Deassert_INTC",38,203,(long)returnValue.Length);

        returnValue.KnownValues[7] = new ProtocolInterface.FieldInformation.KnownValueType("Deassert_INTD",39,204,(long)returnValue.Length);

        returnValue.KnownValues[8] = new ProtocolInterface.FieldInformation.KnownValueType("PM_Active_State_Nak",20,205,(long)returnValue.Length);

        returnValue.KnownValues[9] = new ProtocolInterface.FieldInformation.KnownValueType("PM_PME",24,206,(long)returnValue.Length);

        returnValue.KnownValues[10] = new ProtocolInterface.FieldInformation.KnownValueType("PME_Turn_Off",25,207,(long)returnValue.Length);

        returnValue.KnownValues[11] = new ProtocolInterface.FieldInformation.KnownValueType("PME_TO_Ack",27,208,(long)returnValue.Length);

        returnValue.KnownValues[12] = new ProtocolInterface.FieldInformation.KnownValueType("ERR_COR",48,209,(long)returnValue.Length);

        returnValue.KnownValues[13] = new ProtocolInterface.FieldInformation.KnownValueType("ERR_NONFATAL",49,210,(long)returnValue.Length);

        returnValue.KnownValues[14] = new ProtocolInterface.FieldInformation.KnownValueType("ERR_FATAL",51,211,(long)returnValue.Length);

        returnValue.KnownValues[15] = new ProtocolInterface.FieldInformation.KnownValueType("Unlock",0,212,(long)returnValue.Length);

        returnValue.KnownValues[16] = new ProtocolInterface.FieldInformation.KnownValueType("Set_Slot_Power_Limit",80,213,(long)returnValue.Length);

        returnValue.KnownValues[17] = new ProtocolInterface.FieldInformation.KnownValueType("Vendor_Defined Type 0",126,214,(long)returnValue.Length);

        returnValue.KnownValues[18] = new ProtocolInterface.FieldInformation.KnownValueType("Vendor_Defined Type 1",127,215,(long)returnValue.Length);

        returnValue.KnownValues[19] = new ProtocolInterface.FieldInformation.KnownValueType("Attention_Indicator_On",65,216,(long)returnValue.Length);

        returnValue.KnownValues[20] = new ProtocolInterface.FieldInformation.KnownValueType("Attention_Indicator_Blink",67,217,(long)returnValue.Length);

        returnValue.KnownValues[21] = new ProtocolInterface.FieldInformation.KnownValueType("Attention_Indicator_Off",64,218,(long)returnValue.Length);

        returnValue.KnownValues[22] = new ProtocolInterface.FieldInformation.KnownValueType("Power_Indicator_On",69,219,(long)returnValue.Length);

        returnValue.KnownValues[23] = new ProtocolInterface.FieldInformation.KnownValueType("Power_Indicator_Blink",71,220,(long)returnValue.Length);

        returnValue.KnownValues[24] = new ProtocolInterface.FieldInformation.KnownValueType("Power_Indicator_Off",68,221,(long)returnValue.Length);

        returnValue.KnownValues[25] = new ProtocolInterface.FieldInformation.KnownValueType("Attention_Button_Pressed",72,222,(long)returnValue.Length);
      returnValue.SupportedDisplayTypes = 
        new ProtocolInterface.DisplayTypes[]{
        ProtocolInterface.DisplayTypes.Automatic,
        ProtocolInterface.DisplayTypes.Decimal,
        ProtocolInterface.DisplayTypes.Hex};

      return returnValue;
    }


    /// <summary>
    /// Registers this field under "Message Code", the same text GetVisual shows as its name.
    /// </summary>
    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Message Code", this);
    }
    
    /// <summary>
    /// Numeric search; if cond.Value is not a ulong, nothing matches.
    /// </summary>
    public override bool Search(ProtocolInterface.SearchConditions cond)
    {
      if (!DataValid)
        return false;

      if (!(cond.Value is ulong))
        return false;

      // The ulong is cast to Int64 and multiplied by cond.Sign. A value of 5 with Sign -1 becomes
      // -5, and since FieldData as a uint is never negative, it then satisfies Greater and
      // GreaterEqual.
      Int64 val = (Int64)(ulong)cond.Value * cond.Sign;
      switch (cond.Type)
      {
        case ProtocolInterface.SearchType.Equal: 
          // A known ValueID takes precedence: the match is made on the decoded ID and the numeric
          // value is ignored.
          if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
          {
            if (cond.ValueID == ValueID)
              return true;
          }
          else if ((Int64)FieldData == val)
            return true;
          break;
        case ProtocolInterface.SearchType.GreaterEqual: 
          if ((Int64)FieldData >= val)
            return true;
          break;
        case ProtocolInterface.SearchType.Greater: 
          if ((Int64)FieldData > val)
            return true;
          break;
        case ProtocolInterface.SearchType.LessEqual: 
          if ((Int64)FieldData <= val)
            return true;
          break;
        case ProtocolInterface.SearchType.Less: 
          if ((Int64)FieldData < val)
            return true;
          break;
      }

      return false;
    }

    /// <summary>
    /// Unpacks FieldData into one byte per bit, most significant first. With Length 8 and FieldData
    /// 32 the result is [0,0,1,0,0,0,0,0]. An invalid field gives an empty array.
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

      // With no mask set, no bit is masked, so an all-zero array of Length entries is returned.
      if (Mask == null)
        return new byte[Length];
      return Mask;
    }
    
    /// <summary>
    /// Reverses CreateBitStream: only the low bit of each Data entry counts, entry i lands at bit
    /// Length-i-1, and reading stops at the shorter of Length and Data. Three Data entries for an
    /// 8-bit field fill bits 7, 6 and 5 and leave the rest zero.
    /// </summary>
    public override void SetValue(byte[] Data, byte[] mask)
    {
      if (!DataValid)
        return;

      FieldData = 0;
      int i = 0;
      for (;(i < Length) && (i < Data.Length); i++)
        FieldData |= ((uint)(Data[i] & 0x1)) << (Length - i - 1);
      // i never exceeds Length, so the new mask always has Length entries; SetValueGeneric then
      // receives the number of bits actually taken.
      Mask = new byte[Math.Max(i, Length)];
      SetValueGeneric(mask, i);
    }

    /// <summary>
    /// Fixed identifier that GetVisual copies into DataTransport.ID.
    /// </summary>
    public override ulong ID
    {
      get{return 8473285500738928834;}
    }
  }
}
