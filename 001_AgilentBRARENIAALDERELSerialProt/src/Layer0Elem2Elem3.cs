using System;
using System.IO;
using static Agilent.BRARENIA.GlobalFunctions;
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
    //************************************************************************
    /// Simple Field: 'HdrFC'
    /// Header credits of the flow-control packet, bits 21..14 of the body.
    public class Layer0Elem2Elem3Elem1 : Field
    {
        /// <summary>
        /// The 8-bit header credit count, 0 to 255.
        /// </summary>
        protected int FieldData = 0;

      public Layer0Elem2Elem3Elem1(Variables theVariables ) : base(theVariables)
      {
         DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
         
      }

      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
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
         // Fixed width of 8 bits.
         return 8;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Tag 117 and 1 byte must match Load.
        SaveGeneric(packetWriter, 117, FieldData, 1);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          // Must use the same tag and byte width as Save.
          return LoadGeneric(packetReader, ref type, 117, ref FieldData, 1);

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
         info.Name = "HdrFC";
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
      info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
      info.Variability = ProtocolInterface.FieldVariability.Variable;
      info.Length = (ushort)Math.Max(Length, 8);
      info.MinValue = 0;
      info.MaxValue = (ulong)Math.Pow(2.0, 8.0) -1;
      ProtocolInterface.DisplayTypes[] displayTypes = new ProtocolInterface.DisplayTypes[3];
      displayTypes[1] = ProtocolInterface.DisplayTypes.Binary;
      displayTypes[2] = ProtocolInterface.DisplayTypes.Hex;
      info.SupportedDisplayTypes = displayTypes;
      return info;
      }

      // add the name of the field to the search tree
      public override void FillElementList(ObjectHashTable ElementList)
      {
         ElementList.Add("HdrFC", this);
      }

      // compares with the field data
      public override bool Search(ProtocolInterface.SearchConditions cond)
      {
      if (!DataValid)
         return false;
      if (!(cond.Value is ulong))
         return false;
      // Sign is the search value's sign; FieldData is never negative.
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
        // Inverse of CreateBitStream; missing low bits stay 0.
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
         return 8473285500738928756ul;
         }
      }
      
   }
    //************************************************************************
    /// Simple Field: 'Reserved'
    /// Bits 13..12 of the flow-control body.
    public class Layer0Elem2Elem3Elem2 : Field
    {
        /// <summary>
        /// The 2 reserved bits, 0 when valid.
        /// </summary>
        protected int FieldData = 0;

      public Layer0Elem2Elem3Elem2(Variables theVariables ) : base(theVariables)
      {
         DisplayFormat = ProtocolInterface.DisplayTypes.Binary;
         
      }

      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
        return true;
      }

    // execute check field values for this Field
    protected override string ExecuteCheck(int DataLeft)
      {
         string Error = "";
         // Reserved bits must be sent as 0; the value is still kept and shown.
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
         // Fixed width of 2 bits.
         return 2;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Tag 118 and 1 byte must match Load.
        SaveGeneric(packetWriter, 118, FieldData, 1);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          // Must use the same tag and byte width as Save.
          return LoadGeneric(packetReader, ref type, 118, ref FieldData, 1);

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
      info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
      info.Variability = ProtocolInterface.FieldVariability.Variable;
      info.Length = (ushort)Math.Max(Length, 2);
      info.MinValue = 0;
      info.MaxValue = (ulong)Math.Pow(2.0, 2.0) -1;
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
      // Sign is the search value's sign; FieldData is never negative.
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
        // Inverse of CreateBitStream; missing low bits stay 0.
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
         return 8473285500738928757ul;
         }
      }
      
   }
    //************************************************************************
    /// Simple Field: 'DataFC'
    /// Data credits of the flow-control packet, bits 11..0 of the body.
    public class Layer0Elem2Elem3Elem3 : Field
    {
        /// <summary>
        /// The 12-bit data credit count, 0 to 4095.
        /// </summary>
        protected int FieldData = 0;

      public Layer0Elem2Elem3Elem3(Variables theVariables ) : base(theVariables)
      {
         DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
         
      }

      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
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
         // Fixed width of 12 bits.
         return 12;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Tag 119 and 2 bytes (12 bits do not fit in one) must match Load.
        SaveGeneric(packetWriter, 119, FieldData, 2);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          // Must use the same tag and byte width as Save.
          return LoadGeneric(packetReader, ref type, 119, ref FieldData, 2);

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
         info.Name = "DataFC";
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
      info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
      info.Variability = ProtocolInterface.FieldVariability.Variable;
      info.Length = (ushort)Math.Max(Length, 12);
      info.MinValue = 0;
      info.MaxValue = (ulong)Math.Pow(2.0, 12.0) -1;
      ProtocolInterface.DisplayTypes[] displayTypes = new ProtocolInterface.DisplayTypes[3];
      displayTypes[1] = ProtocolInterface.DisplayTypes.Binary;
      displayTypes[2] = ProtocolInterface.DisplayTypes.Hex;
      info.SupportedDisplayTypes = displayTypes;
      return info;
      }

      // add the name of the field to the search tree
      public override void FillElementList(ObjectHashTable ElementList)
      {
         ElementList.Add("DataFC", this);
      }

      // compares with the field data
      public override bool Search(ProtocolInterface.SearchConditions cond)
      {
      if (!DataValid)
         return false;
      if (!(cond.Value is ulong))
         return false;
      // Sign is the search value's sign; FieldData is never negative.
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
        // Inverse of CreateBitStream; missing low bits stay 0.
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
         return 8473285500738928758ul;
         }
      }
      
   }
    /// <summary>
    /// The 24-bit body of flow-control link packets: Reserved 2, HdrFC 8, Reserved 2, DataFC 12.
    /// </summary>
    public class Layer0Elem2Elem3 : Group
    {
        public Layer0Elem2Elem3(Variables theVariables) : base(theVariables)
        {
            // Fixed identifier for this group.
            Typ = 8473285500738928754ul;
            Elems = new Element[4];
            // The first reserved pair is the same element as the config request's 2-bit Reserved;
            // the second needs a class of its own, as an ID stands only once in a packet's ID walk.
            Elems[0] = new Layer0Elem3Elem17Elem5Elem4(theVariables);
            Elems[1] = new Layer0Elem2Elem3Elem1(theVariables);
            Elems[2] = new Layer0Elem2Elem3Elem2(theVariables);
            Elems[3] = new Layer0Elem2Elem3Elem3(theVariables);
        }

        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            
            // VCField is set when the type byte was a flow-control type and was re-read as type
            // and virtual channel (Layer0Elem2Elem0Elem0). Otherwise the group returns false
            // without moving DataPtr.
            if (!TheVariables.VCField)
                return false;
            foreach (Element e in Elems)
            {
                if (e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
                    return true;
            }
            return false;
        }

    }
}
