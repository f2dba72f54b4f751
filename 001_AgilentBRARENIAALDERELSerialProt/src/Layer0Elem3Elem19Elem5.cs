/*
 * Decodes, displays, searches and re-encodes an unsigned 8-bit field named Tag, shown in hex by
 * default. The base ExecuteMain parses the input into FieldData. The other methods read FieldData,
 * and while DataValid is false they return null, an empty array or an Invalid transport. Save and
 * Load share type code 254. CreateBitStream and SetValue convert in opposite directions between
 * FieldData and an array with one entry per bit, most significant bit first.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	// ******************************************
	// * REPRESENTATION OF Layer0Elem3Elem19Elem5 Field
	// ******************************************
	
	public class Layer0Elem3Elem19Elem5 : Field
	{
		// Vars:
		protected uint FieldData = 0;

		public Layer0Elem3Elem19Elem5(Variables theVariables) : base(theVariables)
		{
      // Hex is only the default for GetVisual and GetValue(); GetValue(dt) uses the format the
      // caller passes.
      DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
		
		}
		/// <summary>
		/// Always true, so no state in the shared Variables stops this field from being parsed.
		/// </summary>
		protected override bool ExecuteConditions(int DataLeft)
		{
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
			// Fixed width of 8, whatever data remains.
			return 8;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		// packetWriter
		public override void Save(System.IO.Stream packetWriter)
		{
			SaveGeneric(packetWriter, 254, FieldData, 1);
    }
		// packetReader
		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 254, ref FieldData, 1);			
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
				tData.Name = "Tag";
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
			// Length is reported as at least 8 even if it is smaller, and MaxValue is 2^8-1 = 255.
			data.Length = (ushort)Math.Max(Length, 8);
			data.MinValue = 0;
			data.MaxValue = (ulong)Math.Pow(2,8)-1;
			data.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { 
			ProtocolInterface.DisplayTypes.Hex,
			ProtocolInterface.DisplayTypes.Binary,
			ProtocolInterface.DisplayTypes.Decimal
      };
      return data;
		}

    public override void FillElementList(ObjectHashTable ElementList)
    {
      // Registers this field under the name Tag, the same name GetVisual reports.
      ElementList.Add("Tag", this);
    }

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;

			if (!(cond.Value is ulong))
				return false;

			// The unsigned search value is cast to long and then multiplied by Sign. For example,
			// 5 with Sign -1 gives -5. No FieldData is below -5, so Less fails and Greater
			// succeeds.
			long Value = (long)(ulong)cond.Value;
			Value *= cond.Sign;

			switch (cond.Type)
			{
				case ProtocolInterface.SearchType.Equal: 
					// When the condition carries a ValueID, the IDs are compared instead of the
					// numeric value.
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
					{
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
        // Entry j takes bit Length-1-j of FieldData. For example, 0xA5 with Length 8 gives
        // 1,0,1,0,0,1,0,1.
        bits[j] = (byte)((FieldData >> (Length - j - 1)) & 1);
      }
			return bits;
		}

		public override byte[] GetMask(byte[] payloadMask)
    {
			if (!DataValid)
				return new byte[0];

      // With no stored mask, an all-zero mask of Length entries is returned.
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
				// Only the low bit of each Data entry counts. Reading stops at whichever of Length
				// or Data.Length is smaller, and any missing trailing bits stay zero.
				for (i = 0; (i < Length) && (i < Data.Length); i++)
					FieldData |= (uint)((Data[i] & 1) << (Length - i - 1));
				
				// i is the number of bits consumed and never exceeds Length, so this mask has
				// Length entries.
				Mask = new byte[Math.Max(i, Length)];
				SetValueGeneric(mask, i);
			}
		}
    public override ulong ID {get{ return 8473285500738928892;}}
	}
}
