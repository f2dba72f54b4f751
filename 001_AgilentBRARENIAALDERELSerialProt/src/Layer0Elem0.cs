/*
 * Decodes an 8-bit start field named StartTag, sorts it into one of six known values through the
 * Layer0Elem0ValueN checks, and exposes it for display, search, save/load and bit-stream
 * rebuilding. Execute passes FieldData by reference to the base ExecuteMain. The overrides here
 * supply the fixed length of 8, the error text, the value ID and the effect on TheVariables.isTS.
 * GetVisual, GetValue and GetFieldType pair the IDs 57 to 62 with the same names and raw values
 * that ExecuteValue and the value checks use. Data and Mask hold one bit per byte, most
 * significant first.
 */
using System;
using System.IO;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem0 : Field
	{
		/// <summary>
		/// Decoded value, written by ExecuteMain through the ref in Execute, by LoadGeneric in
		/// Load, or bit by bit in SetValue.
		/// </summary>
		protected UInt32 FieldData=0;
		public Layer0Elem0(Variables theVariables) : base(theVariables)
		{
			// Hex is only the default; GetValue(DisplayTypes) lets a caller choose another format.
			DisplayFormat=ProtocolInterface.DisplayTypes.Hex;
		}

		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
			// isTS is set only when the value is 0xBC, which is the COM value, and exactly 248
			// remain. Every other case clears the flag, so it never carries over from an earlier
			// decode.
			if ((DataLeft==248)&&(FieldData==0xBC))
			TheVariables.isTS=true;
			else
			TheVariables.isTS=false;
		}

		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}

		protected override string ExecuteCheck(int DataLeft)
		{
			string Error="";
			// Values 0, 1 and 2 each produce an error message, yet ExecuteValue still gives them
			// the IDs 60 to 62. Any other value adds no error here.
			if (FieldData==0) { Error+="Un-aligned Ordered Set or Training Sequence\n";}
			if (FieldData==1) { Error+="Disparity Error detected\n";}
			if (FieldData==2) { Error+="Invalid 10b Symbol detected\n";}
			return Error;
		}

		/// <summary>
		/// Each Check tests its own value, so at most one matches; a match sets flags and counts
		/// statistics.
		/// </summary>
		protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
		{
			// The return codes 57 to 62 must stay in step with the switch cases in GetVisual and
			// GetValue and with the KnownValues entries in GetFieldType.
			if (Layer0Elem0Value1.Check(FieldData,TheVariables))
				return 57;
			if (Layer0Elem0Value2.Check(FieldData,TheVariables))
				return 58;
			if (Layer0Elem0Value3.Check(FieldData,TheVariables))
				return 59;
			if (Layer0Elem0Value4.Check(FieldData,TheVariables))
				return 60;
			if (Layer0Elem0Value5.Check(FieldData,TheVariables))
				return 61;
			if (Layer0Elem0Value6.Check(FieldData,TheVariables))
				return 62;

			// A value outside the six, such as 0x10, ends up here. DisableCheck suppresses only
			// the error text; the unknown ID is still returned.
			if(!DisableCheck)
				Error+="Invalid Value";
			return VALUEID_UNKNOWN_VALUE;
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			return 8;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// FieldData goes by reference so the base can store the decoded value in it.
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// The size argument 1 matches the one Load passes to LoadGeneric, and the two must
			// agree for a saved record to load back.
			SaveGeneric(packetWriter, (short)ElementEnum.Layer0Elem0, FieldData, 1);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, (short)ElementEnum.Layer0Elem0, ref FieldData, 1);
		}

		public override DataTransport GetVisual()
		{
			DataTransport dt=new DataTransport();
			if (!DataValid)
			{
				dt.TransportType=DataTransport.TransportTypes.Invalid;				
			}
			else
			{
				dt.ID=ID;
				dt.Name="StartTag";
				dt.Description="";
				dt.TransportType=DataTransport.TransportTypes.Field;				
				dt.Error=this.Error;
				dt.Value=GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription="";
				switch (ValueID)
				{
					case 57: dt.ValueDescription="COM"; break;
					case 58: dt.ValueDescription="STP"; break;
					case 59: dt.ValueDescription="SDP"; break;
					case 60: dt.ValueDescription="Un-aligned Packet"; break;
					case 61: dt.ValueDescription="Disparity Error Pseudo Packet"; break;
					case 62: dt.ValueDescription="Invalid 10b symbol Pseudo Packet"; break;
					default: break;
				}
				// A null Mask counts as unmasked. If any mask byte is nonzero, the formatted
				// number is kept instead of the name.
				bool Unmasked=true;
				if (Mask!=null)
					for (int i = 0; i < Mask.Length; i++)
						Unmasked&=Mask[i]==0;
				// Example: value 0xFB with no mask bits set shows STP as its Value. An unknown
				// value always shows the number.
				if ((Unmasked)&&(ValueID!=VALUEID_UNKNOWN_VALUE))
				{
					dt.Value=dt.ValueDescription;
				}
				// ValueDescription is cleared after use, so for this field the name only ever
				// appears in Value, never as a separate description.
				dt.ValueDescription="";
				dt.ChildElems=null;				
			}
			return dt;
		}

		public override string GetValue()
		{
			if(DataValid)
			{
				bool Unmasked=true;
				if (Mask!=null)
					for (int i = 0; i < Mask.Length; i++)
						Unmasked&=Mask[i]==0;
				// This follows the same rule as GetVisual: the name replaces the number only when
				// every mask byte is zero and the ID is known. Otherwise the formatted number is
				// returned.
				if ((Unmasked)&&(ValueID!=VALUEID_UNKNOWN_VALUE))
				{
					switch (ValueID)
					{
						case 57: return "COM"; 
						case 58: return "STP"; 
						case 59: return "SDP"; 
						case 60: return "Un-aligned Packet"; 
						case 61: return "Disparity Error Pseudo Packet"; 
						case 62: return "Invalid 10b symbol Pseudo Packet"; 
						default: break;
					}
				}
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			}
			else
				return null;
		}

		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			// Ignores ValueID and always formats the raw number in the requested display type.
			if(DataValid)
			   return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
			else
				return null;
		}
			
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation fi=new ProtocolInterface.FieldInformation();
			fi.FieldType=ProtocolInterface.FieldTypes.Enumerated;
			fi.Variability=ProtocolInterface.FieldVariability.Variable;
			// A Length below 8 is reported as 8. MaxValue is 2^8 - 1 = 255.
			fi.Length=Math.Max((UInt16)Length,(UInt16)8);
			fi.MinValue=(Int64)0;
			fi.MaxValue=(UInt64)(Math.Pow(2,8)-1);
			fi.KnownValues=new ProtocolInterface.FieldInformation.KnownValueType[6];
			// Each entry pairs a name, a raw value and the ValueID that ExecuteValue returns for
			// it, for example 0xFB with 58.
			fi.KnownValues[0]=new ProtocolInterface.FieldInformation.KnownValueType("COM",0xBC,57,fi.Length);
			fi.KnownValues[1]=new ProtocolInterface.FieldInformation.KnownValueType("STP",0xFB,58,fi.Length);
			fi.KnownValues[2]=new ProtocolInterface.FieldInformation.KnownValueType("SDP",0x5C,59,fi.Length);
			fi.KnownValues[3]=new ProtocolInterface.FieldInformation.KnownValueType("Un-aligned Packet",0,60,fi.Length);
			fi.KnownValues[4]=new ProtocolInterface.FieldInformation.KnownValueType("Disparity Error Pseudo Packet",1,61,fi.Length);
			fi.KnownValues[5]=new ProtocolInterface.FieldInformation.KnownValueType("Invalid 10b symbol Pseudo Packet",2,62,fi.Length);

			fi.SupportedDisplayTypes=new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Enumerated,ProtocolInterface.DisplayTypes.Binary};
			return fi;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("StartTag",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;
			if (!(cond.Value is UInt64))
				return false;
			// The unsigned search value is turned signed and multiplied by Sign, so Value 3 with
			// Sign -1 becomes -3. Because FieldData is never negative, a negative bound makes
			// Greater and GreaterEqual match every valid value.
			Int64 value=(Int64)((UInt64)cond.Value)*(Int64)cond.Sign;
			switch(cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					// When the condition carries a ValueID, Equal compares IDs and ignores the
					// number. Otherwise it compares raw values.
					if (cond.ValueID!=VALUEID_UNKNOWN_VALUE)
					{
						if (cond.ValueID==ValueID)
							return true;
					}
					else
						if ((Int64)FieldData==value)
							return true;
					break;
				case ProtocolInterface.SearchType.LessEqual:
					if ((Int64)FieldData<=value)
						return true;
					break;
				case ProtocolInterface.SearchType.Less:
					if ((Int64)FieldData<value)
						return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual:
					if ((Int64)FieldData>=value)
						return true;
					break;
				case ProtocolInterface.SearchType.Greater:
					if ((Int64)FieldData>value)
						return true;
					break;
			}
			// Search types not listed above, and failed comparisons, return false.
			return false;
		}

		public override byte[] CreateBitStream(byte [] payload)
		{
			if (!DataValid)
				return new byte[0];
			// Writes one bit per output byte, most significant first. With Length 8 and FieldData
			// 5 the result is 0,0,0,0,0,1,0,1.
			byte[] bitstream=new byte[Length];
			for (int i=0;i<Length;i++)
			{
				bitstream[i]=(byte)((FieldData>>(UInt16)((Length-i-1)))&1);
			}
			return bitstream;
		}

		public override byte [] GetMask(byte [] payloadMask)
		{
			if(!DataValid)
				return new byte[0];
			
			// No mask means no bit is masked, and that is returned as Length zero bytes.
			if (Mask == null)
				return new byte[Length];
			return Mask;
		}

		public override void SetValue(byte[] Data, byte[] mask)
		{
			// Does nothing unless the field is already valid.
			if(DataValid)
			{
				FieldData=0;
				int i = 0;
				// Takes bit 0 of each input byte, with the first byte as the most significant.
				// Input shorter than Length leaves the low bits 0, and bytes beyond Length are
				// ignored.
				for (;i<Length&&i<Data.Length;i++)
				{ FieldData|=((((UInt32)Data[i])&0x01)<<(Length-i-1)); }
				// i never exceeds Length, so the new mask is Length bytes long. SetValueGeneric is
				// told how many bits were taken.
				Mask=new byte[Math.Max(i,Length)];
				SetValueGeneric(mask,i);
			}
		}

		public override UInt64 ID
		{
			get
			{
				return 0x7597284500030038;
			}
		}

	}
}
