/*
 * Decodes a small bit-packed header with two groups of fields that share one Variables object. The
 * first group runs three elements. Two of them are a 5-bit Type field and a 3-bit Virtual Channel
 * field, and both are read only when TheVariables.VCField is set. The Type field's actions write
 * PacketType and DLLPType into Variables. The second group reads a 12-bit Reserved field and a
 * 12-bit Sequence Number, but only when DLLPType is 0x00 or 0x10, so its outcome depends on what
 * Type wrote earlier. Each field can also show its value as text, match search conditions, save
 * and load itself, and convert FieldData to and from an array of one bit per byte.
 */
using System;
using System.IO;
using static Agilent.BRARENIA.GlobalFunctions;
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
    //************************************************************************
    /// Simple Field: 'Type'
    public class Layer0Elem2Elem0Elem1 : Field
    {
        /// <summary>
        /// Raw 5-bit Type value. Execute fills it by reference and SetValue rewrites it. The
        /// display, search, save and encode paths all read it.
        /// </summary>
        protected uint FieldData = 0;

      public Layer0Elem2Elem0Elem1(Variables theVariables ) : base(theVariables)
      {
         // Hex is only the default. GetValue(dt) formats in any requested type without changing
         // this setting.
         DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
         
      }

      /// <summary>
      /// Publishes this field's result into the shared Variables so later elements can branch on
      /// it. PacketType is fixed at 0xe, and DLLPType is Type times 8. For example, Type 2 gives 16
      /// (0x10) and Type 0 gives 0, and these are the two values Layer0Elem2Elem1.Execute accepts.
      /// The largest 5-bit value, 31, gives 248, so the byte cast keeps the whole product.
      /// </summary>
      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
         TheVariables.PacketType = 0xe;
         TheVariables.DLLPType = (byte)(FieldData * 8);
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
        // Type and Virtual Channel test the same VCField flag, so they are present or absent
        // together. With the flag clear this returns false.
        bool cond = true;
        cond &= TheVariables.VCField;
        return cond;
      }

    // execute check field values for this Field
    protected override string ExecuteCheck(int DataLeft)
      {
         return "";
      }

    // execute known value list for this field
    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
      {
      
         // The checks run in order and the first match decides the ID. IDs 100 to 108 are the same
         // numbers that GetVisual, GetValue and GetFieldType turn into names, so adding or
         // renumbering a value means changing all four places together.
         if (Layer0Elem2Elem0Elem1Value1.Check(FieldData, TheVariables))
         {
            return 100;
         }
         else if (Layer0Elem2Elem0Elem1Value2.Check (FieldData, TheVariables))
         {
            return 101;
         }
         else if (Layer0Elem2Elem0Elem1Value3.Check (FieldData, TheVariables))
         {
            return 102;
         }
         else if (Layer0Elem2Elem0Elem1Value4.Check (FieldData, TheVariables))
         {
            return 103;
         }
         else if (Layer0Elem2Elem0Elem1Value5.Check (FieldData, TheVariables))
         {
            return 104;
         }
         else if (Layer0Elem2Elem0Elem1Value6.Check (FieldData, TheVariables))
         {
            return 105;
         }
         else if (Layer0Elem2Elem0Elem1Value7.Check (FieldData, TheVariables))
         {
            return 106;
         }
         else if (Layer0Elem2Elem0Elem1Value8.Check (FieldData, TheVariables))
         {
            return 107;
         }
         else if (Layer0Elem2Elem0Elem1Value9.Check (FieldData, TheVariables))
         {
            return 108;
         }
         else if (!DisableCheck)
         {
            // With checking enabled, an unmatched value appends to the caller's Error text and
            // returns the unknown ID. With DisableCheck set, the same ID comes back but Error is
            // left as it was.
            Error += "Invalid Value";
            return VALUEID_UNKNOWN_VALUE;
         }
         else
         {
            return VALUEID_UNKNOWN_VALUE;
         }
      }

      // length calculation
      protected override int ExecuteLength(int DataLeft, int DataPtr)
      {
         // The width is a fixed 5 bits whatever DataLeft and DataPtr are. This matches the 2^5 - 1
         // = 31 maximum reported by GetFieldType.
         return 5;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         // FieldData is passed by ref, so the shared ExecuteMain routine writes straight into this
         // field's storage.
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Saves with tag 99 and width argument 1. Load below uses the same tag and width, and the
        // two must stay paired so a saved record reads back into this field.
        SaveGeneric(packetWriter, 99, FieldData, 1);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          // Fills FieldData through the ref and returns whatever LoadGeneric reports.
          return LoadGeneric(packetReader, ref type, 99, ref FieldData, 1);

      }

    // visual representation
    public override DataTransport GetVisual()
      {
      DataTransport info = new DataTransport();
      // An invalid field yields a transport with only TransportType set, so callers must check
      // that before reading ID, Name or Value.
      if (!DataValid)
      {
         info.TransportType = DataTransport.TransportTypes.Invalid;
      }
      else
      {
         info.ID = ID;
         info.Name = "Type";
         info.Description = "";
         info.TransportType = DataTransport.TransportTypes.Field;
         info.Error = Error;
         // Value starts as the formatted number. The switch below picks a name for a known ID, and
         // that name replaces Value only in the unmasked case tested after it.
         info.Value = StringFromField(FieldData, Length, Mask, DisplayFormat);
         info.ValueDescription = "";
         switch (ValueID)
         {
            case 100:
            info.ValueDescription = "InitFC1-P";
            break;
            case 101:
            info.ValueDescription = "InitFC1-NP";
            break;
            case 102:
            info.ValueDescription = "InitFC1-Cpl";
            break;
            case 103:
            info.ValueDescription = "InitFC2-P";
            break;
            case 104:
            info.ValueDescription = "InitFC2-NP";
            break;
            case 105:
            info.ValueDescription = "InitFC2-Cpl";
            break;
            case 106:
            info.ValueDescription = "UpdateFC-P";
            break;
            case 107:
            info.ValueDescription = "UpdateFC-NP";
            break;
            case 108:
            info.ValueDescription = "UpdateFC-Cpl";
            break;
            default:
            break;
         }
         // isMask0 is true when Mask is null or every byte in it is zero. Example: Mask
         // {0,0,0,0,0} with ValueID 101 shows "InitFC1-NP" as Value, while a single nonzero mask
         // byte keeps the formatted number.
         bool isMask0 = true;
         if (Mask != null)
         {
         for (int i = 0; i < Mask.Length; i++)
            isMask0 = isMask0 && (Mask[i] == 0);
         }
         if (isMask0 && ValueID != VALUEID_UNKNOWN_VALUE)
         {
         info.Value = info.ValueDescription;
         }
         // The name has either moved into Value or been dropped, so for a valid field
         // ValueDescription always ends empty.
         info.ValueDescription = "";
         info.ChildElems = null;
         }
         return info;
      }
      
      // value only visual
      public override string GetValue()
      {
      if (DataValid)
      {
         // Uses the same rule as GetVisual. A name is returned only when no mask byte is nonzero
         // and the ID matched a known entry. Otherwise the StringFromField text is returned, and
         // null is returned when the data is invalid.
         bool isMask0 = true;
         if (Mask != null)
         {
         for (int i = 0; i < Mask.Length; i++)
            isMask0 = isMask0 && (Mask[i] == 0);
         }
         if (isMask0 && ValueID != VALUEID_UNKNOWN_VALUE)
         {
         switch (ValueID )
            {
               case 100:
               return "InitFC1-P";
               case 101:
               return "InitFC1-NP";
               case 102:
               return "InitFC1-Cpl";
               case 103:
               return "InitFC2-P";
               case 104:
               return "InitFC2-NP";
               case 105:
               return "InitFC2-Cpl";
               case 106:
               return "UpdateFC-P";
               case 107:
               return "UpdateFC-NP";
               case 108:
               return "UpdateFC-Cpl";
               default:
               break;
            }
         }
         return StringFromField(FieldData, Length, Mask, DisplayFormat);
      }
      return null;
      }

      // value only visual with known display format
      public override string GetValue(ProtocolInterface.DisplayTypes dt)
      {
      // Ignores known-value names and DisplayFormat, and formats the raw bits in the requested
      // type. Returns null when the data is invalid.
      if (DataValid)
         return StringFromField(FieldData, Length, Mask, dt);
      return null;
      }

      // get information about the field
      public override ProtocolInterface.FieldInformation GetFieldType()
      {
      ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
      info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
      info.Variability = ProtocolInterface.FieldVariability.Constant;
      // Reports at least 5 even before a decode has set Length. For example, a Length of 0 still
      // reports 5.
      info.Length = (ushort)Math.Max(Length, 5);
      info.MinValue = 0;
      // 2^5 - 1 = 31, the largest value five bits hold. MinValue is 0 because the field is
      // reported as unsigned.
      info.MaxValue = (ulong)Math.Pow(2.0, 5.0) -1;
      info.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[9];
      // Each entry pairs a name, a raw value and the ID from ExecuteValue. The name and ID pairs
      // here must stay in step with the switches in GetVisual and GetValue.
      info.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("InitFC1-P", 0x8, 100, info.Length);
      info.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("InitFC1-NP", 0xA, 101, info.Length);
      info.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("InitFC1-Cpl", 0xC, 102, info.Length);
      info.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("InitFC2-P", 0x18, 103, info.Length);
      info.KnownValues[4] = new ProtocolInterface.FieldInformation.KnownValueType("InitFC2-NP", 0x1A, 104, info.Length);
      info.KnownValues[5] = new ProtocolInterface.FieldInformation.KnownValueType("InitFC2-Cpl", 0x1C, 105, info.Length);
      info.KnownValues[6] = new ProtocolInterface.FieldInformation.KnownValueType("UpdateFC-P", 0x10, 106, info.Length);
      info.KnownValues[7] = new ProtocolInterface.FieldInformation.KnownValueType("UpdateFC-NP", 0x12, 107, info.Length);
      info.KnownValues[8] = new ProtocolInterface.FieldInformation.KnownValueType("UpdateFC-Cpl", 0x14, 108, info.Length);
      // Only slots 1 and 2 are assigned, to Binary and Hex. Slot 0 keeps the enum's default value.
      ProtocolInterface.DisplayTypes[] displayTypes = new ProtocolInterface.DisplayTypes[3];
      displayTypes[1] = ProtocolInterface.DisplayTypes.Binary;
      displayTypes[2] = ProtocolInterface.DisplayTypes.Hex;
      info.SupportedDisplayTypes = displayTypes;
      return info;
      }

      // add the name of the field to the search tree
      public override void FillElementList(ObjectHashTable ElementList)
      {
         // Registered under the same string that GetVisual reports as Name.
         ElementList.Add("Type", this);
      }

      // compares with the field data
      public override bool Search(ProtocolInterface.SearchConditions cond)
      {
      if (!DataValid)
         return false;
      // The search value must be a boxed ulong. Any other boxed type makes the search return false
      // rather than being converted.
      if (!(cond.Value is ulong))
         return false;
      // Sign is the search value's sign. A value of 5 with Sign -1 compares against -5.
      long searchValue = (long)(ulong)cond.Value * cond.Sign;
      switch (cond.Type)
         {
         case ProtocolInterface.SearchType.Equal:
            // For Equal, a set cond.ValueID compares known-value IDs and ignores the number
            // altogether. For example, ValueID 106 matches any decode identified as UpdateFC-P.
            // Only when cond.ValueID is the unknown ID does the comparison fall back to FieldData
            // against the signed search value.
            if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
            {
            if (cond.ValueID == ValueID)
                  return true;
            }
            else
            {
            if ((long) FieldData == searchValue)
               return true;
            }
            break;
         case ProtocolInterface.SearchType.LessEqual:
            if ((long) FieldData <= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Less:
            if ((long) FieldData < searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.GreaterEqual:
            if ((long) FieldData >= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Greater:
            if ((long) FieldData > searchValue)
               return true;
            break;
         }
         // Reached when a comparison fails, and also for any SearchType not handled in the switch.
         return false;
      }
    
    //Encode
    public override byte[] CreateBitStream(byte[] payload)
    {
        if (!DataValid)
            return new byte[0];  //invalid field returns an empty bit stream
        int i;
        // Builds one byte per bit, most significant bit first. Example: Length 5 and FieldData
        // 0x1A (binary 11010) give {1,1,0,1,0}. SetValue performs the reverse.
        byte[] bitstream = new byte[Length];
        for (i = 0; i < Length; i++)
        {
            bitstream[i] = (byte)((FieldData >> (Length - i-1)) & 1);   //Reverted order of bits!!!!
        }
        return bitstream;
    }

    public override byte[] GetMask(byte[] payloadMask)
    {
        if (!DataValid)
            return new byte[0];

        // Without a stored mask, returns a new all-zero array of Length bytes. Otherwise returns
        // the field's own Mask array rather than a copy, so a caller that writes into it changes
        // this field's mask.
        if (Mask == null)
                return new byte[Length];
        else
            return Mask;
        
    }

    public override void SetValue(byte[] Data, byte[] mask)
    {
        if (!DataValid)
        return;
        // Clearing first means any bits not supplied stay zero. Example: Length 5 and Data {1,1}
        // give binary 11000 = 24. Only the low bit of each Data byte is used.
        FieldData = 0;
        int i;
        for (i = 0; ((i < Length) && (i < Data.Length)); i++)
            FieldData |= ((uint)((Data[i] & 1) << (Length - i - 1)));       //Invert order of bits

        // i counts the bits actually read and never exceeds Length, so the new Mask is Length
        // bytes long. SetValueGeneric then receives the caller's mask and that count.
        Mask = new byte[Math.Max(i, Length)];
        SetValueGeneric(mask, i);

    }

    // determine the unique ID of the field
      public override ulong ID
      {
      get
         {
         // A fixed identifier for this field. It differs from every other ID and Typ constant in
         // this file.
         return 8473285500738928731ul;
         }
      }
      
   }
    //************************************************************************
    /// Simple Field: 'Virtual Channel'
    public class Layer0Elem2Elem0Elem2 : Field
    {
        /// <summary>
        /// Raw 3-bit channel number. This field has no named values, so it is only shown and
        /// searched as a number.
        /// </summary>
        protected uint FieldData = 0;

      public Layer0Elem2Elem0Elem2(Variables theVariables ) : base(theVariables)
      {
         DisplayFormat = ProtocolInterface.DisplayTypes.Binary;
         
      }

      /// <summary>
      /// Writes nothing to Variables. Within this group, only the Type field sets PacketType and
      /// DLLPType.
      /// </summary>
      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
        bool cond = true;
        // Tests the same VCField flag as Type, so the two fields appear together.
        cond &= TheVariables.VCField;
        return cond;
      }

    // execute check field values for this Field
    protected override string ExecuteCheck(int DataLeft)
      {
      return "";
      }

    // execute known value list for this field
    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
      {
         // No known values are listed, so every decode gets the unknown ID whether or not
         // DisableCheck is set. Nothing is ever appended to Error.
         return VALUEID_UNKNOWN_VALUE;   
      }

      // length calculation
      protected override int ExecuteLength(int DataLeft, int DataPtr)
      {
         // A fixed 3-bit width, which gives the 2^3 - 1 = 7 maximum in GetFieldType.
         return 3;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Tag 109 with width argument 1, paired with the same tag and width in Load.
        SaveGeneric(packetWriter, 109, FieldData, 1);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          return LoadGeneric(packetReader, ref type, 109, ref FieldData, 1);

      }

    // visual representation
    public override DataTransport GetVisual()
      {
      DataTransport info = new DataTransport();
      if (!DataValid)
      {
         info.TransportType = DataTransport.TransportTypes.Invalid;
      }
      else
      {
         info.ID = ID;
         info.Name = "Virtual Channel";
         info.Description = "";
         info.TransportType = DataTransport.TransportTypes.Field;
         info.Error = Error;
         info.Value = StringFromField(FieldData, Length, Mask, DisplayFormat);
         info.ValueDescription = "";
         info.ChildElems = null;
         }
         return info;
      }
      
      // value only visual
      public override string GetValue()
      {
      if (DataValid)
      {
      
         // The switch has only a default case, so tmp stays empty and the plain StringFromField
         // text is what gets returned.
         string tmp = "";
            switch (ValueID )
            {
            default:
            break;
            }
         if (tmp != "")
            return StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + tmp + ")";
         else
            return StringFromField(FieldData, Length, Mask, DisplayFormat);
      }
      return null;
      }

      // value only visual with known display format
      public override string GetValue(ProtocolInterface.DisplayTypes dt)
      {
      if (DataValid)
         return StringFromField(FieldData, Length, Mask, dt);
      return null;
      }

      // get information about the field
      public override ProtocolInterface.FieldInformation GetFieldType()
      {
      ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
      info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
      info.Variability = ProtocolInterface.FieldVariability.Variable;
      // Reports at least 3 bits even when Length has not been set yet.
      info.Length = (ushort)Math.Max(Length, 3);
      info.MinValue = 0;
      info.MaxValue = (ulong)Math.Pow(2.0, 3.0) -1;
      ProtocolInterface.DisplayTypes[] displayTypes = new ProtocolInterface.DisplayTypes[3];
      displayTypes[1] = ProtocolInterface.DisplayTypes.Binary;
      displayTypes[2] = ProtocolInterface.DisplayTypes.Hex;
      info.SupportedDisplayTypes = displayTypes;
      return info;
      }

      // add the name of the field to the search tree
      public override void FillElementList(ObjectHashTable ElementList)
      {
         ElementList.Add("Virtual Channel", this);
      }

      // compares with the field data
      public override bool Search(ProtocolInterface.SearchConditions cond)
      {
      if (!DataValid)
         return false;
      if (!(cond.Value is ulong))
         return false;
      // Sign is the search value's sign. A value of 5 with Sign -1 compares against -5.
      long searchValue = (long)(ulong)cond.Value * cond.Sign;
      switch (cond.Type)
         {
         case ProtocolInterface.SearchType.Equal:
            // Equal with a set cond.ValueID compares IDs. Because this field's ID is always the
            // unknown one, callers match channel numbers by passing the unknown ID and a numeric
            // value.
            if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
            {
            if (cond.ValueID == ValueID)
                  return true;
            }
            else
            {
            if ((long) FieldData == searchValue)
               return true;
            }
            break;
         case ProtocolInterface.SearchType.LessEqual:
            if ((long) FieldData <= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Less:
            if ((long) FieldData < searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.GreaterEqual:
            if ((long) FieldData >= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Greater:
            if ((long) FieldData > searchValue)
               return true;
            break;
         }
         return false;
      }
    //Encode
    public override byte[] CreateBitStream(byte[] payload)
    {
        if (!DataValid)
            return new byte[0];  //invalid field returns an empty bit stream
        int i;
        byte[] bitstream = new byte[Length];
        for (i = 0; i < Length; i++)
        {
            // Example: Length 3 and FieldData 6 (binary 110) give {1,1,0}.
            bitstream[i] = (byte)((FieldData >> (Length - i-1)) & 1);   //Reverted order of bits!!!!
        }
        return bitstream;
    }

    public override byte[] GetMask(byte[] payloadMask)
    {
        if (!DataValid)
            return new byte[0];

        // The same rule as the Type field: a new zero array when there is no mask, otherwise the
        // live Mask array itself.
        if (Mask == null)
                return new byte[Length];
        else
            return Mask;
        
    }

    public override void SetValue(byte[] Data, byte[] mask)
    {
        if (!DataValid)
        return;
        FieldData = 0;
        int i;
        // Example: Length 3 and Data {1,0,1} give 5. Data {0,1} gives binary 010 = 2, because the
        // missing last bit stays zero.
        for (i = 0; ((i < Length) && (i < Data.Length)); i++)
            FieldData |= ((uint)((Data[i] & 1) << (Length - i - 1)));       //Invert order of bits

        Mask = new byte[Math.Max(i, Length)];
        SetValueGeneric(mask, i);

    }

    // determine the unique ID of the field
      public override ulong ID
      {
      get
         {
         // A fixed identifier for the Virtual Channel field.
         return 8473285500738928748ul;
         }
      }
      
   }
    /// <summary>
    /// Holds a fixed list of three elements, built once in the constructor. All of them share the
    /// Variables instance passed in, so a value one element writes is visible to the others and to
    /// later groups. Elems[1] is the Type field and Elems[2] is the Virtual Channel field.
    /// </summary>
    public class Layer0Elem2Elem0 : Group
    {
        public Layer0Elem2Elem0(Variables theVariables)  : base(theVariables)
        {

            // Typ is a fixed constant for this group, separate from the field IDs.
            Typ = 8473285500738928730ul;
            Elems = new Element[3];
            // The array order is the order the elements are executed against the data, so
            // reordering these lines changes which bits each field reads.
            Elems[0] = new Layer0Elem2Elem0Elem0(theVariables);
            Elems[1] = new Layer0Elem2Elem0Elem1(theVariables);
            Elems[2] = new Layer0Elem2Elem0Elem2(theVariables);
        }

        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            // Runs the elements in array order and passes the same DataPtr by ref, so each element
            // continues from wherever the previous one left it. The loop stops at the first
            // element whose Execute returns true and returns true, skipping the rest. It returns
            // false only when every element returns false.
            foreach(Element e in Elems)
            {
                if (e.Execute(Data,mask,ref DataPtr, ignoreBufferUnderrun))
                    return true;
            }
            return false;
        }

    }
    //************************************************************************
    /// Simple Field: 'Reserved'
    public class Layer0Elem2Elem1Elem0 : Field
    {
        /// <summary>
        /// Signed int because the field is reported as FieldTypes.Signed; the check below expects 0.
        /// </summary>
        protected int FieldData = 0;

      /// <summary>
      /// A 12-bit field that defaults to hex display. The value is reported as signed in
      /// GetFieldType.
      /// </summary>
      public Layer0Elem2Elem1Elem0(Variables theVariables ) : base(theVariables)
      {
         DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
         
      }

      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
        // No condition of its own, unlike Type and Virtual Channel. Whether it runs at all is
        // decided by Layer0Elem2Elem1.Execute.
        return true;
      }

    // execute check field values for this Field
    protected override string ExecuteCheck(int DataLeft)
      {
         string Error = "";
         // Any nonzero value produces "Reserved not 0" with a trailing newline, for example
         // FieldData 0x001. An empty string means the check passed.
         if (FieldData != 0)
         {
            Error += "Reserved not 0\n";
         }
         return Error;
      }

    // execute known value list for this field
    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
      {
         return VALUEID_UNKNOWN_VALUE;   
      }

      // length calculation
      protected override int ExecuteLength(int DataLeft, int DataPtr)
      {
         // A fixed 12-bit width.
         return 12;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Tag 111 with width argument 2, against 1 for the 5-bit and 3-bit fields. Load must use
        // the same pair.
        SaveGeneric(packetWriter, 111, FieldData, 2);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          return LoadGeneric(packetReader, ref type, 111, ref FieldData, 2);

      }

    // visual representation
    public override DataTransport GetVisual()
      {
      DataTransport info = new DataTransport();
      if (!DataValid)
      {
         info.TransportType = DataTransport.TransportTypes.Invalid;
      }
      else
      {
         info.ID = ID;
         info.Name = "Reserved";
         info.Description = "";
         info.TransportType = DataTransport.TransportTypes.Field;
         info.Error = Error;
         info.Value = StringFromField(FieldData, Length, Mask, DisplayFormat);
         info.ValueDescription = "";
         info.ChildElems = null;
         }
         return info;
      }
      
      // value only visual
      public override string GetValue()
      {
      if (DataValid)
      {
      
         string tmp = "";
            switch (ValueID )
            {
            default:
            break;
            }
         if (tmp != "")
            return StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + tmp + ")";
         else
            return StringFromField(FieldData, Length, Mask, DisplayFormat);
      }
      return null;
      }

      // value only visual with known display format
      public override string GetValue(ProtocolInterface.DisplayTypes dt)
      {
      if (DataValid)
         return StringFromField(FieldData, Length, Mask, dt);
      return null;
      }

      // get information about the field
      public override ProtocolInterface.FieldInformation GetFieldType()
      {
      ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
      info.FieldType = ProtocolInterface.FieldTypes.Signed;
      info.Variability = ProtocolInterface.FieldVariability.Variable;
      info.Length = (ushort)Math.Max(Length, 12);
      // -(2^11) = -2048 and 2^11 - 1 = 2047, which is the range of a 12-bit two's-complement
      // value.
      info.MinValue = -(long)System.Math.Pow(2.0, 11.0);
      info.MaxValue = (ulong)Math.Pow(2.0, 11.0) -1;
      ProtocolInterface.DisplayTypes[] displayTypes = new ProtocolInterface.DisplayTypes[3];
      displayTypes[1] = ProtocolInterface.DisplayTypes.Binary;
      displayTypes[2] = ProtocolInterface.DisplayTypes.Hex;
      info.SupportedDisplayTypes = displayTypes;
      return info;
      }

      // add the name of the field to the search tree
      public override void FillElementList(ObjectHashTable ElementList)
      {
         ElementList.Add("Reserved", this);
      }

      // compares with the field data
      public override bool Search(ProtocolInterface.SearchConditions cond)
      {
      if (!DataValid)
         return false;
      if (!(cond.Value is ulong))
         return false;
      // Sign is the search value's sign, so negative search values can match this signed field.
      long searchValue = (long)(ulong)cond.Value * cond.Sign;
      switch (cond.Type)
         {
         case ProtocolInterface.SearchType.Equal:
            // Reserved has no named values, so a set cond.ValueID is compared against the unknown
            // ID this field always gets.
            if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
            {
            if (cond.ValueID == ValueID)
                  return true;
            }
            else
            {
            if ((long) FieldData == searchValue)
               return true;
            }
            break;
         case ProtocolInterface.SearchType.LessEqual:
            if ((long) FieldData <= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Less:
            if ((long) FieldData < searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.GreaterEqual:
            if ((long) FieldData >= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Greater:
            if ((long) FieldData > searchValue)
               return true;
            break;
         }
         return false;
      }
    //Encode
    public override byte[] CreateBitStream(byte[] payload)
    {
        if (!DataValid)
            return new byte[0];  //invalid field returns an empty bit stream
        int i;
        byte[] bitstream = new byte[Length];
        for (i = 0; i < Length; i++)
        {
            // Takes bits from bit 11 down to bit 0. Example: FieldData 0x800 gives 1 followed by
            // eleven zeros.
            bitstream[i] = (byte)((FieldData >> (Length - i-1)) & 1);   //Reverted order of bits!!!!
        }
        return bitstream;
    }

    public override byte[] GetMask(byte[] payloadMask)
    {
        if (!DataValid)
            return new byte[0];

        if (Mask == null)
                return new byte[Length];
        else
            return Mask;
        
    }

    public override void SetValue(byte[] Data, byte[] mask)
    {
        if (!DataValid)
        return;
        FieldData = 0;
        int i;
        // Builds the int from the low bit of each Data byte, most significant bit first. Example:
        // twelve bytes ending in 1,0,0 with the rest zero give 4.
        for (i = 0; ((i < Length) && (i < Data.Length)); i++)
            FieldData |= ((Data[i] & 1) << (Length - i - 1));       //Invert order of bits

        Mask = new byte[Math.Max(i, Length)];
        SetValueGeneric(mask, i);

    }

    // determine the unique ID of the field
      public override ulong ID
      {
      get
         {
         // A fixed identifier for the Reserved field.
         return 8473285500738928750ul;
         }
      }
      
   }
    //************************************************************************
    /// Simple Field: 'Sequence Number'
    public class Layer0Elem2Elem1Elem1 : Field
    {
        protected int FieldData = 0;

      public Layer0Elem2Elem1Elem1(Variables theVariables ) : base(theVariables)
      {
         // SignedDecimal is the default here, unlike the hex or binary defaults of the other
         // fields.
         DisplayFormat = ProtocolInterface.DisplayTypes.SignedDecimal;
         
      }

      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
        // Always true. Gating comes only from Layer0Elem2Elem1.Execute, which runs this field
        // after Reserved.
        return true;
      }

    // execute check field values for this Field
    protected override string ExecuteCheck(int DataLeft)
      {
         return "";
      }

    // execute known value list for this field
    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
      {
         return VALUEID_UNKNOWN_VALUE;   
      }

      // length calculation
      protected override int ExecuteLength(int DataLeft, int DataPtr)
      {
         // A fixed 12-bit width, so the Sequence Number starts 12 bits after Reserved when both
         // run in that group.
         return 12;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Tag 112 with width argument 2. LoadGeneric in Load must use the same values.
        SaveGeneric(packetWriter, 112, FieldData, 2);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          return LoadGeneric(packetReader, ref type, 112, ref FieldData, 2);

      }

    // visual representation
    public override DataTransport GetVisual()
      {
      DataTransport info = new DataTransport();
      if (!DataValid)
      {
         info.TransportType = DataTransport.TransportTypes.Invalid;
      }
      else
      {
         info.ID = ID;
         info.Name = "Sequence Number";
         info.Description = "";
         info.TransportType = DataTransport.TransportTypes.Field;
         info.Error = Error;
         info.Value = StringFromField(FieldData, Length, Mask, DisplayFormat);
         info.ValueDescription = "";
         info.ChildElems = null;
         }
         return info;
      }
      
      // value only visual
      public override string GetValue()
      {
      if (DataValid)
      {
      
         string tmp = "";
            switch (ValueID )
            {
            default:
            break;
            }
         if (tmp != "")
            return StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + tmp + ")";
         else
            return StringFromField(FieldData, Length, Mask, DisplayFormat);
      }
      return null;
      }

      // value only visual with known display format
      public override string GetValue(ProtocolInterface.DisplayTypes dt)
      {
      if (DataValid)
         return StringFromField(FieldData, Length, Mask, dt);
      return null;
      }

      // get information about the field
      public override ProtocolInterface.FieldInformation GetFieldType()
      {
      ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
      info.FieldType = ProtocolInterface.FieldTypes.Signed;
      info.Variability = ProtocolInterface.FieldVariability.Variable;
      info.Length = (ushort)Math.Max(Length, 12);
      // The same -2048 to 2047 range as Reserved. Length reports at least 12 before a decode.
      info.MinValue = -(long)System.Math.Pow(2.0, 11.0);
      info.MaxValue = (ulong)Math.Pow(2.0, 11.0) -1;
      ProtocolInterface.DisplayTypes[] displayTypes = new ProtocolInterface.DisplayTypes[3];
      displayTypes[1] = ProtocolInterface.DisplayTypes.Binary;
      displayTypes[2] = ProtocolInterface.DisplayTypes.Hex;
      info.SupportedDisplayTypes = displayTypes;
      return info;
      }

      // add the name of the field to the search tree
      public override void FillElementList(ObjectHashTable ElementList)
      {
         ElementList.Add("Sequence Number", this);
      }

      // compares with the field data
      public override bool Search(ProtocolInterface.SearchConditions cond)
      {
      if (!DataValid)
         return false;
      if (!(cond.Value is ulong))
         return false;
      // Sign is the search value's sign. A value of 5 with Sign -1 compares against -5.
      long searchValue = (long)(ulong)cond.Value * cond.Sign;
      switch (cond.Type)
         {
         case ProtocolInterface.SearchType.Equal:
            if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
            {
            if (cond.ValueID == ValueID)
                  return true;
            }
            else
            {
            if ((long) FieldData == searchValue)
               return true;
            }
            break;
         case ProtocolInterface.SearchType.LessEqual:
            if ((long) FieldData <= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Less:
            if ((long) FieldData < searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.GreaterEqual:
            if ((long) FieldData >= searchValue)
            return true;
            break;
         case ProtocolInterface.SearchType.Greater:
            if ((long) FieldData > searchValue)
               return true;
            break;
         }
         return false;
      }
    //Encode
    public override byte[] CreateBitStream(byte[] payload)
    {
        if (!DataValid)
            return new byte[0];  //invalid field returns an empty bit stream
        int i;
        byte[] bitstream = new byte[Length];
        for (i = 0; i < Length; i++)
        {
            // Example: Length 12 and FieldData 5 give nine zeros followed by {1,0,1}.
            bitstream[i] = (byte)((FieldData >> (Length - i-1)) & 1);   //Reverted order of bits!!!!
        }
        return bitstream;
    }

    public override byte[] GetMask(byte[] payloadMask)
    {
        if (!DataValid)
            return new byte[0];

        if (Mask == null)
                return new byte[Length];
        else
            return Mask;
        
    }

    public override void SetValue(byte[] Data, byte[] mask)
    {
        if (!DataValid)
        return;
        FieldData = 0;
        int i;
        // Example: Data holding only {1} with Length 12 gives 1 shifted to bit 11, that is 2048.
        // The remaining bits stay zero.
        for (i = 0; ((i < Length) && (i < Data.Length)); i++)
            FieldData |= ((Data[i] & 1) << (Length - i - 1));       //Invert order of bits

        Mask = new byte[Math.Max(i, Length)];
        SetValueGeneric(mask, i);

    }

    // determine the unique ID of the field
      public override ulong ID
      {
      get
         {
         // A fixed identifier for the Sequence Number field.
         return 8473285500738928751ul;
         }
      }


   }
    /// <summary>
    /// Groups the Reserved and Sequence Number fields, built once and sharing the same Variables
    /// instance as the first group.
    /// </summary>
    public class Layer0Elem2Elem1 : Group
    {
        public Layer0Elem2Elem1(Variables theVariables) : base(theVariables)
        {
            Typ = 8473285500738928749ul;
            Elems = new Element[2];
            Elems[0] = new Layer0Elem2Elem1Elem0(theVariables);
            Elems[1] = new Layer0Elem2Elem1Elem1(theVariables);
        }

        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            
            // DLLPType is written by the Type field's ExecuteActions as Type times 8, so this
            // check accepts Type 0 (0x00) and Type 2 (0x10). For any other value, for example Type
            // 1 giving 0x08, no child runs, DataPtr is left unchanged and false is returned. The
            // check reads whatever DLLPType holds, so the Type field must already have processed
            // the current data for the decision to match it.
            if (TheVariables.DLLPType != 0x00 && TheVariables.DLLPType != 0x10)
                return false;
            // The same first-true loop as the other group. If Reserved returns true, Sequence
            // Number is skipped.
            foreach (Element e in Elems)
            {
                if (e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
                    return true;
            }
            return false;
        }

    }
}
