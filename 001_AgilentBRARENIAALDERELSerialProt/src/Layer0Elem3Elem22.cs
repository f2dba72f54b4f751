using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Agilent.BRARENIA.Serial_Protocol_Protocol_Classes;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite {
/// Field 'ECRC' in Layer 'Packet Layer'
public class Layer0Elem3Elem22 : Field
	{
		/// <summary>
		/// The ECRC value is held as an unsigned 32-bit number, and Search compares it against the
		/// signed search value.
		/// </summary>
		protected uint FieldData = 0 ;
		public Layer0Elem3Elem22(Variables theVariables):base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
		}
		/// <summary>Function that executes the field specific actions</summary>
		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
		}
		/// <summary>Function that executes the field specific conditions for the Digest flag</summary>
		protected override bool ExecuteConditions(int DataLeft)
		{
			// ECRC is decoded only when the Digest flag is set. Otherwise this element consumes no
			// bits.
			bool Conditionresult = true ;
			Conditionresult = Conditionresult && TheVariables.Digest ;
			return Conditionresult;
		}
		/// <summary>Function that executes the field specific checks</summary>
		protected override string ExecuteCheck(int DataLeft)
		{
			return "";
		}
		/// <summary>Function that executes the field specific value check</summary>
		protected override ushort ExecuteValue(ref string Error,bool DisableCheck)
		{
			// 65535 means "no known value", and Search and GetVisual treat it that way. ECRC has
			// no named values, so every decoded value gets this ID.
			return VALUEID_UNKNOWN_VALUE;
		}
		/// <summary>Function that executes the field specific length</summary>
		protected override int ExecuteLength(int DataLeft,int DataPtr)
		{
			// ECRC always occupies 32 bits of the stream.
			return 32;
		}
		/// <summary>Function that extracts the field from the data input</summary>
		public override bool Execute(byte[] Data,byte[] mask,ref int DataPtr,bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}
		/// <summary>Function that writes this element into the packet buffer</summary>
		public override void Save(Stream packetWriter)
		{
			// 259 is this element's type tag in the saved packet buffer, and Load must use the
			// same tag. The value is written as 4 bytes.
			SaveGeneric(packetWriter,259,FieldData,4);
		}
		/// <summary>Function that fills this element from a packet buffer</summary>
		public override bool Load(Stream packetReader,ref short type)
		{
			return LoadGeneric(packetReader,ref type,259,ref FieldData,4);
		}
		/// <summary>Function that returns the element structure for the GUI</summary>
		public override DataTransport GetVisual()
		{
			DataTransport data = new DataTransport();
			if(!DataValid)
			{
				data.TransportType = DataTransport.TransportTypes.Invalid;
				return data;
			}
			data.ID = ID;
			data.Name = "ECRC";
			data.Description = "";
			data.TransportType = DataTransport.TransportTypes.Field;
			data.Error = Error;
			data.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			data.ValueDescription = "";
			data.ChildElems=null;
			return data;
		}
		/// <summary> Get the fields value as a string</summary>
		public override string GetValue()
		{
			if(DataValid)
			{
				string valueDescription = "";
				if(valueDescription != "")
				{
					return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat) + "(" + valueDescription + ")";
				}
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			}
			return null;
		}
		/// <summary> Get the fields value as a string with specific display type</summary>
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if(DataValid)
			{
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
			}
			return null;
		}
		/// <summary>Function that returns the meta information for the field. If not overloaded gives the default meta data</summary>
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
			info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
			info.Variability = ProtocolInterface.FieldVariability.Constant;
			// Length is never reported below the fixed 32-bit width, even before a decode has set
			// it.
			info.Length = (ushort)Math.Max(Length,32);
			// These bounds follow from FieldData being an unsigned 32-bit number: 0 to
			// 4294967295.
			info.MinValue = (long)0;
			info.MaxValue = (ulong)Math.Pow(2,32)-1;
			info.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Binary};
			return info;
		}
		/// <summary>Function that fills a dictionary with the access paths for this element</summary>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("ECRC",this);
		}
		/// <summary>Function that searches through this element for the search conditions</summary>
		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if(!DataValid)
				return false;
			if(!(cond.Value is ulong))
				return false;
			// The search value arrives unsigned, with its sign passed separately. For example,
			// Value 5 with Sign -1 gives -5.
			long val = (long)((ulong)cond.Value)*cond.Sign;
			switch(cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					// A ValueID other than 65535 means the search targets a named value, so only
					// the ID is compared and the raw number is ignored.
					if(cond.ValueID!=VALUEID_UNKNOWN_VALUE)
					{
						if(cond.ValueID==ValueID)
							return true;
					}
					else						
						if(FieldData == val)
							return true;
					break;
				case ProtocolInterface.SearchType.Greater:
					if(FieldData>val)
						return true;
					break;
				case ProtocolInterface.SearchType.Less:
					if(FieldData<val)
						return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual:
					if(FieldData>=val)
						return true;
					break;
				case ProtocolInterface.SearchType.LessEqual:
					if(FieldData<=val)
						return true;
					break;
			}
			return false;
		}
		/// <summary>Function that gives the packet stream underlying this element</summary>
		public override byte[] CreateBitStream(byte[] payload)
		{
			if(!DataValid)
				return new byte[0];
			// The output holds one byte per bit, most significant bit first. For example, a Length
			// of 4 and a value of 0b1010 give {1,0,1,0}.
			byte[] stream = new byte[Length];
			for(int i=0;i<Length;i++)
			{
				stream[i] = (byte)((FieldData>>(Length-i-1))&1);
			}
			return stream;
		}
		/// <summary>Function that gives the mask for the packet stream underlying this element</summary>
		public override byte[] GetMask(byte[] payloadMask)
		{
			if(!DataValid)
				return new byte[0];
			// With no mask recorded, an all-zero mask the length of the field is returned, so
			// callers always get Length entries.
			if(Mask==null)
				return new byte[Length];
			else
				return Mask;
		}
		/// <summary>Function that creates the field contents corresponding to the given bit stream</summary>
		public override void SetValue(byte[] Data,byte[] mask)
		{
			if(DataValid)
			{
				// This is the inverse of CreateBitStream: only the low bit of each input byte is
				// used, most significant first. If Data is shorter than Length, the remaining low
				// bits stay zero.
				FieldData = 0;
				int i;
				for(i=0;i<Length && i<Data.Length;i++)
				{
					FieldData|=(Data[i]&1u)<<(Length-i-1);
				}
				// The mask is at least Length long even when Data supplied fewer bits.
				Mask = new byte[Math.Max(i,Length)];
				SetValueGeneric(mask,i);
			}
		}
		/// <summary> Get the unique ID of this element</summary>
		public override ulong ID
		{
			get
			{
				return 8473285500738928897;
			}
		}
	} /* closes class 'Layer0Elem3Elem22' */

	/// Group 'TLP Digest' in Layer 'Packet Layer'
	public class Layer0Elem3 : Group
	{
		/// <summary>
		/// The TLP group holds the fields of a TLP, decoded in order until one stops the packet. ECRC is the
		/// last of them.
		/// </summary>
		public Layer0Elem3(Variables theVariables):base(theVariables)
		{
			Typ = 8473285500738928760;
			Elems = new Element[]{
			new Layer0Elem3Elem0(theVariables)
			,new Layer0Elem3Elem1(theVariables)
			,new Layer0Elem3Elem2(theVariables)
			,new Layer0Elem3Elem3(theVariables)
			,new Layer0Elem3Elem4(theVariables)
			,new Layer0Elem3Elem5(theVariables)
			,new Layer0Elem3Elem6(theVariables)
			,new Layer0Elem3Elem7(theVariables)
			,new Layer0Elem3Elem8(theVariables)
			,new Layer0Elem3Elem9(theVariables)
			,new Layer0Elem3Elem10(theVariables)
			,new Layer0Elem3Elem11(theVariables)
			,new Layer0Elem3Elem12(theVariables)
			,new Layer0Elem3Elem13(theVariables)
			,new Layer0Elem3Elem14(theVariables)
			,new Layer0Elem3Elem15(theVariables)
			,new Layer0Elem3Elem16(theVariables)
			,new Layer0Elem3Elem17(theVariables)
			,new Layer0Elem3Elem18(theVariables)
			,new Layer0Elem3Elem19(theVariables)
			,new Layer0Elem3Elem20(theVariables)
			,new Layer0Elem3Elem21(theVariables)
			,new Layer0Elem3Elem22(theVariables)
			};
		}
		public override bool Execute(byte[] Data,byte[] mask,ref int DataPtr,bool ignoreBufferUnderrun)
		{
			// The whole group applies only to TLPs. For any other packet it consumes nothing and
			// lets the layer continue.
			if(!TheVariables.isTLP) 
				return false;
			foreach(Element elem in Elems)
			{
				// A child returning true stops the group and is passed up. The layer treats that
				// as the end of the packet.
				if(elem.Execute(Data,mask,ref DataPtr,ignoreBufferUnderrun))
					return true;
			}
			return false;
		}
	} /* closes class 'Layer0Elem3' */

	/// Field 'LCRC' in Layer 'Packet Layer'
	public class Layer0Elem4 : Field
	{
		protected uint FieldData = 0 ;
		public Layer0Elem4(Variables theVariables):base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
		}
		/// <summary>Function that executes the field specific actions</summary>
		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
			// This packs the bits from LCRCBegin up to 32 bits before DataPtr into bytes, eight
			// bits per byte, most significant first. The 32 bits just before DataPtr are left out
			// of the checksum input. For example, LCRCBegin 0 and DataPtr 100 cover 68 bits, which
			// gives Ceiling(8.5) = 9 bytes. The last byte holds only 4 bits, in its low positions.
			byte[] data = new byte[(int)Math.Ceiling((DataPtr-32-TheVariables.LCRCBegin)/8.0f)];
			int c=0;
			int d=0;
			for(int i=TheVariables.LCRCBegin;i<DataPtr-32;i++)
			{
				// Each entry of Data is expected to be a single bit, 0 or 1. Larger values would
				// spill into the neighbouring bits of the byte.
				data[c]=(byte)((data[c]<<1)+Data[i]);
				d++;
				if(d==8)
				{
					d=0;
					c++;
				}
			}
			// The checksum is computed with the 32-bit polynomial 0x04C11DB7 over the packed
			// bytes. The result is compared with the received LCRC.
			TheVariables.LCRC = CRC32.IGComputeCRC(32,0x04C11DB7,(uint)data.Length,data);
			// An LCRC that equals the bitwise complement of the computed value marks a packet that
			// is expected to end with EDB. ExecuteCheck uses this flag to tell an inverted LCRC
			// from a plain mismatch.
			TheVariables.ExpectEDB = (TheVariables.LCRC == (~FieldData));
		}
		/// <summary>Function that executes the field specific conditions for the isTLP flag</summary>
		protected override bool ExecuteConditions(int DataLeft)
		{
			bool Conditionresult = true ;
			// LCRC is present only on TLPs.
			Conditionresult = Conditionresult && TheVariables.isTLP ;
			return Conditionresult;
		}
		/// <summary>Function that executes the field specific checks</summary>
		protected override string ExecuteCheck(int DataLeft)
		{
			string Error = "";
			// A mismatch that is not the inverted form is reported with both values in 8-digit
			// hex.
			if(TheVariables.LCRC != (FieldData) && !TheVariables.ExpectEDB)
			{
				Error+=string.Format("Incorrect LCRC: {0:X8}, expected {1:X8}",FieldData,TheVariables.LCRC)+"\n";
			}
			// The inverted form is reported separately, because it is the expected pairing with an
			// EDB end tag rather than corruption.
			if(TheVariables.LCRC != (FieldData) && TheVariables.ExpectEDB)
			{
				Error+="Inverted LCRC\n";
			}
			return Error;
		}
		/// <summary>Function that executes the field specific value check</summary>
		protected override ushort ExecuteValue(ref string Error,bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}
		/// <summary>Function that executes the field specific length</summary>
		protected override int ExecuteLength(int DataLeft,int DataPtr)
		{
			return 32;
		}
		/// <summary>Function that extracts the field from the data input</summary>
		public override bool Execute(byte[] Data,byte[] mask,ref int DataPtr,bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}
		/// <summary>Function that writes this element into the packet buffer</summary>
		public override void Save(Stream packetWriter)
		{
			// 260 is the LCRC type tag in the saved buffer, and the value is written as 4 bytes.
			SaveGeneric(packetWriter,260,FieldData,4);
		}
		/// <summary>Function that fills this element from a packet buffer</summary>
		public override bool Load(Stream packetReader,ref short type)
		{
			return LoadGeneric(packetReader,ref type,260,ref FieldData,4);
		}
		/// <summary>Function that returns the element structure for the GUI</summary>
		public override DataTransport GetVisual()
		{
			DataTransport data = new DataTransport();
			if(!DataValid)
			{
				data.TransportType = DataTransport.TransportTypes.Invalid;
				return data;
			}
			data.ID = ID;
			data.Name = "LCRC";
			data.Description = "";
			data.TransportType = DataTransport.TransportTypes.Field;
			data.Error = Error;
			data.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			data.ValueDescription = "";
			data.ChildElems=null;
			return data;
		}
		/// <summary> Get the fields value as a string</summary>
		public override string GetValue()
		{
			if(DataValid)
			{
				string valueDescription = "";
				if(valueDescription != "")
				{
					return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat) + "(" + valueDescription + ")";
				}
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			}
			return null;
		}
		/// <summary> Get the fields value as a string with specific display type</summary>
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if(DataValid)
			{
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
			}
			return null;
		}
		/// <summary>Function that returns the meta information for the field. If not overloaded gives the default meta data</summary>
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
			info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
			info.Variability = ProtocolInterface.FieldVariability.Constant;
			info.Length = (ushort)Math.Max(Length,32);
			// FieldData is unsigned here, so the range is 0 to 4294967295, as for ECRC.
			info.MinValue = (long)0;
			info.MaxValue = (ulong)Math.Pow(2,32)-1;
			info.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Binary};
			return info;
		}
		/// <summary>Function that fills a dictionary with the access paths for this element</summary>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("LCRC",this);
		}
		/// <summary>Function that searches through this element for the search conditions</summary>
		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if(!DataValid)
				return false;
			if(!(cond.Value is ulong))
				return false;
			// The search value is compared as an unsigned 64-bit number. Unlike the ECRC and
			// EndTag searches, cond.Sign is not applied.
			switch(cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					if(cond.ValueID!=VALUEID_UNKNOWN_VALUE)
					{
						if(cond.ValueID==ValueID)
							return true;
					}
					else						
						if(FieldData == (ulong)cond.Value)
							return true;
					break;
				case ProtocolInterface.SearchType.Greater:
					if(FieldData>(ulong)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.Less:
					if(FieldData<(ulong)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual:
					if(FieldData>=(ulong)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.LessEqual:
					if(FieldData<=(ulong)cond.Value)
						return true;
					break;
			}
			return false;
		}
		/// <summary>Function that gives the packet stream underlying this element</summary>
		public override byte[] CreateBitStream(byte[] payload)
		{
			if(!DataValid)
				return new byte[0];
			byte[] stream = new byte[Length];
			for(int i=0;i<Length;i++)
			{
				stream[i] = (byte)((FieldData>>(Length-i-1))&1);
			}
			return stream;
		}
		/// <summary>Function that gives the mask for the packet stream underlying this element</summary>
		public override byte[] GetMask(byte[] payloadMask)
		{
			if(!DataValid)
				return new byte[0];
			if(Mask==null)
				return new byte[Length];
			else
				return Mask;
		}
		/// <summary>Function that creates the field contents corresponding to the given bit stream</summary>
		public override void SetValue(byte[] Data, byte[] mask)
		{
			if(DataValid)
			{
				FieldData = 0;
				int i;
				for(i=0;i<Length && i<Data.Length;i++)
				{
					// The 1u keeps the shift unsigned, so bit 31 can be set without a signed
					// result.
					FieldData|=(Data[i]&1u)<<(Length-i-1);
				}
				Mask = new byte[Math.Max(i,Length)];
				SetValueGeneric(mask,i);
			}
		}
		/// <summary> Get the unique ID of this element</summary>
		public override ulong ID
		{
			get
			{
				return 8473285500738928898;
			}
		}
	} /* closes class 'Layer0Elem4' */

	/// <summary>
	/// Matches the END tag value, 253, which maps to value ID 262.
	/// </summary>
	public class Layer0Elem5Value1
	{
		public static bool Check(uint Value,Variables TheVariables)
		{
			bool Conditionresult = true ;
			Conditionresult = Conditionresult && Value == 253 ;
			return Conditionresult;
		}
	}
	/// <summary>
	/// Matches the EDB tag value, 254, which maps to value ID 263.
	/// </summary>
	public class Layer0Elem5Value2
	{
		public static bool Check(uint Value,Variables TheVariables)
		{
			bool Conditionresult = true ;
			Conditionresult = Conditionresult && Value == 254 ;
			return Conditionresult;
		}
	}
	/// Field 'EndTag' in Layer 'Packet Layer'
	public class Layer0Elem5 : Field
	{
		protected uint FieldData = 0 ;
		public Layer0Elem5(Variables theVariables):base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Automatic;
		}
		/// <summary>Function that executes the field specific actions</summary>
		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
		}
		/// <summary>Function that executes the field specific conditions for the isDLLP or isTLP flag</summary>
		protected override bool ExecuteConditions(int DataLeft)
		{
			bool Conditionresult = true ;
			// An end tag follows both TLPs and DLLPs. Other packet kinds skip it.
			Conditionresult = Conditionresult && (TheVariables.isTLP || TheVariables.isDLLP) ;
			return Conditionresult;
		}
		/// <summary>Function that executes the field specific checks</summary>
		protected override string ExecuteCheck(int DataLeft)
		{
			string Error = "";
			// An EDB end tag is always reported as an error, whether or not an inverted LCRC was
			// seen.
			if(FieldData == 254)
			{
				Error+="Packet marked with EDB\n";
			}
			return Error;
		}
		/// <summary>Function that executes the field specific value check</summary>
		protected override ushort ExecuteValue(ref string Error,bool DisableCheck)
		{
			// 262 and 263 are the value IDs that GetVisual, GetValue and the KnownValues table map
			// to END and EDB. Any other byte gets 65535 and an "Invalid Value" error unless
			// checking is disabled.
			if(Layer0Elem5Value1.Check(FieldData,TheVariables))
				return 262;
			if(Layer0Elem5Value2.Check(FieldData,TheVariables))
				return 263;
			if(!DisableCheck)
				Error+="Invalid Value";
			return VALUEID_UNKNOWN_VALUE;
		}
		/// <summary>Function that executes the field specific length</summary>
		protected override int ExecuteLength(int DataLeft,int DataPtr)
		{
			// The end tag is one 8-bit symbol.
			return 8;
		}
		/// <summary>Function that extracts the field from the data input</summary>
		public override bool Execute(byte[] Data,byte[] mask,ref int DataPtr,bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}
		/// <summary>Function that writes this element into the packet buffer</summary>
		public override void Save(Stream packetWriter)
		{
			// 261 is the EndTag type tag, and the value is written as 1 byte.
			SaveGeneric(packetWriter,261,FieldData,1);
		}
		/// <summary>Function that fills this element from a packet buffer</summary>
		public override bool Load(Stream packetReader,ref short type)
		{
			return LoadGeneric(packetReader,ref type,261,ref FieldData,1);
		}
		/// <summary>Function that returns the element structure for the GUI</summary>
		public override DataTransport GetVisual()
		{
			DataTransport data = new DataTransport();
			if(!DataValid)
			{
				data.TransportType = DataTransport.TransportTypes.Invalid;
				return data;
			}
			data.ID = ID;
			data.Name = "EndTag";
			data.Description = "";
			data.TransportType = DataTransport.TransportTypes.Field;
			data.Error = Error;
			data.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			data.ValueDescription = "";
			switch(ValueID)
			{
				case 262 :
					data.ValueDescription = "END";
					break;
				case 263 :
					data.ValueDescription = "EDB";
					break;
			}
			// The symbolic name replaces the number only when no mask bit is set. A masked, partly
			// defined value is shown numerically even if it matches END or EDB.
			bool mask_zero = true;
			if(Mask!=null)
				for(int d=0;d<Mask.Length;d++)
					mask_zero &= Mask[d]==0;
			if((mask_zero) && ValueID!=VALUEID_UNKNOWN_VALUE)
			{
				data.Value = data.ValueDescription;
			}
			// The name is either moved into Value above or dropped. ValueDescription is always
			// left empty.
			data.ValueDescription = "";
			data.ChildElems=null;
			return data;
		}
		/// <summary> Get the fields value as a string</summary>
		public override string GetValue()
		{
			if(DataValid)
			{
				bool mask_zero = true;
				if(Mask!=null)
					for(int d=0;d<Mask.Length;d++)
						mask_zero &= Mask[d]==0;
				// Same rule as GetVisual: the END or EDB name is used only with an all-zero or
				// absent mask, and only for a known value.
				if((mask_zero) && ValueID!=VALUEID_UNKNOWN_VALUE)
				{
					switch(ValueID)
					{
						case 262 :
							return "END";
						case 263 :
							return "EDB";
					}
				}
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
			}
			return null;
		}
		/// <summary> Get the fields value as a string with specific display type</summary>
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if(DataValid)
			{
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
			}
			return null;
		}
		/// <summary>Function that returns the meta information for the field. If not overloaded gives the default meta data</summary>
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
			info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
			info.Variability = ProtocolInterface.FieldVariability.Constant;
			info.Length = (ushort)Math.Max(Length,8);
			info.MinValue = (long)0;
			info.MaxValue = (ulong)Math.Pow(2,8)-1;
			info.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[2];
				// These entries tie raw value, value ID and name together. They must stay
				// consistent with ExecuteValue and the switch statements above.
				info.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("END",253,262,info.Length);
				info.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("EDB",254,263,info.Length);
			info.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Binary};
			return info;
		}
		/// <summary>Function that fills a dictionary with the access paths for this element</summary>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("EndTag",this);
		}
		/// <summary>Function that searches through this element for the search conditions</summary>
		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if(!DataValid)
				return false;
			if(!(cond.Value is ulong))
				return false;
			// The sign is applied as in the ECRC search. FieldData is widened to long for the
			// comparison.
			long val = (long)((ulong)cond.Value)*cond.Sign;
			switch(cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					if(cond.ValueID!=VALUEID_UNKNOWN_VALUE)
					{
						if(cond.ValueID==ValueID)
							return true;
					}
					else						
						if(FieldData == val)
							return true;
					break;
				case ProtocolInterface.SearchType.Greater:
					if(FieldData>val)
						return true;
					break;
				case ProtocolInterface.SearchType.Less:
					if(FieldData<val)
						return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual:
					if(FieldData>=val)
						return true;
					break;
				case ProtocolInterface.SearchType.LessEqual:
					if(FieldData<=val)
						return true;
					break;
			}
			return false;
		}
		/// <summary>Function that gives the packet stream underlying this element</summary>
		public override byte[] CreateBitStream(byte[] payload)
		{
			if(!DataValid)
				return new byte[0];
			byte[] stream = new byte[Length];
			for(int i=0;i<Length;i++)
			{
				stream[i] = (byte)((FieldData>>(Length-i-1))&1);
			}
			return stream;
		}
		/// <summary>Function that gives the mask for the packet stream underlying this element</summary>
		public override byte[] GetMask(byte[] payloadMask)
		{
			if(!DataValid)
				return new byte[0];
			if(Mask==null)
				return new byte[Length];
			else
				return Mask;
		}
		/// <summary>Function that creates the field contents corresponding to the given bit stream</summary>
		public override void SetValue(byte[] Data,byte[] mask)
		{
			if(DataValid)
			{
				FieldData = 0;
				int i;
				for(i=0;i<Length && i<Data.Length;i++)
				{
					FieldData|=(Data[i]&1u)<<(Length-i-1);
				}
				Mask = new byte[Math.Max(i,Length)];
				SetValueGeneric(mask,i);
			}
		}
		/// <summary> Get the unique ID of this element</summary>
		public override ulong ID
		{
			get
			{
				return 8473285500738928899;
			}
		}
	} /* closes class 'Layer0Elem5' */

	/// Field 'Transmission time' in Layer 'Packet Layer'
	public class Layer0Elem6 : Field
	{
		/// <summary>
		/// The transmission time is kept as text and read from the shared variables, not from the
		/// bit stream.
		/// </summary>
		protected string FieldData = "";
		public Layer0Elem6(Variables theVariables):base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.String;
		}
		/// <summary>Function that executes the field specific actions</summary>
		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
			// This takes whatever Transmission_time currently holds, so it depends on earlier
			// processing having set it for this packet.
			FieldData = TheVariables.Transmission_time.ToString();
		}
		/// <summary>Function that executes the field specific conditions</summary>
		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}
		/// <summary>Function that executes the field specific checks</summary>
		protected override string ExecuteCheck(int DataLeft)
		{
			return "";
		}
		/// <summary>Function that executes the field specific value check</summary>
		protected override ushort ExecuteValue(ref string Error,bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}
		/// <summary>Function that executes the field specific length</summary>
		protected override int ExecuteLength(int DataLeft,int DataPtr)
		{
			// The field occupies no bits in the stream.
			return 0;
		}
		/// <summary>Function that extracts the field from the data input</summary>
		public override bool Execute(byte[] Data,byte[] mask,ref int DataPtr,bool ignoreBufferUnderrun)
		{
			// This field bypasses ExecuteMain. It never moves DataPtr, and it clears any previous
			// text before each decode.
			FieldData = "";
			if(ExecuteConditions(0))
			{
				ExecuteActions(Data,ref DataPtr,0);
				Error =ExecuteCheck(0);
				ValueID = VALUEID_UNKNOWN_VALUE;
			}
			// It always returns false, so it never ends the layer's element loop.
			return false;
		}
		/// <summary>Function that writes this element into the packet buffer</summary>
		public override void Save(Stream packetWriter)
		{
			// Validity and Length come from the text at save time, eight bits per character. An
			// empty time saves as invalid.
			DataValid = FieldData!="";
			Length = FieldData.Length*8;
			// 264 is this field's type tag, and the text is stored as ASCII bytes.
			SaveGeneric(packetWriter,264,Encoding.ASCII.GetBytes(FieldData));
		}
		/// <summary>Function that fills this element from a packet buffer</summary>
		public override bool Load(Stream packetReader,ref short type)
		{
			byte[] buffer=null;
			if(LoadGeneric(packetReader,ref type,264,ref buffer))
			{
				FieldData=Encoding.ASCII.GetString(buffer);
				return true;
			}
			// If loading fails, the text is cleared so no stale time is kept.
			FieldData="";
			return false;
		}
		/// <summary>Function that returns the element structure for the GUI</summary>
		public override DataTransport GetVisual()
		{
			DataTransport data = new DataTransport();
			// This field is never shown as its own tree node. The Invalid transport type marks it as
			// having no display entry.
			data.TransportType = DataTransport.TransportTypes.Invalid;
			return data;
		}
		/// <summary> Get the fields value as a string</summary>
		public override string GetValue()
		{
			return FieldData;
		}
		/// <summary> Get the fields value as a string with specific display type</summary>
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			return FieldData;
		}
		/// <summary>Function that returns the meta information for the field. If not overloaded gives the default meta data</summary>
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
			info.FieldType = ProtocolInterface.FieldTypes.Time;
			info.Variability = ProtocolInterface.FieldVariability.Unique;
			info.Length = (ushort)Math.Max(Length,0);
			info.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{};
			return info;
		}
		/// <summary>Function that fills a dictionary with the access paths for this element</summary>
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Transmission time",this);
		}
		/// <summary>Function that searches through this element for the search conditions</summary>
		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if(!DataValid)
				return false;
			if(!(cond.Value is string))
				return false;
			switch(cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					if(FieldData == (string)cond.Value)
						return true;
					break;
				case ProtocolInterface.SearchType.BeginsWith:
					// The search text is inserted into the pattern as-is, so regex metacharacters
					// in it keep their meaning. A leading "0x" in the field is tolerated.
					if(Regex.IsMatch(FieldData,"^(0x)?"+(string)cond.Value  ))
						return true;
					break;
				case ProtocolInterface.SearchType.EndsWith:
					if(Regex.IsMatch(FieldData,(string)cond.Value+"$"  ))
						return true;
					break;
				case ProtocolInterface.SearchType.Contains:
					if(Regex.IsMatch(FieldData,(string)cond.Value))
						return true;
					break;
			}
			return false;
		}
		/// <summary>Function that gives the packet stream underlying this element</summary>
		public override byte[] CreateBitStream(byte[] payload)
		{
			// The time has no bits in the stream, so the stream and mask are always empty.
			return new byte[0];
		}
		/// <summary>Function that gives the mask for the packet stream underlying this element</summary>
		public override byte[] GetMask(byte[] payloadMask)
		{
			return new byte[0];
		}
		/// <summary>Function that creates the field contents corresponding to the given bit stream</summary>
		public override void SetValue(byte[] Data, byte[] mask)
		{
		}
		/// <summary> Get the unique ID of this element</summary>
		public override ulong ID
		{
			get
			{
				return 8473285500738928902;
			}
		}
	} /* closes class 'Layer0Elem6' */
}
