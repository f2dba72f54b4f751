/*
 * Defines five fixed-width bit fields for a serial protocol decoder. Each is a Field subclass that
 * keeps its bits in a uint FieldData: a 4-bit and a 2-bit field both shown as "Reserved", a 1-bit
 * "TLP Digest" flag, a 1-bit "TLP poisoned" flag and a 2-bit "Attr" field. Decoding goes through
 * Execute into the base ExecuteMain, with FieldData passed by reference. The protected Execute*
 * overrides give each field its width, checks and named value. The decoded FieldData then feeds
 * display (GetVisual, GetValue), Search, Save and Load, and CreateBitStream and SetValue convert
 * it to and from a one-byte-per-bit array. The digest field's value checks also write the shared
 * Variables.Digest flag.
 */
using System;
using System.IO;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Four-bit field named "Reserved". It has no named values, so ExecuteValue reports it as
	/// untestable, and ExecuteCheck flags any nonzero content.
	/// </summary>
	public class Layer0Elem3Elem10 : Field
	{
		/// <summary>
		/// Decoded bits, most significant first: the bit at stream position i of a Length-bit field
		/// sits at bit Length-1-i. It stays 0 until Execute, Load or SetValue fills it.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem3Elem10(Variables theVariables) : base(theVariables)
		{
			// Decimal is the default format for GetVisual and the no-argument GetValue;
			// GetValue(DisplayTypes) replaces it for a single call.
			DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}

		/// <summary>
		/// Empty: this field has no extra actions and leaves DataPtr unchanged.
		/// </summary>
		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
		}

		/// <summary>
		/// Returns true unconditionally, so the field has no presence condition of its own.
		/// </summary>
		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}

		protected override string ExecuteCheck(int DataLeft)
		{
			string ret="";
			// Any nonzero value adds a line. For example, FieldData 5 gives "Reserved not 0\n" and
			// FieldData 0 gives an empty string.
			if(FieldData != 0) ret += "Reserved not 0\n";
			return ret;
		}

		protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
		{
			// No named values exist here, so the result is UNTESTABLE whatever FieldData holds,
			// and Error is never touched.
			return (UInt16)(ValidValues.UNTESTABLE);
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of 4 bits, independent of DataLeft and DataPtr.
			return 4;
		}

		public override bool Execute(byte[] Data, byte[] mask,ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// FieldData is passed by reference, so ExecuteMain writes the decoded bits straight
			// into this field; mask and ignoreBufferUnderrun are forwarded unchanged.
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// 159 is this field's tag; Load passes the same number, so change both together.
			SaveGeneric(packetWriter, 159, FieldData,1);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader,ref type,159, ref FieldData,1);
		}

		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();
			// An invalid field yields a transport that carries only the Invalid type, with no ID,
			// name or value.
			if (!DataValid)
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
			}
			else
			{
				dt.ID = ID;
				dt.Name = "Reserved";
				dt.Description = "";
				dt.TransportType = DataTransport.TransportTypes.Field;
				dt.Error = Error;
				// The text is formatted from the raw bits, Length and Mask in the default Decimal
				// format.
				dt.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription = "";
				dt.ChildElems = null;
			}
			return dt;
		}

		public override string GetValue()
		{
			string ret;
			// Null, not an empty string, signals that no data has been decoded.
			if (!DataValid) return null;

			ret = "";

			if (ret != "")
			{
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat) + "(" +  ret + ")";
			}
			else
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
		}
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (!DataValid) return(null);
			// Uses the caller's display type instead of DisplayFormat; it still returns null when
			// no data is decoded.
			return(GlobalFunctions.StringFromField(FieldData,Length,Mask,dt));
		}

		public override FieldInformation GetFieldType()
		{
			FieldInformation tmp = new FieldInformation();
			tmp.FieldType=ProtocolInterface.FieldTypes.Unsigned;
			tmp.Variability=ProtocolInterface.FieldVariability.Constant;
			// The reported width never drops below the fixed 4 bits, even when Length is smaller.
			tmp.Length=Math.Max((UInt16)(Length),(UInt16)(4));
			tmp.MinValue=0;
			// 2^4 - 1 = 15, the largest value 4 bits can hold.
			tmp.MaxValue=(UInt16)(Math.Pow(2, 4) - 1);
			tmp.SupportedDisplayTypes=new DisplayTypes[] {ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Decimal};
			return tmp;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			// Registers this field under its display name.
			ElementList.Add("Reserved",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			long Value;
			if (!DataValid) return(false);
			// Only a boxed UInt64 is accepted. Any other type, including a boxed uint or long,
			// makes the search fail.
			if (!(cond.Value is UInt64))
			{
				return(false);
			}
			else
				Value = (long)(UInt64)(cond.Value) * cond.Sign;
			switch (cond.Type)
			{
				case SearchType.Equal:
					// A specific ValueID makes Equal compare value IDs instead of raw bits; only
					// ANY falls through to the numeric comparison with FieldData.
					if (cond.ValueID != (UInt16)(ValidValues.ANY))
					{
						if (cond.ValueID == ValueID) return(true);
					}
					else if (Convert.ToInt64(FieldData) == Value) return(true);
					break;
				case SearchType.LessEqual:
					if (Convert.ToInt64(FieldData) <= Value) return(true);
					break;
				case SearchType.Less:
					if (Convert.ToInt64(FieldData) < Value) return(true);
					break;
				case SearchType.GreaterEqual:
					if (Convert.ToInt64(FieldData) >= Value) return(true);
					break;
				case SearchType.Greater:
					if (Convert.ToInt64(FieldData) > Value) return(true);
					break;
				// Search types other than the five handled above never match.
				default:
					break;
			}
			return(false);
		}

		public override byte[] CreateBitStream(byte[] payload)
		{
			int ctr;
			byte[] ret;
			// Returns an empty array, not null, when no data has been decoded.
			if (!DataValid) return (new byte[0]);
			ret = new byte[Length];
			for(ctr=0;ctr<Length;ctr++)
			{
				// One output byte per bit, most significant first. With Length 4 and FieldData 6
				// (binary 0110), the result is {0,1,1,0}.
				ret[ctr] = (byte)((FieldData >> (Length-ctr-1)) & 1);
			}
			return(ret);
		}

		public override byte[] GetMask(byte[] payloadMask)
		{
			byte[] retMask;
			if (!DataValid) return (new byte[0]);
			// Without a stored mask, a new all-zero array of Length bytes is returned. Otherwise
			// Mask itself is returned, not a copy, so writes to the result change this field's
			// mask.
			if(Mask == null)
			{
				retMask = new byte[Length];
			}
			else
			{
				retMask = Mask;
			}
			return(retMask);
		}
		public override void SetValue(byte[] Data,byte[] mask)
		{
			if (!DataValid) return;
			int ctr;
			FieldData=0;
			// Inverse of CreateBitStream: only the low bit of each byte counts, and at most Length
			// bytes are read. Data {1,0,1,1} with Length 4 gives 8+0+2+1 = 11. A shorter Data such
			// as {1,1} gives 12, because the missing low bits stay 0.
			for(ctr=0;ctr < Length && ctr < Data.Length;ctr++)
			{
				FieldData += (uint)((Data[ctr] & 1) << (Length - ctr - 1));
			}
			// ctr never exceeds Length, so the new Mask is always Length zero bytes.
			// SetValueGeneric then receives the caller's mask and the number of bits actually
			// copied.
			Mask = new byte[Math.Max(ctr,Length)];
			SetValueGeneric(mask,ctr);
		}
		public override System.UInt64 ID 
		{
			// Fixed identifier for this field, which GetVisual copies into the transport; each
			// class in this file returns a different value.
			get{return(8473285500738928797UL);}
		}
	} // public class Layer0Elem3Elem10
	/// <summary>
	/// Recognises value 0 of the digest field and, as a side effect, clears the shared
	/// Variables.Digest flag. Any other value leaves the flag unchanged.
	/// </summary>
	public class Layer0Elem3Elem11Value1
	{
		public static bool Check(uint Value,Variables TheVariables)
		{
			bool ret = (Value == 0);
			if(ret) TheVariables.Digest = false;
			return ret;
		}
	} // public class Layer0Elem3Elem11Value1
	/// <summary>
	/// Recognises value 1 and sets the shared Variables.Digest flag. Together with Value1, this
	/// keeps Digest in step with the last matched digest value.
	/// </summary>
	public class Layer0Elem3Elem11Value2
	{
		public static bool Check(uint Value,Variables TheVariables)
		{
			bool ret = (Value == 1);
			if(ret) TheVariables.Digest = true;
			return ret;
		}
	} // public class Layer0Elem3Elem11Value2
	/// <summary>
	/// One-bit "TLP Digest" field with named values Absent (0) and Present (1). Evaluating its
	/// value writes the shared Digest flag in Variables, which other code holding the same
	/// Variables can read.
	/// </summary>
	public class Layer0Elem3Elem11 : Field
	{
		protected uint FieldData = 0;

		public Layer0Elem3Elem11(Variables theVariables) : base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}

		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
		}

		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}

		protected override string ExecuteCheck(int DataLeft)
		{
			return "";
		}

		protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
		{
			// The order matters for the side effect. FieldData 0 matches Value1 first, clears
			// Digest and returns absent without calling Value2. FieldData 1 fails Value1, leaving
			// Digest untouched, and then Value2 sets it and returns present.
			if (Layer0Elem3Elem11Value1.Check(FieldData,TheVariables)) return((UInt16)ValidValues.absent);
			if (Layer0Elem3Elem11Value2.Check(FieldData,TheVariables)) return((UInt16)ValidValues.present);
			// Reached only for values other than 0 and 1. The message is appended to any earlier
			// Error text unless checking is disabled, and Digest keeps its previous value.
			if (!DisableCheck) Error = Error + "Invalid Value";
			return (UInt16)(ValidValues.UNKNOWN);
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of a single bit.
			return 1;
		}

		public override bool Execute(byte[] Data, byte[] mask,ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// Tag 160; Load below must use the same number.
			SaveGeneric(packetWriter, 160, FieldData,1);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader,ref type,160, ref FieldData,1);
		}

		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();
			if (!DataValid)
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
			}
			else
			{
				dt.ID = ID;
				dt.Name = "TLP Digest";
				dt.Description = "";
				dt.TransportType = DataTransport.TransportTypes.Field;
				dt.Error = Error;
				dt.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription = "";
				// Known IDs get a label. UNKNOWN and any other ID leave the description empty.
				switch ((ValidValues)ValueID)
				{
					case ValidValues.absent:
						dt.ValueDescription = "Absent";
						break;
					case ValidValues.present:
						dt.ValueDescription = "Present";
						break;
				}
				// A null mask counts as all zeros. The label replaces the digits only when every
				// mask byte is 0 and the ID is known. For example, FieldData 1 with no mask shows
				// "Present", while a mask byte of 1 keeps the numeric text.
				bool allZeros = true;
				if(Mask != null)
				{
					for(int ctr=0;ctr < Mask.Length;ctr++)
					{
						allZeros = allZeros && Mask[ctr]==0;
					}
				}
				if(allZeros)
				{
					if(ValueID != (UInt16)(ValidValues.UNKNOWN))
						dt.Value = dt.ValueDescription;
				}
				// ValueDescription always comes back empty; when the label is shown, it is carried
				// in Value.
				dt.ValueDescription = "";
				dt.ChildElems = null;
			}
			return dt;
		}

		public override string GetValue()
		{
			if (!DataValid) return null;
			// Same rule as GetVisual: a label is returned only for a null or all-zero mask and a
			// known ID, and everything else falls through to the numeric string.
			bool allZeros = true;
			if(Mask != null)
			{
				for(int ctr=0;ctr < Mask.Length;ctr++)
				{
					allZeros = allZeros && Mask[ctr]==0;
				}
			}
			if(allZeros)
			{
				if(ValueID != (UInt16)(ValidValues.UNKNOWN))
				{
					switch((ValidValues)ValueID)
					{
						case ValidValues.absent:
							return("Absent");
						case ValidValues.present:
							return("Present");
					}
				}
			}
			return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
		}
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (!DataValid) return(null);
			return(GlobalFunctions.StringFromField(FieldData,Length,Mask,dt));
		}

		public override FieldInformation GetFieldType()
		{
			FieldInformation tmp = new FieldInformation();
			tmp.FieldType=ProtocolInterface.FieldTypes.Unsigned;
			tmp.Variability=ProtocolInterface.FieldVariability.Constant;
			tmp.Length=Math.Max((UInt16)(Length),(UInt16)(1));
			tmp.MinValue=0;
			// 2^1 - 1 = 1.
			tmp.MaxValue=(UInt16)(Math.Pow(2, 1) - 1);
			// Two known values, each pairing its label with the raw value and the value ID at the
			// reported width.
			tmp.KnownValues=new FieldInformation.KnownValueType[2];
			tmp.KnownValues[0]=new FieldInformation.KnownValueType("Absent",0,(UInt16)ValidValues.absent,tmp.Length);
			tmp.KnownValues[1]=new FieldInformation.KnownValueType("Present",1,(UInt16)ValidValues.present,tmp.Length);
			tmp.SupportedDisplayTypes=new DisplayTypes[] {ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Decimal};
			return tmp;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			// Registers this field under its display name.
			ElementList.Add("TLP Digest",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			long Value;
			if (!DataValid) return(false);
			if (!(cond.Value is UInt64))
			{
				return(false);
			}
			else
				Value = (long)(UInt64)(cond.Value) * cond.Sign;
			switch (cond.Type)
			{
				case SearchType.Equal:
					if (cond.ValueID != (UInt16)(ValidValues.ANY))
					{
						// With ValueID present, an Equal search matches only when this field's
						// ValueID is present, whatever cond.Value holds.
						if (cond.ValueID == ValueID) return(true);
					}
					else if (Convert.ToInt64(FieldData) == Value) return(true);
					break;
				case SearchType.LessEqual:
					if (Convert.ToInt64(FieldData) <= Value) return(true);
					break;
				case SearchType.Less:
					if (Convert.ToInt64(FieldData) < Value) return(true);
					break;
				case SearchType.GreaterEqual:
					if (Convert.ToInt64(FieldData) >= Value) return(true);
					break;
				case SearchType.Greater:
					if (Convert.ToInt64(FieldData) > Value) return(true);
					break;
				default:
					break;
			}
			return(false);
		}

		public override byte[] CreateBitStream(byte[] payload)
		{
			int ctr;
			byte[] ret;
			if (!DataValid) return (new byte[0]);
			ret = new byte[Length];
			for(ctr=0;ctr<Length;ctr++)
			{
				// With Length 1, this produces a single byte equal to FieldData's low bit.
				ret[ctr] = (byte)((FieldData >> (Length-ctr-1)) & 1);
			}
			return(ret);
		}

		public override byte[] GetMask(byte[] payloadMask)
		{
			byte[] retMask;
			if (!DataValid) return (new byte[0]);
			if(Mask == null)
			{
				retMask = new byte[Length];
			}
			else
			{
				// Returns the stored array itself, so a caller that edits the result edits this
				// field's mask.
				retMask = Mask;
			}
			return(retMask);
		}
		public override void SetValue(byte[] Data,byte[] mask)
		{
			if (!DataValid) return;
			int ctr;
			FieldData=0;
			for(ctr=0;ctr < Length && ctr < Data.Length;ctr++)
			{
				// For this 1-bit field, Data {1} sets FieldData to 1, and an empty Data leaves it
				// 0 and passes ctr 0 on.
				FieldData += (uint)((Data[ctr] & 1) << (Length - ctr - 1));
			}
			Mask = new byte[Math.Max(ctr,Length)];
			SetValueGeneric(mask,ctr);
		}
		public override System.UInt64 ID 
		{
			// Fixed identifier for the digest field.
			get{return(8473285500738928798UL);}
		}
	} // public class Layer0Elem3Elem11
	/// <summary>
	/// Matches value 0 with no side effects; unlike the digest checks, the poisoned checks leave
	/// Variables untouched.
	/// </summary>
	public class Layer0Elem3Elem12Value1
	{
		public static bool Check(uint Value,Variables TheVariables)
		{
			return Value == 0;
		}
	} // public class Layer0Elem3Elem12Value1
	/// <summary>
	/// Matches value 1, again without touching Variables.
	/// </summary>
	public class Layer0Elem3Elem12Value2
	{
		public static bool Check(uint Value,Variables TheVariables)
		{
			return Value == 1;
		}
	} // public class Layer0Elem3Elem12Value2
	/// <summary>
	/// One-bit "TLP poisoned" flag with values false (0) and true (1). A set bit is reported
	/// through ExecuteCheck's message, while ExecuteValue only names the value.
	/// </summary>
	public class Layer0Elem3Elem12 : Field
	{
		protected uint FieldData = 0;

		public Layer0Elem3Elem12(Variables theVariables) : base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}

		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
		}

		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}

		protected override string ExecuteCheck(int DataLeft)
		{
			string ret="";
			// The value 1 yields "Packet marked poisoned\n"; the value 0 yields an empty string.
			if(FieldData==1) ret += "Packet marked poisoned\n";
			return ret;
		}

		protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
		{
			// 0 maps to ValidValues.False and 1 to True. Any other value gives UNKNOWN and, unless
			// DisableCheck is set, appends "Invalid Value".
			if (Layer0Elem3Elem12Value1.Check(FieldData,TheVariables)) return((UInt16)ValidValues.False);
			if (Layer0Elem3Elem12Value2.Check(FieldData,TheVariables)) return((UInt16)ValidValues.True);
			if (!DisableCheck) Error = Error + "Invalid Value";
			return (UInt16)(ValidValues.UNKNOWN);
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of a single bit.
			return 1;
		}

		public override bool Execute(byte[] Data, byte[] mask,ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// Tag 163; Load below passes the same number.
			SaveGeneric(packetWriter, 163, FieldData,1);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader,ref type,163, ref FieldData,1);
		}

		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();
			if (!DataValid)
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
			}
			else
			{
				dt.ID = ID;
				dt.Name = "TLP poisoned";
				dt.Description = "";
				dt.TransportType = DataTransport.TransportTypes.Field;
				dt.Error = Error;
				dt.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription = "";
				// The labels are lower-case "false" and "true", matching the KnownValues that
				// GetFieldType reports.
				switch ((ValidValues)ValueID)
				{
					case ValidValues.False:
						dt.ValueDescription = "false";
						break;
					case ValidValues.True:
						dt.ValueDescription = "true";
						break;
				}
				bool allZeros = true;
				if(Mask != null)
				{
					for(int ctr=0;ctr < Mask.Length;ctr++)
					{
						allZeros = allZeros && Mask[ctr]==0;
					}
				}
				// Only a null or all-zero mask together with a known ID puts the label in Value.
				// For example, FieldData 1 with no mask shows "true", while any nonzero mask byte
				// keeps the digits.
				if(allZeros)
				{
					if(ValueID != (UInt16)(ValidValues.UNKNOWN))
						dt.Value = dt.ValueDescription;
				}
				dt.ValueDescription = "";
				dt.ChildElems = null;
			}
			return dt;
		}

		public override string GetValue()
		{
			if (!DataValid) return null;
			bool allZeros = true;
			if(Mask != null)
			{
				for(int ctr=0;ctr < Mask.Length;ctr++)
				{
					allZeros = allZeros && Mask[ctr]==0;
				}
			}
			if(allZeros)
			{
				// UNKNOWN is excluded first; a known ID that is neither False nor True also falls
				// through to the numeric text.
				if(ValueID != (UInt16)(ValidValues.UNKNOWN))
				{
					switch((ValidValues)ValueID)
					{
						case ValidValues.False:
							return("false");
						case ValidValues.True:
							return("true");
					}
				}
			}
			return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
		}
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (!DataValid) return(null);
			return(GlobalFunctions.StringFromField(FieldData,Length,Mask,dt));
		}

		public override FieldInformation GetFieldType()
		{
			FieldInformation tmp = new FieldInformation();
			tmp.FieldType=ProtocolInterface.FieldTypes.Unsigned;
			tmp.Variability=ProtocolInterface.FieldVariability.Constant;
			tmp.Length=Math.Max((UInt16)(Length),(UInt16)(1));
			tmp.MinValue=0;
			// 2^1 - 1 = 1.
			tmp.MaxValue=(UInt16)(Math.Pow(2, 1) - 1);
			tmp.KnownValues=new FieldInformation.KnownValueType[2];
			// Each known value pairs its label with the raw value and the value ID at the reported
			// width.
			tmp.KnownValues[0]=new FieldInformation.KnownValueType("false",0,(UInt16)ValidValues.False,tmp.Length);
			tmp.KnownValues[1]=new FieldInformation.KnownValueType("true",1,(UInt16)ValidValues.True,tmp.Length);
			tmp.SupportedDisplayTypes=new DisplayTypes[] {ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Decimal};
			return tmp;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("TLP poisoned",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			long Value;
			if (!DataValid) return(false);
			if (!(cond.Value is UInt64))
			{
				return(false);
			}
			else
				Value = (long)(UInt64)(cond.Value) * cond.Sign;
			switch (cond.Type)
			{
				case SearchType.Equal:
					if (cond.ValueID != (UInt16)(ValidValues.ANY))
					{
						// When the condition carries ValueID True, Equal matches exactly when this
						// field's ValueID is True.
						if (cond.ValueID == ValueID) return(true);
					}
					else if (Convert.ToInt64(FieldData) == Value) return(true);
					break;
				case SearchType.LessEqual:
					if (Convert.ToInt64(FieldData) <= Value) return(true);
					break;
				case SearchType.Less:
					if (Convert.ToInt64(FieldData) < Value) return(true);
					break;
				case SearchType.GreaterEqual:
					if (Convert.ToInt64(FieldData) >= Value) return(true);
					break;
				case SearchType.Greater:
					if (Convert.ToInt64(FieldData) > Value) return(true);
					break;
				default:
					break;
			}
			return(false);
		}

		public override byte[] CreateBitStream(byte[] payload)
		{
			int ctr;
			byte[] ret;
			if (!DataValid) return (new byte[0]);
			ret = new byte[Length];
			for(ctr=0;ctr<Length;ctr++)
			{
				// A poisoned packet (FieldData 1) produces {1}, and a clean one produces {0}.
				ret[ctr] = (byte)((FieldData >> (Length-ctr-1)) & 1);
			}
			return(ret);
		}

		public override byte[] GetMask(byte[] payloadMask)
		{
			byte[] retMask;
			if (!DataValid) return (new byte[0]);
			if(Mask == null)
			{
				retMask = new byte[Length];
			}
			else
			{
				retMask = Mask;
			}
			return(retMask);
		}
		public override void SetValue(byte[] Data,byte[] mask)
		{
			if (!DataValid) return;
			int ctr;
			FieldData=0;
			for(ctr=0;ctr < Length && ctr < Data.Length;ctr++)
			{
				// Only the low bit of Data[0] is used, so Data {3} still sets FieldData to 1.
				FieldData += (uint)((Data[ctr] & 1) << (Length - ctr - 1));
			}
			Mask = new byte[Math.Max(ctr,Length)];
			SetValueGeneric(mask,ctr);
		}
		public override System.UInt64 ID 
		{
			// Fixed identifier for the poisoned field.
			get{return(8473285500738928801UL);}
		}
	} // public class Layer0Elem3Elem12
	/// <summary>
	/// Two-bit "Attr" field. It has no named values and an empty check, so any value from 0 to 3
	/// decodes without messages.
	/// </summary>
	public class Layer0Elem3Elem13 : Field
	{
		protected uint FieldData = 0;

		public Layer0Elem3Elem13(Variables theVariables) : base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}

		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
		}

		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}

		protected override string ExecuteCheck(int DataLeft)
		{
			return "";
		}

		protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
		{
			// No named values, so the result is always UNTESTABLE and Error is left alone.
			return (UInt16)(ValidValues.UNTESTABLE);
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of 2 bits.
			return 2;
		}

		public override bool Execute(byte[] Data, byte[] mask,ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// Tag 166; Load below passes the same number.
			SaveGeneric(packetWriter, 166, FieldData,1);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader,ref type,166, ref FieldData,1);
		}

		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();
			if (!DataValid)
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
			}
			else
			{
				dt.ID = ID;
				dt.Name = "Attr";
				dt.Description = "";
				dt.TransportType = DataTransport.TransportTypes.Field;
				dt.Error = Error;
				dt.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription = "";
				dt.ChildElems = null;
			}
			return dt;
		}

		public override string GetValue()
		{
			string ret;
			if (!DataValid) return null;

			ret = "";

			if (ret != "")
			{
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat) + "(" +  ret + ")";
			}
			else
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
		}
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (!DataValid) return(null);
			return(GlobalFunctions.StringFromField(FieldData,Length,Mask,dt));
		}

		public override FieldInformation GetFieldType()
		{
			FieldInformation tmp = new FieldInformation();
			tmp.FieldType=ProtocolInterface.FieldTypes.Unsigned;
			tmp.Variability=ProtocolInterface.FieldVariability.Constant;
			tmp.Length=Math.Max((UInt16)(Length),(UInt16)(2));
			tmp.MinValue=0;
			// 2^2 - 1 = 3, the largest value 2 bits can hold.
			tmp.MaxValue=(UInt16)(Math.Pow(2, 2) - 1);
			tmp.SupportedDisplayTypes=new DisplayTypes[] {ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Decimal};
			return tmp;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Attr",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			long Value;
			if (!DataValid) return(false);
			if (!(cond.Value is UInt64))
			{
				return(false);
			}
			else
				Value = (long)(UInt64)(cond.Value) * cond.Sign;
			switch (cond.Type)
			{
				case SearchType.Equal:
					if (cond.ValueID != (UInt16)(ValidValues.ANY))
					{
						if (cond.ValueID == ValueID) return(true);
					}
					else if (Convert.ToInt64(FieldData) == Value) return(true);
					break;
				case SearchType.LessEqual:
					if (Convert.ToInt64(FieldData) <= Value) return(true);
					break;
				case SearchType.Less:
					if (Convert.ToInt64(FieldData) < Value) return(true);
					break;
				case SearchType.GreaterEqual:
					if (Convert.ToInt64(FieldData) >= Value) return(true);
					break;
				case SearchType.Greater:
					if (Convert.ToInt64(FieldData) > Value) return(true);
					break;
				default:
					break;
			}
			return(false);
		}

		public override byte[] CreateBitStream(byte[] payload)
		{
			int ctr;
			byte[] ret;
			if (!DataValid) return (new byte[0]);
			ret = new byte[Length];
			for(ctr=0;ctr<Length;ctr++)
			{
				// With Length 2, FieldData 2 gives {1,0} and FieldData 3 gives {1,1}.
				ret[ctr] = (byte)((FieldData >> (Length-ctr-1)) & 1);
			}
			return(ret);
		}

		public override byte[] GetMask(byte[] payloadMask)
		{
			byte[] retMask;
			if (!DataValid) return (new byte[0]);
			if(Mask == null)
			{
				retMask = new byte[Length];
			}
			else
			{
				// The stored mask is returned by reference, not copied.
				retMask = Mask;
			}
			return(retMask);
		}
		public override void SetValue(byte[] Data,byte[] mask)
		{
			if (!DataValid) return;
			int ctr;
			FieldData=0;
			for(ctr=0;ctr < Length && ctr < Data.Length;ctr++)
			{
				// Data {0,1} gives 1. Data {1} alone gives 2, because the single bit lands in the
				// high position and the low bit stays 0.
				FieldData += (uint)((Data[ctr] & 1) << (Length - ctr - 1));
			}
			Mask = new byte[Math.Max(ctr,Length)];
			SetValueGeneric(mask,ctr);
		}
		public override System.UInt64 ID 
		{
			// Fixed identifier for the Attr field.
			get{return(8473285500738928804UL);}
		}
	} // public class Layer0Elem3Elem13
	/// <summary>
	/// Second "Reserved" field, 2 bits wide. It has the same nonzero check as the 4-bit one, but
	/// its own tag 167 and its own ID.
	/// </summary>
	public class Layer0Elem3Elem14 : Field
	{
		protected uint FieldData = 0;

		public Layer0Elem3Elem14(Variables theVariables) : base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}

		protected override void ExecuteActions(byte[] Data,ref int DataPtr,int DataLeft)
		{
		}

		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}

		protected override string ExecuteCheck(int DataLeft)
		{
			string ret="";
			// FieldData 3, with both bits set, reports "Reserved not 0\n"; only 0 passes silently.
			if(FieldData != 0) ret += "Reserved not 0\n";
			return ret;
		}

		protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
		{
			// No named values, so ExecuteValue yields UNTESTABLE regardless of content.
			return (UInt16)(ValidValues.UNTESTABLE);
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of 2 bits.
			return 2;
		}

		public override bool Execute(byte[] Data, byte[] mask,ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData,Data,mask,ref DataPtr,ignoreBufferUnderrun,false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// Tag 167; Load below passes the same number.
			SaveGeneric(packetWriter, 167, FieldData,1);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader,ref type,167, ref FieldData,1);
		}

		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();
			if (!DataValid)
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
			}
			else
			{
				dt.ID = ID;
				dt.Name = "Reserved";
				dt.Description = "";
				dt.TransportType = DataTransport.TransportTypes.Field;
				dt.Error = Error;
				dt.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
				dt.ValueDescription = "";
				dt.ChildElems = null;
			}
			return dt;
		}

		public override string GetValue()
		{
			string ret;
			if (!DataValid) return null;

			ret = "";

			if (ret != "")
			{
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat) + "(" +  ret + ")";
			}
			else
				return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
		}
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (!DataValid) return(null);
			return(GlobalFunctions.StringFromField(FieldData,Length,Mask,dt));
		}

		public override FieldInformation GetFieldType()
		{
			FieldInformation tmp = new FieldInformation();
			tmp.FieldType=ProtocolInterface.FieldTypes.Unsigned;
			tmp.Variability=ProtocolInterface.FieldVariability.Constant;
			tmp.Length=Math.Max((UInt16)(Length),(UInt16)(2));
			tmp.MinValue=0;
			// 2^2 - 1 = 3.
			tmp.MaxValue=(UInt16)(Math.Pow(2, 2) - 1);
			tmp.SupportedDisplayTypes=new DisplayTypes[] {ProtocolInterface.DisplayTypes.Automatic,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Decimal};
			return tmp;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Reserved",this);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			long Value;
			if (!DataValid) return(false);
			if (!(cond.Value is UInt64))
			{
				return(false);
			}
			else
				Value = (long)(UInt64)(cond.Value) * cond.Sign;
			switch (cond.Type)
			{
				case SearchType.Equal:
					if (cond.ValueID != (UInt16)(ValidValues.ANY))
					{
						if (cond.ValueID == ValueID) return(true);
					}
					else if (Convert.ToInt64(FieldData) == Value) return(true);
					break;
				case SearchType.LessEqual:
					if (Convert.ToInt64(FieldData) <= Value) return(true);
					break;
				case SearchType.Less:
					if (Convert.ToInt64(FieldData) < Value) return(true);
					break;
				case SearchType.GreaterEqual:
					if (Convert.ToInt64(FieldData) >= Value) return(true);
					break;
				case SearchType.Greater:
					if (Convert.ToInt64(FieldData) > Value) return(true);
					break;
				default:
					break;
			}
			return(false);
		}

		public override byte[] CreateBitStream(byte[] payload)
		{
			int ctr;
			byte[] ret;
			if (!DataValid) return (new byte[0]);
			ret = new byte[Length];
			for(ctr=0;ctr<Length;ctr++)
			{
				// Length 2 with FieldData 1 gives {0,1}, most significant bit first.
				ret[ctr] = (byte)((FieldData >> (Length-ctr-1)) & 1);
			}
			return(ret);
		}

		public override byte[] GetMask(byte[] payloadMask)
		{
			byte[] retMask;
			if (!DataValid) return (new byte[0]);
			if(Mask == null)
			{
				retMask = new byte[Length];
			}
			else
			{
				retMask = Mask;
			}
			return(retMask);
		}
		public override void SetValue(byte[] Data,byte[] mask)
		{
			if (!DataValid) return;
			int ctr;
			FieldData=0;
			for(ctr=0;ctr < Length && ctr < Data.Length;ctr++)
			{
				// Data {1,0} rebuilds FieldData 2; any higher bits in each Data byte are ignored.
				FieldData += (uint)((Data[ctr] & 1) << (Length - ctr - 1));
			}
			Mask = new byte[Math.Max(ctr,Length)];
			SetValueGeneric(mask,ctr);
		}
		public override System.UInt64 ID 
		{
			// Fixed identifier for this second reserved field, distinct from the 4-bit one.
			get{return(8473285500738928805UL);}
		}
	} // public class Layer0Elem3Elem14
}
