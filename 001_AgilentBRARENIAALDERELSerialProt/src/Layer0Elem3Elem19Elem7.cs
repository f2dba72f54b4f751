/*
 * Handles the seven-bit unsigned Lower Address field, shown in hex by default. The base
 * ExecuteMain parses it into FieldData without any condition. The display, search and encoding
 * methods read FieldData only while DataValid holds, and otherwise return null, an empty array or
 * an Invalid transport. Save and Load pair on type code 256. CreateBitStream and SetValue convert
 * between FieldData and an array with one entry per bit, most significant bit first.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	// ******************************************
	// * REPRESENTATION OF Layer0Elem3Elem19Elem7 Field
	// ******************************************
	
	public class Layer0Elem3Elem19Elem7 : Field
	{
		// Vars:
		protected uint FieldData = 0;

		public Layer0Elem3Elem19Elem7(Variables theVariables) : base(theVariables)
		{
      // Sets only the default display format; FieldData stays 0 until parsing, SetValue or Load
      // writes it.
      DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
		
		}
		protected override bool ExecuteConditions(int DataLeft)
		{
			// No guard on the shared Variables.
			return true;
		}
    protected override string ExecuteCheck(int DataLeft)
    {
      return "";
		}

		protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of 7, independent of DataLeft and DataPtr.
			return 7;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		// packetWriter
		public override void Save(System.IO.Stream packetWriter)
		{
			SaveGeneric(packetWriter, 256, FieldData, 1);
    }
		// packetReader
		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 256, ref FieldData, 1);			
    }
    // GetVisual
		public override DataTransport GetVisual()
		{
			DataTransport tData = new DataTransport();
			if (!DataValid){
				tData.TransportType = DataTransport.TransportTypes.Invalid;
      } else {
				// This Element
				tData.ID = ID;
				tData.Name = "Lower Address";
				tData.Description = "";

				// Transmission Values
				tData.TransportType = DataTransport.TransportTypes.Field;
				tData.Error = Error;
				tData.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
				tData.ValueDescription = "";

  			// Sub Elements
				tData.ChildElems = null;
			}
			return tData;
		}

		public override string GetValue()
		{
			if (DataValid)
      {
				string myDesc = "";


				if (myDesc != "") {
					return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + myDesc + ")";
        } else {
          return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
        }
      } else {
				return null;
      }
		}
    public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (DataValid){
          return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
      }else{
				return null;
      }
		}

		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation data = new ProtocolInterface.FieldInformation();

			data.FieldType = ProtocolInterface.FieldTypes.Unsigned;
			data.Variability = ProtocolInterface.FieldVariability.Constant;
			// The width is reported as at least 7, and MaxValue is 2^7-1 = 127.
			data.Length = (ushort)Math.Max(Length, 7);
			data.MinValue = 0;
			data.MaxValue = (ulong)Math.Pow(2,7)-1;
			data.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { 
			ProtocolInterface.DisplayTypes.Hex,
			ProtocolInterface.DisplayTypes.Binary,
			ProtocolInterface.DisplayTypes.Decimal
      };
      return data;
		}

    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Lower Address", this);
    }

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;

			// Only ulong search values apply; strings or other types return false.
			if (!(cond.Value is ulong))
				return false;

			// The value is cast to long and then multiplied by Sign. For example, 100 with Sign 1
			// stays 100, so for an address of 85 LessEqual holds and Greater does not.
			long Value = (long)(ulong)cond.Value;
			Value *= cond.Sign;

			switch (cond.Type)
			{
				case ProtocolInterface.SearchType.Equal: 
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
					{
						// For Equal, a ValueID in the condition replaces the numeric comparison
						// entirely.
						if (cond.ValueID == ValueID) return true;
					} else if ((long)FieldData == Value) return true;
					break;
				case ProtocolInterface.SearchType.LessEqual: 
          if ((long)FieldData <= Value) return true;
					break;
				case ProtocolInterface.SearchType.Less: 
          if ((long)FieldData < Value) return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual: 
          if ((long)FieldData >= Value) return true;
					break;
				case ProtocolInterface.SearchType.Greater: 
          if ((long)FieldData > Value) return true;
					// Search types not listed here, such as the text ones, fall through to false.
					break;
			}
			return false;
		}

		public override byte[] CreateBitStream(byte[] payload)
    {
			if (!DataValid)
				return new byte[0];
      byte[] bits = new byte[Length];

      for(int j=0;j<Length;j++){
        // Bits come out most significant first. For example, 0x55 (85) with Length 7 gives
        // 1,0,1,0,1,0,1.
        bits[j] = (byte)((FieldData >> (Length - j - 1)) & 1);
      }
			return bits;
		}

		public override byte[] GetMask(byte[] payloadMask)
    {
			if (!DataValid)
				return new byte[0];

      // A null Mask is replaced by a new all-zero array of Length entries, which is returned but
      // not stored.
      if (Mask == null) 
        return new byte[Length]; 
      return Mask;
		}

		public override void SetValue(byte[] Data, byte[] mask)
		{
			if (DataValid)
      {
				// decode value
				FieldData = 0;
				int i;
				// Packs the low bit of each Data entry back into FieldData, with the first entry
				// as the highest bit. For example, Data {1,0,1,0,1,0,1} rebuilds 85. If Data is
				// shorter than Length, the low bits stay zero.
				for (i = 0; (i < Length) && (i < Data.Length); i++)
					FieldData |= (uint)((Data[i] & 1) << (Length - i - 1));
				
				// i is at most Length, so the mask has Length entries before SetValueGeneric
				// applies mask to the i bits read.
				Mask = new byte[Math.Max(i, Length)];
				SetValueGeneric(mask, i);
			}
		}
    public override ulong ID {get{ return 8473285500738928894;}}
	}
}
