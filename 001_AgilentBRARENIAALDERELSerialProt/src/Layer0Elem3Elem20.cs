/*
 * Handles a 96-bit reserved block that is kept as a byte array and shown in hex, and that is
 * parsed only when TypeA in the shared Variables is 3. After ExecuteMain fills FieldData, the
 * display, search and encoding methods work on it while DataValid is set. CreateBitStream and
 * SetValue convert between the packed bytes and an array with one entry per bit, and Load reads
 * back what Save writes.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	// ******************************************
	// * REPRESENTATION OF Layer0Elem3Elem20 Field
	// ******************************************
	
	public class Layer0Elem3Elem20 : Field
	{
		// Vars:
		protected byte[] FieldData = null;

		public Layer0Elem3Elem20(Variables theVariables) : base(theVariables)
		{
      // FieldData stays null until parsing, SetValue or Load sets it; only the default display
      // format is chosen here.
      DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
		
		}
		protected override bool ExecuteConditions(int DataLeft)
		{
			bool CondResult = true;
			// This is the only condition: with any TypeA other than 3, the conditions for this
			// field fail.
			CondResult &= (TheVariables.TypeA == 3);


			return CondResult;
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
			// Fixed at 96 bits, a whole number of bytes, so the partial-byte steps below never run
			// for this field.
			return 96;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		// packetWriter
		public override void Save(System.IO.Stream packetWriter)
		{
			// Type code 257 ties Save to Load; the byte-array overload writes the array size before
			// the bytes.
			SaveGeneric(packetWriter, 257, FieldData);
    }
		// packetReader
		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 257, ref FieldData);			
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
				tData.Name = "Reserved";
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

			data.FieldType = ProtocolInterface.FieldTypes.Array;
			data.Variability = ProtocolInterface.FieldVariability.Constant;
			// Length is reported as at least 96 bits, and MaxValue 12 is the byte count, 96/8.
			data.Length = (ushort)Math.Max(Length, 96);
			data.MinValue = 0;
			data.MaxValue = 12;
			data.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { 
			ProtocolInterface.DisplayTypes.Hex,
			ProtocolInterface.DisplayTypes.String,
			ProtocolInterface.DisplayTypes.Decimal
      };
      return data;
		}

    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Reserved", this);
    }

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;

			// Array fields are searched by text, so only string values apply.
			if (!(cond.Value is string))
				return false;
			// find complete match
			switch (cond.Type)
			{
				// Equal compares the whole formatted string, which is built with a null mask
				// rather than Mask.
				case ProtocolInterface.SearchType.Equal: 
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
					{
						if (cond.ValueID == ValueID) return true;
					} else if (GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat) == (string)cond.Value) return true;
					break;
				case ProtocolInterface.SearchType.BeginsWith:
					// The search string is used as a regular expression, anchored with ^ here and
					// with $ for EndsWith. Characters such as . or + keep their regex meaning.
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

		public override byte[] CreateBitStream(byte[] payload)
    {
			if (!DataValid)
				return new byte[0];
			byte[] bytes = new byte[Length];
			int j=0;
			int i=0;
			// k starts at Length%8-1; for 96 that is -1, so this loop is skipped and j stays 0.
			for(int k=((Length%8)-1);k>=0;k--)
			{
				bytes[i]=(byte)((FieldData[j]>>k)&1);
				i++;
			}
			if(Length%8>0)
				j++;
			// Each remaining byte gives eight entries, high bit first. For example, 12 bytes give
			// 96 entries, and a byte 0xC0 gives 1,1,0,0,0,0,0,0.
			for(int l=(int)Math.Ceiling(Length/8.0);j<l;j++)
			{
				for(int k=7;k>=0;k--)
				{
					bytes[i]=(byte)((FieldData[j]>>k)&1);
					i++;
				}
			}
			return bytes;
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
			if (DataValid)
      {
				// decode value
				int i;
				// The byte count is rounded up: 96 bits need 12 bytes.
				int l = (int)Math.Ceiling(Length/8.0);
				FieldData = new byte[l];
				int j=0;
				// The first Length%8 bits go into a leading partial byte, FieldData[0]; for 96
				// there are none.
				for(i=0;i<Length%8;i++)
					FieldData[j]=(byte)(((FieldData[j]<<1)|((byte)(Data[i]&1))));
				if(Length%8>0)
					j++;
				while(j<l)
				{
					// Each pass packs the low bits of eight Data entries into one byte, with the
					// first entry as bit 7, so Data must hold at least Length entries.
					FieldData[j]=(byte)(((Data[i]&1)<<7)|(((Data[i+1]&1)<<6))|((Data[i+2]&1)<<5)|((Data[i+3]&1)<<4)|((Data[i+4]&1)<<3)|((Data[i+5]&1)<<2)|((Data[i+6]&1)<<1)|(Data[i+7]&1));
					i+=8;
					j++;
				}
				// After the loop i equals Length, so the mask has Length entries.
				Mask = new byte[Math.Max(i, Length)];
				SetValueGeneric(mask, i);
			}
		}
    public override ulong ID {get{ return 8473285500738928895;}}
	}
}
