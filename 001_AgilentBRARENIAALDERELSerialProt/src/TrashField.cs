/*
 * Holds all bits left after the decoded fields as one variable-length field named Unconsumed data,
 * packed into bytes. Execute consumes everything from DataPtr to the end of Data and copies the
 * matching mask slice, SetValue rebuilds the field from a bit array, and CreateBitStream unpacks
 * the same layout. The packed form puts any Length % 8 leftover bits right-aligned in the first
 * byte, then full bytes with the most significant bit first. Search works on the formatted string
 * rather than a number.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class TrashField : Field
	{
		/// <summary>
		/// Packed bits, ceil(Length / 8) bytes long. It is null until Execute, SetValue or Load
		/// fills it.
		/// </summary>
		protected byte[] FieldData = null;
		public TrashField(Variables theVariables)
			: base(theVariables)
		{
			DisplayFormat=(ProtocolInterface.DisplayTypes.Hex);
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// When nothing is left to read, this returns true without touching Length, FieldData
			// or DataValid.
			if (Data.Length <= DataPtr)
				return true;
			// Length counts bits, because Data holds one bit per byte.
			Length=Data.Length-DataPtr;
			Mask=new byte[Length];
			if (mask != null)
			{
				// The mask is taken from the same offset as the data. Without a source mask it
				// stays all zero.
				Array.Copy(mask,DataPtr,Mask,0,Length);
			}
			int i;
			int FieldBytes=(int)Math.Ceiling(Length/8.0d);
			FieldData=new byte[FieldBytes];
			int j=0;
			// Example with 11 remaining bits: 11 % 8 = 3 bits go into byte 0, then one full byte
			// of 8 bits goes into byte 1, giving 2 bytes.
			for (i=0;i<(Length%8);i++)
			{ 
				FieldData[j]=(byte)((FieldData[j]<<1)+Data[DataPtr]); 
				DataPtr++;
			}
			// j moves past the first byte only if it held a partial group. With an exact multiple
			// of 8, full bytes start at index 0.
			if ((Length%8)>0)
				j=j+1;
			for (;j<FieldBytes;j=j+1)
			{
				FieldData[j]=(byte)(((UInt32)Data[DataPtr]<<7)+((UInt32)Data[DataPtr+1]<<6)+((UInt32)Data[DataPtr+2]<<5)+((UInt32)Data[DataPtr+3]<<4)+((UInt32)Data[DataPtr+4]<<3)+((UInt32)Data[DataPtr+5]<<2)+((UInt32)Data[DataPtr+6]<<1)+Data[DataPtr+7]);
				DataPtr=DataPtr+8;
			}
			// Leftover data is always accepted: no check runs and the error text is cleared.
			DataValid=true;
			Error="";
			return true;
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			SaveGeneric(packetWriter, (short)ElementEnum.TrashField, FieldData);
		}

		public override bool Load(System.IO.Stream PacketReader, ref short Type)
		{
			return LoadGeneric(PacketReader, ref Type, (short)ElementEnum.TrashField, ref FieldData);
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
				dt.Name="Unconsumed data";
				dt.Description="";
				dt.TransportType=DataTransport.TransportTypes.Field;				
				dt.Error="";
				dt.Value=GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription="";
				dt.ChildElems=null;				
			}
			return dt;
		}

		public override string GetValue()
		{
			if(DataValid)
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
		    return null;
		}

		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if(DataValid)
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
		    return null;
		}

		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation fi=new ProtocolInterface.FieldInformation();
			fi.FieldType=ProtocolInterface.FieldTypes.Array;
			fi.Variability=ProtocolInterface.FieldVariability.Dependent;
			// Negative Length is reported as 0.
			fi.Length=(UInt16)Math.Max(Length,0);
			fi.MinValue=(Int64)0;
			// MaxValue reports the byte count, so 11 bits give 2.
			fi.MaxValue=(UInt64)((Length+7)/8);
			fi.SupportedDisplayTypes=new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.String,ProtocolInterface.DisplayTypes.Binary};
			return fi;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Unconsumed data",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;
			// Only string conditions apply. In BeginsWith, EndsWith and Contains the string is
			// used as a regular expression pattern, not literal text.
			if (!(cond.Value is string))
				return false;

			switch(cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					// Equal requires the formatted value to be exactly the search text with 0x in
					// front.
					if(GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)=="0x"+(string)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.BeginsWith:
					// The optional 0x lets the search digits match whether or not the formatted
					// text carries that prefix.
					if(System.Text.RegularExpressions.Regex.IsMatch(GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat),@"^(0x)?" + (string)cond.Value))
						return true;
					break;
				case ProtocolInterface.SearchType.EndsWith:
					if(System.Text.RegularExpressions.Regex.IsMatch(GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat),(string)cond.Value + "$"))
						return true;
					break;
				case ProtocolInterface.SearchType.Contains:
					if(System.Text.RegularExpressions.Regex.IsMatch(GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat),(string)cond.Value))
						return true;
					break;
				default:
					break;
			}
			return false;
		}

		public override byte[] CreateBitStream(byte[] payload)
		{
			if (!DataValid)
				return new byte[0];
			byte[] bitstream=new byte[Length];
			int FieldPos=0;
			int k=0;
			// Mirrors the packing in Execute: first the Length % 8 low bits of byte 0 from highest
			// to lowest, then each full byte from bit 7 down. For 11 bits this produces 3 entries,
			// then 8.
			for (int j=(Length%8)-1;j>=0;j--)
			{
				bitstream[k]=(byte)((FieldData[FieldPos]>>j)&1);
				k++;
			}
			if ((Length%8)>0)
				FieldPos++;
			int FieldBytes=(int)Math.Ceiling(Length/8.0d);
			for (;FieldPos<FieldBytes;FieldPos++)
			{
				for (int j=7;j>=0;j--)
				{
						bitstream[k]=(byte)((FieldData[FieldPos]>>j)&1);
						k++;
				}
			}
			return bitstream;
		}
		public override byte [] GetMask(byte [] payloadMask)
		{
			if(!DataValid)
				return new byte[0];
			
			if (Mask == null)
				return new byte[Length];
			return Mask;
		}

		public override void SetValue(byte[] Data, byte[] mask)
		{
			// Unlike the fixed-width fields, SetValue resizes the field to the input and sets
			// DataValid itself. Empty input makes the field invalid and leaves FieldData as it
			// was.
			Length=Data.Length;
			DataValid = (Length > 0);
			if (DataValid)
			{
				int i;
				int FieldBytes=(int)Math.Ceiling(Length/8.0d);
				FieldData=new byte[FieldBytes];
				int j=0;
				for (i=0;i<Length%8;i++)
				{ 
					// Only bit 0 of each input byte is kept, using the same leading partial-byte
					// layout as Execute.
					FieldData[j]=(byte)((FieldData[j]<<1)|(Data[i]&1)); 
				}
				if ((Length%8)>0)
					j=j+1;
				for (;j<FieldBytes;j=j+1)
				{
					FieldData[j]=(byte)(((Data[i]&1)<<7)+((Data[i+1]&1)<<6)+((Data[i+2]&1)<<5)+((Data[i+3]&1)<<4)+((Data[i+4]&1)<<3)+((Data[i+5]&1)<<2)+((Data[i+6]&1)<<1)+(Data[i+7]&1));
					i+=8;
				}
				// i ends equal to Length, so the mask is Length bytes long.
				Mask=new byte[Math.Max(i,Length)];
				SetValueGeneric(mask,i);
			}
		}

		public override void SetField(ref UInt64 fieldID, ref byte[] value, ref byte[] mask) 
		{
			// Acts only for this field's own ID or UInt64.MaxValue, and only when value is
			// non-empty; other calls are ignored.
			if (((fieldID == 0x759728450003FFFF) || 
				(fieldID == UInt64.MaxValue)) && 
				(value.Length > 0))
			{
				this.SetValue(value, mask);
			}
		}

		public override UInt64 ID
		{
			get
			{
				return 0x759728450003FFFF;
			}
		}
	}
}
