/*
 * Handles the variable-length Data field, a byte array shown in hex. Its width in bits comes from
 * payloadLength in the shared Variables, and it is parsed only when hasPayload is set. ExecuteMain
 * fills FieldData, and the other methods read it only while DataValid holds. The width need not be
 * a multiple of 8, so CreateBitStream and SetValue put a partial byte first, holding the leading
 * Length%8 bits in its low bits. Save and Load pair on type code 258.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	// ******************************************
	// * REPRESENTATION OF Layer0Elem3Elem21 Field
	// ******************************************
	
	public class Layer0Elem3Elem21 : Field
	{
		// Vars:
		protected byte[] FieldData = null;

		public Layer0Elem3Elem21(Variables theVariables) : base(theVariables)
		{
      // FieldData stays null here; SetValue fixes its byte count later as ceil(Length/8).
      DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
		
		}
		protected override bool ExecuteConditions(int DataLeft)
		{
			bool CondResult = true;
			// hasPayload alone decides whether this field is parsed.
			CondResult &= (TheVariables.hasPayload);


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
			// The width is read from the shared Variables at parse time, so payloadLength must be
			// set before this field executes.
			return TheVariables.payloadLength;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		// packetWriter
		public override void Save(System.IO.Stream packetWriter)
		{
			SaveGeneric(packetWriter, 258, FieldData);
    }
		// packetReader
		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 258, ref FieldData);			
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
				tData.Name = "Data";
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
			data.Variability = ProtocolInterface.FieldVariability.Variable;
			// The reported length is at least payloadLength. MaxValue uses integer division, so
			// payloadLength 20 gives 2 even though SetValue stores 3 bytes.
			data.Length = (ushort)Math.Max(Length, TheVariables.payloadLength);
			data.MinValue = 0;
			data.MaxValue = (ulong)(TheVariables.payloadLength/8);
			data.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { 
			ProtocolInterface.DisplayTypes.Hex,
			ProtocolInterface.DisplayTypes.String,
			ProtocolInterface.DisplayTypes.Decimal
      };
      return data;
		}

    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Data", this);
    }

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;

			// Only string conditions apply to this array field.
			if (!(cond.Value is string))
				return false;
			// find complete match
			switch (cond.Type)
			{
				// Equal compares the whole formatted text, which is built with a null mask instead
				// of Mask.
				case ProtocolInterface.SearchType.Equal: 
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
					{
						if (cond.ValueID == ValueID) return true;
					} else if (GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat) == (string)cond.Value) return true;
					break;
				case ProtocolInterface.SearchType.BeginsWith:
					if (System.Text.RegularExpressions.Regex.IsMatch(GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat), "^" + (string)cond.Value))
						return true;
					break;
				case ProtocolInterface.SearchType.EndsWith:
					// The search text is a regular expression: EndsWith appends $, BeginsWith
					// prepends ^, and Contains uses it as given.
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
			// With Length 12, k runs from 3 to 0 and emits the low four bits of FieldData[0]; when
			// Length is a multiple of 8, this loop is skipped.
			for(int k=((Length%8)-1);k>=0;k--)
			{
				bytes[i]=(byte)((FieldData[j]>>k)&1);
				i++;
			}
			if(Length%8>0)
				j++;
			// Whole bytes follow, eight entries each, high bit first. With Length 12 this adds the
			// eight bits of FieldData[1], for 12 entries in all.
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
				// The byte count is rounded up: Length 12 gives 2 bytes, and Length 16 also gives
				// 2.
				int l = (int)Math.Ceiling(Length/8.0);
				FieldData = new byte[l];
				int j=0;
				// Shifts the first Length%8 bits into FieldData[0], with the earliest bit highest.
				// For example, Data bits 1,0,1,1 with Length 12 make 0x0B.
				for(i=0;i<Length%8;i++)
					FieldData[j]=(byte)(((FieldData[j]<<1)|((byte)(Data[i]&1))));
				if(Length%8>0)
					j++;
				while(j<l)
				{
					// Packs eight entries into each byte, the first as bit 7. It indexes up to
					// Data[i+7] directly, so Data must hold at least Length entries.
					FieldData[j]=(byte)(((Data[i]&1)<<7)|(((Data[i+1]&1)<<6))|((Data[i+2]&1)<<5)|((Data[i+3]&1)<<4)|((Data[i+4]&1)<<3)|((Data[i+5]&1)<<2)|((Data[i+6]&1)<<1)|(Data[i+7]&1));
					i+=8;
					j++;
				}
				// i ends equal to Length, so the mask has Length entries; SetValueGeneric then
				// receives mask and that count.
				Mask = new byte[Math.Max(i, Length)];
				SetValueGeneric(mask, i);
			}
		}
    public override ulong ID {get{ return 8473285500738928896;}}
	}
}
