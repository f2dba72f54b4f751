/*
 * Decodes a piece of a serial-protocol packet into display, search and save forms. Leaf Field
 * classes each take a fixed number of bits from a one-bit-per-byte data stream through
 * ExecuteMain, and Group classes run their children in order, gated on TheVariables.RoutingType.
 * The routing-type-1 group tries its first child and then a 32-bit address field, which applies
 * only while bit 0 of TheVariables.Fmt is clear. The routing-type-2 group wraps a compound whose
 * three children take 8, 5 and 3 bits and build TheVariables.CompID in their actions; the compound
 * then copies CompID into its own value. That build depends on child order, because only the first
 * child assigns CompID outright and the other two OR into it.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;

//-------------------------------------------------------------------------

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	//Layer0.Elem3.Elem18.Elem4.Elem1; Type:8473285500738928865 Exe:take u32()
	public class Layer0Elem3Elem18Elem4Elem1 : Field
	{
		/// <summary>
		/// Raw value of the 32-bit Address. Execute hands it by ref to ExecuteMain, SetValue
		/// rebuilds it bit by bit, and every display, search and save member reads it.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem3Elem18Elem4Elem1(Variables theVariables)
			: base(theVariables)
		{
			// Hex is the default rendering for GetVisual and the parameterless GetValue;
			// GetValue(DisplayTypes) can choose another format per call.
			DisplayFormat = DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
		}
		protected override bool ExecuteConditions(int DataLeft)
		{
			// The field applies only when bit 0 of the shared Fmt is clear; e.g. Fmt 0x2 passes
			// (0x2 & 0x1 is 0) while Fmt 0x3 fails.
			bool Result = true;
// Conditions to test [(!( (Fmt&0x1) == 0x1))] (match=true) (inverse=true) 
			Result &= !((TheVariables.Fmt & 0x1) == 0x1);
			return Result;
		}
		protected override string ExecuteCheck(int DataLeft)
		{
			// Returns one newline-terminated message per failed check, or an empty string when the
			// address is DWORD aligned; e.g. 0x1004 & 0x3 is 0 and passes, while 0x1002 & 0x3 is 2
			// and yields the message.
			string Result = "";
//Check [(FieldData&0x3)!=0 Address not DWORD-aligend ]
			if((FieldData & 0x3) != 0)
				Result += "Address not DWORD-aligend" + "\n";
			return Result;
		}
		/// <summary>
		/// The address has no enumerated values, so the value ID is always VALUEID_UNKNOWN_VALUE
		/// whatever the data holds.
		/// </summary>
		protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
		{
			//ValueCalculation
			//---No default value calculation available
			//---Parameter does not have any value enumerations

			//Valuecalculation to number
			return VALUEID_UNKNOWN_VALUE;
		}
		/// <summary>
		/// Fixed width of 0x20 = 32 bits regardless of DataLeft and DataPtr; the same 32 appears as
		/// the nominal width in GetFieldType.
		/// </summary>
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
//Length=DynamicLength
			return 0x20;  // by default the fixed length	 will be used
		}
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// FieldData goes by ref so the base ExecuteMain can write the decoded value straight
			// into this field.
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}
		public override void Save(Stream packetWriter)
		{
			// Saves under record type 227 with a 4-byte value; Load uses the same code and width,
			// so the two must change together.
			SaveGeneric(packetWriter, 227, FieldData, 4);
		}
		public override bool Load(Stream packetReader, ref Int16 type)
		{
			return LoadGeneric(packetReader, ref type, 227, ref FieldData, 4);
		}
		public override DataTransport GetVisual()
		{
			DataTransport vis = new DataTransport();

			// An invalid element still yields a transport object, marked Invalid, rather than
			// null.
			if(!DataValid)
			{
				vis.TransportType = DataTransport.TransportTypes.Invalid;
				return vis;
			}

			vis.ID = ID;
			vis.Name = "Address";
			vis.Description = "";
			vis.TransportType = DataTransport.TransportTypes.Field;
			vis.Error = Error;
			// Formats the value with the current Length, Mask and DisplayFormat.
			vis.Value = GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);
			vis.ValueDescription = "";
			vis.ChildElems = null;

			return vis;
		}
		public override string GetValue()
		{
			// Returns the formatted value, or null when the field holds no valid data.
			if(DataValid)
			{
				string s;
				s = "";
				if(s != "") //no name
					return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat) + 
						"(" + s + ")";	//value in symbol

				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);  //no symbol
			}
			return null;    //invalid element
		}

		public override string GetValue(DisplayTypes dt)
		{
			// Same formatting as GetValue but with the caller's display type; DisplayFormat itself
			// is left unchanged.
			if (DataValid)
				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, dt);
			return null;    //invalid element
		}
		public override FieldInformation GetFieldType()
		{
			FieldInformation fi = new FieldInformation();
			fi.FieldType = FieldTypes.Unsigned;
			fi.Variability = FieldVariability.Variable;
			// Reports at least the nominal 32 bits even when Length is smaller; e.g. a Length of 0
			// still reports 32.
			fi.Length = Math.Max((ushort)Length, (ushort)32);

			fi.MinValue = 0;
			// 2^32 - 1 = 4294967295; Math.Pow returns a double that is exact at this size, so the
			// cast to ulong loses nothing.
			fi.MaxValue = (ulong)System.Math.Pow(2, 32)-1;

			fi.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Hex,DisplayTypes.Binary,DisplayTypes.Decimal};
			return fi;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			// Registers this field in the lookup table under its display name "Address".
			ElementList.Add("Address", this);
		}
		public override bool Search(SearchConditions cond)
		{
			// Matches only on valid data, and only when cond.Value is a boxed ulong; any other
			// boxed type, e.g. an int, never matches.
			if(DataValid == false)
				return false;
		    if(cond.Value is ulong == false)
				return false;

			switch(cond.Type)
			{
				case SearchType.Equal:
					// For Equal, a search carrying VALUEID_UNKNOWN_VALUE compares raw numbers,
					// while any other value ID is matched against this element's ValueID without
					// looking at the data.
					if(cond.ValueID == VALUEID_UNKNOWN_VALUE)
					{
			            if((ulong)cond.Value == FieldData)
			                return true;
					}
					else if(cond.ValueID == ValueID)
						return true;
                    break;

				case SearchType.LessEqual:
                    // These comparisons are unsigned and ignore cond.Sign, unlike the Completer ID
                    // child fields; e.g. FieldData 0x10 against cond.Value 0x20 matches Less and
                    // LessEqual.
                    if(FieldData <= (ulong)cond.Value)
						return true;
                    break;

				case SearchType.Less:
                    if(FieldData < (ulong)cond.Value)
						return true;
                    break;

				case SearchType.GreaterEqual:
                    if(FieldData >= (ulong)cond.Value)
						return true;
                    break;

				case SearchType.Greater:
                    if(FieldData > (ulong)cond.Value)
						return true;
                    break;
			}
			// Search types not listed in the switch fall through to no match.
			return false;
		}
		public override byte[] CreateBitStream(byte[] payload)
		{
			if(!DataValid)
				return new byte[0];	//invalid element

			// One byte per bit, most significant bit first, each byte holding 0 or 1.
			byte[] bitStream = new byte[Length];   // starting with transmission order

			for (int i = 0 ; i < Length ; i++ )
			{
				// Bit Length-i-1 goes to slot i; e.g. with Length 32 and FieldData 0x80000001,
				// slots 0 and 31 hold 1 and all others 0.
				bitStream[i] = (byte)((FieldData >> (Length-i-1)) & 0x1);
			}
			return bitStream;
		}
		public override byte[] GetMask(byte[] payloadMask)
		{
			if (!DataValid)
				return new byte[0];    //invalid element

			if (Mask == null)
				return new byte[Length];   //no mask

			return Mask;
		}
		public override void SetValue(byte[] Data, byte[] mask)
		{
			if(DataValid)
			{
				// Does nothing unless DataValid is already set; the old value is cleared so bits
				// from an earlier decode cannot survive in the new one.
				FieldData = 0;

				//the first = HI-bit: the m_data[0]& 0x01 will placed into the HI - bit of FieldData
				//the last = LO-bit: msb-bit is cut off
				int i = 0;
				// Takes only bit 0 of each input byte, matching CreateBitStream's layout, and
				// stops at whichever of Length and Data.Length is smaller; a short Data fills the
				// high bits and leaves the low bits 0.
				for(; (i < Length) & (i < Data.Length) ; i++)
				{
					FieldData |= ((uint)(Data[i]  & 0x01) << (Length-i-1));
				}

				// i never exceeds Length, so the new mask always has Length zeroed bytes before
				// SetValueGeneric receives the caller's mask and the number of bits taken.
				Mask = new byte[Math.Max(i, Length)];

				SetValueGeneric(mask,i);
			}
		}
		public override ulong ID
		{
			get
			{
				// Fixed element ID, the same number given as the type in the class comment;
				// GetVisual reports it.
				return 8473285500738928865;
			}
		}
	}

	/// <summary>
	/// Group used when RoutingType is 1; it offers the input to its two children in Elems order.
	/// </summary>
	public class Layer0Elem3Elem18Elem4 : Group
	{
		public Layer0Elem3Elem18Elem4(Variables theVariables)
			: base(theVariables)
		{
			// Typ identifies this group's type, and the Elems order fixes the order in which
			// children see the data.
			Typ = 8473285500738928863;
			Elems = new Element[2];
			Elems[0] = new Layer0Elem3Elem18Elem4Elem0(theVariables);
			Elems[1] = new Layer0Elem3Elem18Elem4Elem1(theVariables);
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
// Entry Conditions [(RoutingType!=1)] (match=false)
			if(TheVariables.RoutingType != 1)
				return false;

			// The first child whose Execute returns true ends the loop, so the address field is
			// tried only when the first child returns false.
			foreach (Element el in Elems)
				if (el.Execute(Data, mask, ref DataPtr,ignoreBufferUnderrun))
					return true;

			return false;
		}
	}

	//Layer0.Elem3.Elem18.Elem5.Elem0.Elem0; Type:8473285500738928868 Exe:take u8()
	public class Layer0Elem3Elem18Elem5Elem0Elem0 : Field
	{
		/// <summary>
		/// Bus number; its action shifts it into the high byte of the shared CompID.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem3Elem18Elem5Elem0Elem0(Variables theVariables)
			: base(theVariables)
		{
			DisplayFormat = DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
// Actions to do [(CompID=(FieldData<<8))] ()
			TheVariables.CompID = (ushort)(FieldData << 8);
		}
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
			//ValueCalculation
			//---No default value calculation available
			//---Parameter does not have any value enumerations

			//Valuecalculation to number
			return VALUEID_UNKNOWN_VALUE;
		}
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
//Length=DynamicLength
			return 0x8;  // by default the fixed length	 will be used
		}
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}
		public override void Save(Stream packetWriter)
		{
			// Record type 230 with one stored byte, enough for the full 8-bit value.
			SaveGeneric(packetWriter, 230, FieldData, 1);
		}
		public override bool Load(Stream packetReader, ref Int16 type)
		{
			return LoadGeneric(packetReader, ref type, 230, ref FieldData, 1);
		}
		public override DataTransport GetVisual()
		{
			DataTransport vis = new DataTransport();

			if(!DataValid)
			{
				vis.TransportType = DataTransport.TransportTypes.Invalid;
				return vis;
			}

			vis.ID = ID;
			vis.Name = "Bus Number (Completer)";
			vis.Description = "";
			vis.TransportType = DataTransport.TransportTypes.Field;
			vis.Error = Error;
			vis.Value = GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);
			vis.ValueDescription = "";
			vis.ChildElems = null;

			return vis;
		}
		public override string GetValue()
		{
			if(DataValid)
			{
				string s;
				s = "";
				if(s != "") //no name
					return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat) + 
						"(" + s + ")";	//value in symbol

				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);  //no symbol
			}
			return null;    //invalid element
		}

		public override string GetValue(DisplayTypes dt)
		{
			if (DataValid)
				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, dt);
			return null;    //invalid element
		}
		public override FieldInformation GetFieldType()
		{
			FieldInformation fi = new FieldInformation();
			fi.FieldType = FieldTypes.Unsigned;
			fi.Variability = FieldVariability.Variable;
			fi.Length = Math.Max((ushort)Length, (ushort)8);

			fi.MinValue = 0;
			fi.MaxValue = (ulong)System.Math.Pow(2, 8)-1;

			fi.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Hex,DisplayTypes.Binary,DisplayTypes.Decimal};
			return fi;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Bus Number (Completer)", this);
		}
		public override bool Search(SearchConditions cond)
		{
			if(DataValid == false)
				return false;
			if(cond.Value is ulong == false)
				return false;

			switch(cond.Type)
			{
				case SearchType.Equal:
					if(cond.ValueID == VALUEID_UNKNOWN_VALUE)
					{
			            // The search value is converted to long and multiplied by cond.Sign, so a
			            // sign of -1 makes the bound negative; e.g. value 3 with Sign -1 gives -3,
			            // and a bus number of 0 then matches Greater but not Equal.
			            if((long)FieldData == ((long)((ulong)cond.Value) * cond.Sign))
			                return true;
					}
					else if(cond.ValueID == ValueID)
						return true;
                    break;

				case SearchType.LessEqual:
                    if((long)FieldData <= ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.Less:
                    if((long)FieldData < ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.GreaterEqual:
                    if((long)FieldData >= ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.Greater:
                    if((long)FieldData > ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;
			}

			return false;
		}
		public override byte[] CreateBitStream(byte[] payload)
		{
			if(!DataValid)
				return new byte[0];	//invalid element

			byte[] bitStream = new byte[Length];   // starting with transmission order

			for (int i = 0 ; i < Length ; i++ )
			{
				// e.g. bus number 0xA5 (10100101) becomes the slots 1,0,1,0,0,1,0,1.
				bitStream[i] = (byte)((FieldData >> (Length-i-1)) & 0x1);
			}
			return bitStream;
		}
		public override byte[] GetMask(byte[] payloadMask)
		{
			if (!DataValid)
				return new byte[0];    //invalid element

			if (Mask == null)
				return new byte[Length];   //no mask

			return Mask;
		}
		public override void SetValue(byte[] Data, byte[] mask)
		{
			if(DataValid)
			{
				FieldData = 0;

				//the first = HI-bit: the m_data[0]& 0x01 will placed into the HI - bit of FieldData
				//the last = LO-bit: msb-bit is cut off
				int i = 0;
				for(; (i < Length) & (i < Data.Length) ; i++)
				{
					// e.g. Data {1,0,1} on this 8-bit field fills only the top three bits, giving
					// 0xA0, because the loop ends at Data.Length.
					FieldData |= ((uint)(Data[i]  & 0x01) << (Length-i-1));
				}

				Mask = new byte[Math.Max(i, Length)];

				SetValueGeneric(mask,i);
			}
		}
		public override ulong ID
		{
			get
			{
				return 8473285500738928868;
			}
		}
	}

	//Layer0.Elem3.Elem18.Elem5.Elem0.Elem1; Type:8473285500738928869 Exe:take u5()
	public class Layer0Elem3Elem18Elem5Elem0Elem1 : Field
	{
		/// <summary>
		/// Device number, 5 bits, placed in bits 7 to 3 of CompID by its action.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem3Elem18Elem5Elem0Elem1(Variables theVariables)
			: base(theVariables)
		{
			DisplayFormat = DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
// Actions to do [(CompID|=(FieldData<<3))] ()
			TheVariables.CompID |= (ushort)(FieldData << 3);
		}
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
			//ValueCalculation
			//---No default value calculation available
			//---Parameter does not have any value enumerations

			//Valuecalculation to number
			return VALUEID_UNKNOWN_VALUE;
		}
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
//Length=DynamicLength
			return 0x5;  // by default the fixed length	 will be used
		}
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}
		public override void Save(Stream packetWriter)
		{
			// Record type 231; one byte holds all 5 bits.
			SaveGeneric(packetWriter, 231, FieldData, 1);
		}
		public override bool Load(Stream packetReader, ref Int16 type)
		{
			return LoadGeneric(packetReader, ref type, 231, ref FieldData, 1);
		}
		public override DataTransport GetVisual()
		{
			DataTransport vis = new DataTransport();

			if(!DataValid)
			{
				vis.TransportType = DataTransport.TransportTypes.Invalid;
				return vis;
			}

			vis.ID = ID;
			vis.Name = "Device Number (Completer)";
			vis.Description = "";
			vis.TransportType = DataTransport.TransportTypes.Field;
			vis.Error = Error;
			vis.Value = GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);
			vis.ValueDescription = "";
			vis.ChildElems = null;

			return vis;
		}
		public override string GetValue()
		{
			if(DataValid)
			{
				string s;
				s = "";
				if(s != "") //no name
					return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat) + 
						"(" + s + ")";	//value in symbol

				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);  //no symbol
			}
			return null;    //invalid element
		}

		public override string GetValue(DisplayTypes dt)
		{
			if (DataValid)
				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, dt);
			return null;    //invalid element
		}
		public override FieldInformation GetFieldType()
		{
			FieldInformation fi = new FieldInformation();
			fi.FieldType = FieldTypes.Unsigned;
			fi.Variability = FieldVariability.Variable;
			fi.Length = Math.Max((ushort)Length, (ushort)5);

			fi.MinValue = 0;
			fi.MaxValue = (ulong)System.Math.Pow(2, 5)-1;

			fi.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Hex,DisplayTypes.Binary,DisplayTypes.Decimal};
			return fi;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Device Number (Completer)", this);
		}
		public override bool Search(SearchConditions cond)
		{
			if(DataValid == false)
				return false;
			if(cond.Value is ulong == false)
				return false;

			switch(cond.Type)
			{
				case SearchType.Equal:
					if(cond.ValueID == VALUEID_UNKNOWN_VALUE)
					{
			            if((long)FieldData == ((long)((ulong)cond.Value) * cond.Sign))
			                return true;
					}
					else if(cond.ValueID == ValueID)
						return true;
                    break;

				case SearchType.LessEqual:
                    if((long)FieldData <= ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.Less:
                    if((long)FieldData < ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.GreaterEqual:
                    if((long)FieldData >= ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.Greater:
                    if((long)FieldData > ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;
			}

			return false;
		}
		public override byte[] CreateBitStream(byte[] payload)
		{
			if(!DataValid)
				return new byte[0];	//invalid element

			byte[] bitStream = new byte[Length];   // starting with transmission order

			for (int i = 0 ; i < Length ; i++ )
			{
				// e.g. device 0x13 (10011) gives the slots 1,0,0,1,1.
				bitStream[i] = (byte)((FieldData >> (Length-i-1)) & 0x1);
			}
			return bitStream;
		}
		public override byte[] GetMask(byte[] payloadMask)
		{
			if (!DataValid)
				return new byte[0];    //invalid element

			if (Mask == null)
				return new byte[Length];   //no mask

			return Mask;
		}
		public override void SetValue(byte[] Data, byte[] mask)
		{
			if(DataValid)
			{
				FieldData = 0;

				//the first = HI-bit: the m_data[0]& 0x01 will placed into the HI - bit of FieldData
				//the last = LO-bit: msb-bit is cut off
				int i = 0;
				for(; (i < Length) & (i < Data.Length) ; i++)
				{
					FieldData |= ((uint)(Data[i]  & 0x01) << (Length-i-1));
				}

				// The mask array is Length bytes long (5 here), since i stops at Length at most.
				Mask = new byte[Math.Max(i, Length)];

				SetValueGeneric(mask,i);
			}
		}
		public override ulong ID
		{
			get
			{
				return 8473285500738928869;
			}
		}
	}

	//Layer0.Elem3.Elem18.Elem5.Elem0.Elem2; Type:8473285500738928870 Exe:take u3()
	public class Layer0Elem3Elem18Elem5Elem0Elem2 : Field
	{
		/// <summary>
		/// Function number, 3 bits, placed in the lowest bits of CompID.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem3Elem18Elem5Elem0Elem2(Variables theVariables)
			: base(theVariables)
		{
			DisplayFormat = DisplayTypes.Hex;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
// Actions to do [(CompID|=FieldData)] ()
			TheVariables.CompID |= FieldData;
		}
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
			//ValueCalculation
			//---No default value calculation available
			//---Parameter does not have any value enumerations

			//Valuecalculation to number
			return VALUEID_UNKNOWN_VALUE;
		}
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
//Length=DynamicLength
			return 0x3;  // by default the fixed length	 will be used
		}
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}
		public override void Save(Stream packetWriter)
		{
			// Record type 232 with one stored byte.
			SaveGeneric(packetWriter, 232, FieldData, 1);
		}
		public override bool Load(Stream packetReader, ref Int16 type)
		{
			return LoadGeneric(packetReader, ref type, 232, ref FieldData, 1);
		}
		public override DataTransport GetVisual()
		{
			DataTransport vis = new DataTransport();

			if(!DataValid)
			{
				vis.TransportType = DataTransport.TransportTypes.Invalid;
				return vis;
			}

			vis.ID = ID;
			vis.Name = "Function Number (Completer)";
			vis.Description = "";
			vis.TransportType = DataTransport.TransportTypes.Field;
			vis.Error = Error;
			vis.Value = GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);
			vis.ValueDescription = "";
			vis.ChildElems = null;

			return vis;
		}
		public override string GetValue()
		{
			if(DataValid)
			{
				string s;
				s = "";
				if(s != "") //no name
					return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat) + 
						"(" + s + ")";	//value in symbol

				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);  //no symbol
			}
			return null;    //invalid element
		}

		public override string GetValue(DisplayTypes dt)
		{
			if (DataValid)
				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, dt);
			return null;    //invalid element
		}
		public override FieldInformation GetFieldType()
		{
			FieldInformation fi = new FieldInformation();
			fi.FieldType = FieldTypes.Unsigned;
			fi.Variability = FieldVariability.Variable;
			fi.Length = Math.Max((ushort)Length, (ushort)3);

			fi.MinValue = 0;
			fi.MaxValue = (ulong)System.Math.Pow(2, 3)-1;

			fi.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Hex,DisplayTypes.Binary,DisplayTypes.Decimal};
			return fi;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Function Number (Completer)", this);
		}
		public override bool Search(SearchConditions cond)
		{
			if(DataValid == false)
				return false;
			if(cond.Value is ulong == false)
				return false;

			switch(cond.Type)
			{
				case SearchType.Equal:
					if(cond.ValueID == VALUEID_UNKNOWN_VALUE)
					{
			            // Same signed comparison as the other Completer ID fields; e.g. function 7
			            // with value 7 and Sign 1 matches Equal, GreaterEqual and LessEqual.
			            if((long)FieldData == ((long)((ulong)cond.Value) * cond.Sign))
			                return true;
					}
					else if(cond.ValueID == ValueID)
						return true;
                    break;

				case SearchType.LessEqual:
                    if((long)FieldData <= ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.Less:
                    if((long)FieldData < ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.GreaterEqual:
                    if((long)FieldData >= ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;

				case SearchType.Greater:
                    if((long)FieldData > ((long)((ulong)cond.Value) * cond.Sign))
						return true;
                    break;
			}

			return false;
		}
		public override byte[] CreateBitStream(byte[] payload)
		{
			if(!DataValid)
				return new byte[0];	//invalid element

			byte[] bitStream = new byte[Length];   // starting with transmission order

			for (int i = 0 ; i < Length ; i++ )
			{
				bitStream[i] = (byte)((FieldData >> (Length-i-1)) & 0x1);
			}
			return bitStream;
		}
		public override byte[] GetMask(byte[] payloadMask)
		{
			if (!DataValid)
				return new byte[0];    //invalid element

			if (Mask == null)
				return new byte[Length];   //no mask

			return Mask;
		}
		public override void SetValue(byte[] Data, byte[] mask)
		{
			if(DataValid)
			{
				FieldData = 0;

				//the first = HI-bit: the m_data[0]& 0x01 will placed into the HI - bit of FieldData
				//the last = LO-bit: msb-bit is cut off
				int i = 0;
				for(; (i < Length) & (i < Data.Length) ; i++)
				{
					// e.g. Data {1,1} on this 3-bit field gives 110 = 6, since the last bit has no
					// input byte.
					FieldData |= ((uint)(Data[i]  & 0x01) << (Length-i-1));
				}

				Mask = new byte[Math.Max(i, Length)];

				SetValueGeneric(mask,i);
			}
		}
		public override ulong ID
		{
			get
			{
				return 8473285500738928870;
			}
		}
	}

	//Layer0.Elem3.Elem18.Elem5.Elem0; Type:8473285500738928867
	public class Layer0Elem3Elem18Elem5Elem0 : Group
	{
		/// <summary>
		/// The compound keeps its own error, value and validity, apart from the children's state;
		/// after construction only Execute, Load and Reset change them.
		/// </summary>
		private string Error;
		/// <summary>
		/// Copy of CompID taken after the children run; the group shows it as a 16-bit value.
		/// </summary>
		private uint FieldData;
		private bool DataValid;
		private DisplayTypes displayType;

		public Layer0Elem3Elem18Elem5Elem0(Variables theVariables)
			: base(theVariables)
		{
			Typ = 8473285500738928867;
			DataValid = false;
			displayType = DisplayTypes.Hex;
			Error = "";
			Elems = new Element[3];
			Elems[0] = new Layer0Elem3Elem18Elem5Elem0Elem0(theVariables);
			Elems[1] = new Layer0Elem3Elem18Elem5Elem0Elem1(theVariables);
			Elems[2] = new Layer0Elem3Elem18Elem5Elem0Elem2(theVariables);
		}

		/// <summary>
		/// Walks IDs in pre-order. A ulong.MaxValue start returns this group's ID when valid, while
		/// passing this group's ID turns the cursor back into MaxValue so the children are searched
		/// from the start marker. The first child returning something other than MaxValue wins; if
		/// none does, MaxValue comes back, meaning there is no next ID.
		/// </summary>
		public override ulong GetNextID(ref ulong ID)
		{
			// groups fetch the next id in memory of their child's list
			if ((ID == ulong.MaxValue) && DataValid)
				return this.ID;

			if (ID == this.ID)
				ID = ulong.MaxValue;

			ulong next = ulong.MaxValue;
			foreach (Element e in Elems)
			{
				next = e.GetNextID(ref ID);
				if (next != ulong.MaxValue)
					break;
			}

			return next;
		}

			public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
		
			// Remembers the start position so the group can tell afterwards whether its children
			// advanced DataPtr.
			long DataBefore = DataPtr;
			foreach (Element e in Elems)
			{
				// A child returning true ends the group at once, leaving DataValid, FieldData and
				// Error as they were.
				if(e.Execute(Data, mask, ref DataPtr,ignoreBufferUnderrun))
					return true;
			}

			// Only movement of DataPtr marks the group valid; e.g. after 8 + 5 + 3 = 16 bits the
			// pointer has moved and CompID 0x121D becomes this group's value, while an unmoved
			// pointer marks the group invalid.
			if (DataBefore != DataPtr)
			{
				DataValid = true;
				FieldData = TheVariables.CompID;
			}
			else
				DataValid = false;

			// Error is always cleared here, so after a decode Save writes the positive code; only
			// Load can bring back an error text.
			Error = "";
			return false;

		}
		public override void Save(Stream PacketWriter)
		{
			// An invalid group writes nothing, not even its header, so its record is absent from
			// the stream.
			if(!DataValid)
				return;
			if (Error.Length > 0)
			{
				// A negative type code flags that an error string follows: a length, then its
				// ASCII bytes.
				PacketWriter.Write(BitConverter.GetBytes((short)-229), 0, 2);
				byte[] errByteArray = Encoding.ASCII.GetBytes(Error);
				PacketWriter.Write(BitConverter.GetBytes(errByteArray.Length), 0, 2);
				PacketWriter.Write(errByteArray, 0, errByteArray.Length);
			}
			else
				PacketWriter.Write(BitConverter.GetBytes((short)229), 0, 2);

			// Marshal.SizeOf of a uint is 4, so the value takes four bytes. The three children
			// follow in Elems order, which is the order Load reads them back.
			PacketWriter.Write(BitConverter.GetBytes(FieldData), 0, Marshal.SizeOf(FieldData));
			Elems[0].Save(PacketWriter);
			Elems[1].Save(PacketWriter);
			Elems[2].Save(PacketWriter);
		}

		/// <summary>
		/// Clears the group's own DataValid after base.Reset, because that field is private to this
		/// class.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			DataValid = false;
		}

		public override bool Load(Stream PacketReader, ref Int16 Type)
		{
			// Accepts only 229 or -229; any other header returns false before anything is read.
			if (Math.Abs(Type) != 229)
				return false;

			byte[] byteArray;
			// A negative type means the error record written by Save follows: a 2-byte length,
			// then that many ASCII bytes.
			if (Type < 0)
			{
				//read error
				byteArray = new byte[2];
				PacketReader.Read(byteArray, 0, 2);
				int strLength = BitConverter.ToInt16(byteArray, 0);
				byteArray = new byte[strLength];
				PacketReader.Read(byteArray, 0, strLength);
				Error = Encoding.ASCII.GetString(byteArray);
			}
			else
				Error = "";

			// Four bytes for the stored CompID copy, mirroring the 4-byte write in Save.
			byteArray = new byte[4];
			PacketReader.Read(byteArray, 0, 4);
			FieldData = BitConverter.ToUInt32(byteArray, 0);

			// Read Header information of the element fields because most of the 
			// fields are defined as optional.
			bool Loaded = false;

			// The 4-byte buffer is reused, and only its first two bytes are filled with the next
			// record's type. That type is then offered to each child in turn through the ref
			// parameter.
			PacketReader.Read(byteArray, 0, 2);
			Type = BitConverter.ToInt16(byteArray, 0);
			Loaded |= Elems[0].Load(PacketReader, ref Type);
			Loaded |= Elems[1].Load(PacketReader, ref Type);
			Loaded |= Elems[2].Load(PacketReader, ref Type);

			// The group counts as valid if at least one child loaded, even when the others did
			// not.
			DataValid = Loaded;
			return Loaded;
		}

		public override DataTransport GetVisual()
		{
			DataTransport vis = new DataTransport();

			// ID, name and description are filled before the validity check, so even an invalid
			// transport carries them, unlike the leaf fields.
			vis.ID = ID;
			vis.Name = "Completer ID";
			vis.Description = "";

			if(!DataValid)
			{
				vis.TransportType = DataTransport.TransportTypes.Invalid;
				return vis;
			}

			vis.TransportType = DataTransport.TransportTypes.Group;
			// Formats the stored value as 16 bits with no mask, e.g. 0x121D in Hex, using the
			// group's own displayType.
			vis.Value = GlobalFunctions.StringFromField(FieldData, 16, null, displayType);
			vis.ValueDescription = null;

			vis.Error = "";

			// Children are added in Elems order (bus, device, function), and each may be an
			// Invalid transport.
			vis.ChildElems = new System.Collections.ArrayList();
			vis.ChildElems.Add(Elems[0].GetVisual());
			vis.ChildElems.Add(Elems[1].GetVisual());
			vis.ChildElems.Add(Elems[2].GetVisual());

			return vis;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Completer ID", this);
			// Registers the group under its own name, then calls the base implementation with the
			// same table.
			base.FillElementList(ElementList);
		}

		public override bool Search(SearchConditions cond)
		{
			// Matches only when valid and when cond.Value is a boxed ulong; the ValueID path the
			// leaf fields use for Equal is not consulted here.
			if (DataValid && cond.Value is ulong)
			{
                // Unlike the leaf fields, this does not apply cond.Sign.
                switch(cond.Type)
                {
                    case SearchType.Equal:
                        if(FieldData == (ulong)cond.Value)
                            return true;
                        break;

                    case SearchType.LessEqual:
                        if(FieldData <= (ulong)cond.Value)
                            return true;
                        break;

                    case SearchType.Less:
                        if(FieldData < (ulong)cond.Value)
                            return true;
                        break;

                    case SearchType.GreaterEqual:
                        if(FieldData >= (ulong)cond.Value)
                            return true;
                        break;

                    case SearchType.Greater:
                        if(FieldData > (ulong)cond.Value)
                            return true;
                        break;
                }
			}
			return false;
		}

		public override string GetValue()
		{
			// Formats with 16 bits and no mask; null marks an invalid group.
			if (DataValid)
				return GlobalFunctions.StringFromField(FieldData, 16, null, displayType);

			return null;
		}

		public override FieldInformation GetFieldType()
		{
			FieldInformation fi = new FieldInformation();

			// Reported as compound with constant variability and a 32-bit maximum; no Length is
			// set here.
			fi.FieldType = FieldTypes.Compound;
			fi.Variability = FieldVariability.Constant;
			fi.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Hex,DisplayTypes.Binary,DisplayTypes.Decimal};

			fi.MinValue = 0;
			fi.MaxValue = (ulong)System.Math.Pow(2, 32)-1;

			return fi;
		}

		/// <summary>
		/// Backed by the group's own displayType, so GetValue and GetVisual follow changes made
		/// through this property.
		/// </summary>
		public override ProtocolInterface.DisplayTypes DisplayFormat
		{
			get
			{
				return displayType;
			}
			set
			{
				displayType = value;
			}
		}

		/// <summary>
		/// Reports the group's own validity, as set by Execute, Load and Reset.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				return DataValid;
			}
		}

	}
	//Layer0.Elem3.Elem18.Elem5; Type:8473285500738928866 Exe:take group(max(1))
	public class Layer0Elem3Elem18Elem5 : Group
	{
		/// <summary>
		/// Group that wraps the Completer ID compound and runs it only when RoutingType is 2.
		/// </summary>
		public Layer0Elem3Elem18Elem5(Variables theVariables)
			: base(theVariables)
		{
			Typ = 8473285500738928866;
			Elems = new Element[1];
			Elems[0] = new Layer0Elem3Elem18Elem5Elem0(theVariables);
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
// Entry Conditions [(RoutingType==2)] (match=true)
			if(TheVariables.RoutingType != 2)
				return false;

			// For any other routing type the compound never runs, so CompID keeps its earlier
			// value; otherwise the single child's result is returned as is.
			foreach (Element el in Elems)
				if (el.Execute(Data, mask, ref DataPtr,ignoreBufferUnderrun))
					return true;

			return false;
		}
	}
}
