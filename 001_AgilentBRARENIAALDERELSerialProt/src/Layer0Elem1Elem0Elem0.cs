/*
 * Decodes a 16-bit field named LinkNumber. Values above 255 are flagged as invalid unless they are
 * 503 or 284, and 503 is named PAD through Layer0Elem1Elem0Elem0Value1. Execute passes FieldData
 * by reference to the base ExecuteMain, while the overrides supply the fixed length of 16, the
 * range check and the value ID 66. Search compares unsigned numbers, and the PAD name is shown
 * next to the number rather than in place of it.
 */
using System;
using System.IO;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem1Elem0Elem0 : Field
	{
		/// <summary>
		/// Decoded value, written through the ref in Execute, by LoadGeneric in Load, or bit by bit
		/// in SetValue.
		/// </summary>
		protected UInt32 FieldData=0;
		public Layer0Elem1Elem0Elem0(Variables theVariables) : base(theVariables)
		{
			DisplayFormat=ProtocolInterface.DisplayTypes.Enumerated;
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
			string Error="";
			// Example: 300 gives an error, 284 and 503 do not, and every value from 0 to 255
			// passes.
			if (FieldData>255 && FieldData!=503 && FieldData!=284) { Error+="Invalid LinkNumber field\n";}
			return Error;
		}

		protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
		{
			// Only 503 has a known ID, which is 66. Unknown values add no error text here, so
			// DisableCheck changes nothing.
			if (Layer0Elem1Elem0Elem0Value1.Check(FieldData,TheVariables))
				return 66;
			return VALUEID_UNKNOWN_VALUE;
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			return 16;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// The size 2 here matches the size in Load; the two must agree for a saved record to
			// load back.
			SaveGeneric(packetWriter, (short)ElementEnum.Layer0Elem1Elem0Elem0, FieldData, 2);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, (short)ElementEnum.Layer0Elem1Elem0Elem0, ref FieldData, 2);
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
				dt.Name="LinkNumber";
				dt.Description="";
				dt.TransportType=DataTransport.TransportTypes.Field;				
				dt.Error=this.Error;
				dt.Value=GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription="";
				switch (ValueID)
				{
					// PAD goes into ValueDescription beside the formatted number; Value itself
					// keeps the number.
					case 66: dt.ValueDescription="PAD"; break;
					default: break;
				}
				dt.ChildElems=null;
			}
			return dt;
		}

		public override string GetValue()
		{
			if(DataValid)
			{
				string suffix="";
				// The mask is not consulted, so 503 gets the (PAD) suffix even when some bits are
				// masked.
				if (ValueID!=VALUEID_UNKNOWN_VALUE)
				{
					switch (ValueID)
					{
						case 66: suffix="PAD"; break;
						default: break;
					}
				}
				if (suffix!="")
					return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)+"("+suffix+")";
				else
				   return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			}
			else
				return null;
		}

		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if(DataValid)
			   return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
			else
				return null;
		}
			
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation fi=new ProtocolInterface.FieldInformation();
			fi.FieldType=ProtocolInterface.FieldTypes.Enumerated;
			fi.Variability=ProtocolInterface.FieldVariability.Dependent;
			// A Length below 16 is reported as 16. MaxValue is 2^16 - 1 = 65535, although
			// ExecuteCheck flags most values above 255.
			fi.Length=Math.Max((UInt16)Length,(UInt16)16);
			fi.MinValue=(Int64)0;
			fi.MaxValue=(UInt64)(Math.Pow(2,16)-1);
			fi.KnownValues=new ProtocolInterface.FieldInformation.KnownValueType[1];
			// 503 maps to ValueID 66, the same ID that ExecuteValue returns for it.
			fi.KnownValues[0]=new ProtocolInterface.FieldInformation.KnownValueType("PAD",503,66,fi.Length);

			fi.SupportedDisplayTypes=new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Enumerated,ProtocolInterface.DisplayTypes.Binary};
			return fi;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("LinkNumber",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;
			if (!(cond.Value is UInt64))
				return false;
			// Comparisons are unsigned against the UInt64 value, and Sign is not used. Equal with
			// a ValueID compares IDs only.
			switch(cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					if (cond.ValueID!=VALUEID_UNKNOWN_VALUE)
					{
						if (cond.ValueID==ValueID)
							return true;
					}
					else
						if (FieldData==(UInt64)cond.Value)
							return true;
					break;
				case ProtocolInterface.SearchType.LessEqual:
					if (FieldData<=(UInt64)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.Less:
					if (FieldData<(UInt64)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual:
					if (FieldData>=(UInt64)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.Greater:
					if (FieldData>(UInt64)cond.Value)
						return true;
					break;
			}
			return false;
		}

		public override byte[] CreateBitStream(byte [] payload)
		{
			if (!DataValid)
				return new byte[0];
			byte[] bitstream=new byte[Length];
			// One bit per output byte, most significant first. FieldData 1 gives fifteen 0s
			// followed by a 1.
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
			
			// With no mask set, Length zero bytes are returned, meaning no bit is masked.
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
				int i=0;
				// Takes bit 0 of each input byte, first byte most significant. Missing trailing
				// input leaves the low bits 0.
				for (;i<Length&&i<Data.Length;i++)
				{ FieldData|=((((UInt32)Data[i])&0x01)<<(Length-i-1)); }
				// i is at most Length, so the mask is always Length bytes long.
				Mask=new byte[Math.Max(i,Length)];
				SetValueGeneric(mask,i);
			}
		}

		public override UInt64 ID
		{
			get
			{
				return 0x7597284500030041;
			}
		}

	}
}
