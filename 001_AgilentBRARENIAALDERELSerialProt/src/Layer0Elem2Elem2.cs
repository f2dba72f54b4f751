using System;
using System.IO;
using static Agilent.BRARENIA.GlobalFunctions;
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
    //************************************************************************
    /// Simple Field: 'Reserved'
    /// The 24-bit body of a power-management or vendor link packet, between the type byte and the
    /// CRC. Vendor packets (type 0x30) carry vendor bits here, so only the others must be 0.
    public class Layer0Elem2Elem2Elem0 : Field
    {
        /// <summary>
        /// The 24 body bits, read unsigned (0 to 0xFFFFFF).
        /// </summary>
        protected int FieldData = 0;

      public Layer0Elem2Elem2Elem0(Variables theVariables ) : base(theVariables)
      {
         DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
         
      }

      protected override void ExecuteActions( byte[] Data, ref int DataPtr, int DataLeft)
      {
         
      }

    // execute conditions for this Field
    protected override bool ExecuteConditions(int DataLeft)
      {
        // No condition of its own; the group decides whether the body is present.
        return true;
      }

    // execute check field values for this Field
    protected override string ExecuteCheck(int DataLeft)
      {
         string Error = "";
         // DLLPType still holds the full type byte here (Layer0Elem2Elem0Elem0).
         if (FieldData != 0 && TheVariables.DLLPType != 0x30)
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
         // Fixed width of 24 bits.
         return 24;
      }

      // GUI helper functions will follow
      public override bool Execute( byte[] Data, byte [] mask, ref int DataPtr, bool ignoreBufferUnderrun  )
      {
         return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
      }

      public override void Save(Stream packetWriter)
      {
        // Tag 114 and 4 bytes (24 bits do not fit in 2); this must match Load.
        SaveGeneric(packetWriter, 114, FieldData, 4);

      }

      //load Function. type is being set if found in stream
      public override bool Load(Stream packetReader, ref short type)
      {
          // Must use the same tag and byte width as Save.
          return LoadGeneric(packetReader, ref type, 114, ref FieldData, 4);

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
      // Unsigned, because the bits are read unsigned: 0 to 2^24 - 1.
      info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
      info.Variability = ProtocolInterface.FieldVariability.Variable;
      info.Length = (ushort)Math.Max(Length, 24);
      info.MinValue = 0;
      info.MaxValue = (ulong)Math.Pow(2.0, 24.0) -1;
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
         return 8473285500738928753ul;
         }
      }
      
   }
    /// <summary>
    /// The 24-bit body of link packets that are neither Ack/Nak (Layer0Elem2Elem1) nor flow
    /// control (Layer0Elem2Elem3): power management and vendor packets.
    /// </summary>
    public class Layer0Elem2Elem2 : Group
    {
        public Layer0Elem2Elem2(Variables theVariables) : base(theVariables)
        {
            // Fixed identifier for this group.
            Typ = 8473285500738928752ul;
            Elems = new Element[1];
            Elems[0] = new Layer0Elem2Elem2Elem0(theVariables);
        }

        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            
            // Excludes Ack/Nak (0x00, 0x10) and flow-control packets (VCField), which have their
            // own bodies; for those the group returns false without moving DataPtr.
            if (TheVariables.VCField || TheVariables.DLLPType == 0x00 || TheVariables.DLLPType == 0x10)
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
