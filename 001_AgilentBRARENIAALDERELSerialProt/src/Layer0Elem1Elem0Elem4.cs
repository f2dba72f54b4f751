/*
 * Defines a 16-bit unsigned field named "Training Control", shown in binary by default, plus five
 * helper predicates that each recognise one exact value: 0, 1, 2, 4 or 8. ExecuteValue tries the
 * predicates in turn and returns value IDs 73 to 77. When none matches and checks are enabled, it
 * appends "Invalid Value" to Error. GetVisual and GetValue show the matched label instead of the
 * raw bits, but only when no mask entry is set; masked or unknown values are shown as the binary
 * string. Save and Load use type tag 72 with two bytes, and the bit-stream, mask, search and
 * SetValue methods work with one byte per bit.
 */
using System;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem4Value1.
	/// </summary>

	public class Layer0Elem1Elem0Elem4Value1
	{

		/// <summary>
		/// Exact match on 0. A combination of settings such as 3 matches none of the five
		/// predicates.
		/// </summary>
		public static bool Check(uint Value, Variables TheVariables)
		{

			return Value == 0;

		}
	}

	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem4Value2.
	/// </summary>

	public class Layer0Elem1Elem0Elem4Value2
	{

		/// <summary>
		/// Exact match on 1.
		/// </summary>
		public static bool Check(uint Value, Variables TheVariables)
		{

			return Value == 1;

		}
	}

	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem4Value3.
	/// </summary>

	public class Layer0Elem1Elem0Elem4Value3
	{

		/// <summary>
		/// Exact match on 2.
		/// </summary>
		public static bool Check(uint Value, Variables TheVariables)
		{

			return Value == 2;

		}
	}

	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem4Value4.
	/// </summary>

	public class Layer0Elem1Elem0Elem4Value4
	{

		/// <summary>
		/// Exact match on 4.
		/// </summary>
		public static bool Check(uint Value, Variables TheVariables)
		{

			return Value == 4;

		}
	}

	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem4Value5.
	/// </summary>

	public class Layer0Elem1Elem0Elem4Value5
	{

		/// <summary>
		/// Exact match on 8, the last predicate tried. Values 0, 1, 2, 4 and 8 are the only ones
		/// given an ID.
		/// </summary>
		public static bool Check(uint Value, Variables TheVariables)
		{

			return Value == 8;

		}
	}
	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem4.
	/// </summary>

	public class Layer0Elem1Elem0Elem4 : Field
	{

		/// <summary>
		/// Parsed value, most significant bit first, in the low bits of this uint.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem1Elem0Elem4(Variables theVariables): base(theVariables)
		{
			// Binary is the default format used by GetVisual and GetValue().
			DisplayFormat = DisplayTypes.Binary;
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

			return "";
		}
		protected override ushort ExecuteValue(ref String Error, bool DisableCheck)
		{

			// Each predicate is an exact comparison, so at most one can match and their order does
			// not change the result. For example, 4 returns 76, while 5 (1 | 4) matches none and
			// reaches the error branch.
			if (Layer0Elem1Elem0Elem4Value1.Check(FieldData, TheVariables))
			{

				return 73;

			}

			if (Layer0Elem1Elem0Elem4Value2.Check(FieldData, TheVariables))
			{

				return 74;

			}

			if (Layer0Elem1Elem0Elem4Value3.Check(FieldData, TheVariables))
			{

				return 75;

			}

			if (Layer0Elem1Elem0Elem4Value4.Check(FieldData, TheVariables))
			{

				return 76;

			}

			if (Layer0Elem1Elem0Elem4Value5.Check(FieldData, TheVariables))
			{

				return 77;

			}

			// With checks disabled, an unmatched value returns the unknown ID and Error is left
			// untouched.
			if (!DisableCheck)
			{
				Error += "Invalid Value";
			}
			return VALUEID_UNKNOWN_VALUE;

			
			}
		
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of 16 bits.
			return 16;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{

			// FieldData goes by reference, so the parsed bits land in this instance.
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// Type tag 72 and 2-byte width; Load must use the same pair.
			SaveGeneric(packetWriter, 72, FieldData, 2);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			// Mirror of Save, with tag 72 and 2 bytes.
			return LoadGeneric(packetReader, ref type, 72, ref FieldData, 2);
		}

		public override DataTransport GetVisual()
		{
			
			DataTransport NewDataTransport = new DataTransport();

			
			// An invalid field gives a transport with only TransportType set to Invalid.
			if (DataValid == false)
			{
				
				NewDataTransport.TransportType = DataTransport.TransportTypes.Invalid;
				return NewDataTransport;

			}

			
			NewDataTransport.ID = this.ID;
			NewDataTransport.Name = "Training Control";
			NewDataTransport.Description = "";
			NewDataTransport.TransportType = DataTransport.TransportTypes.Field;

			
			NewDataTransport.Error = Error;
			
			NewDataTransport.Value = GlobalFunctions.StringFromField(FieldData, Length, this.Mask, DisplayFormat);
			
			NewDataTransport.ValueDescription = "";

			
			// The label is placed in ValueDescription first and may be moved into Value below.
			switch (this.ValueID)
			{


				case 73:
					NewDataTransport.ValueDescription += "normal (no reset, link enabled, no loopback, enable scrambling)";
					break;
	

				case 74:
					NewDataTransport.ValueDescription += "Assert Reset";
					break;
	

				case 75:
					NewDataTransport.ValueDescription += "Disable Link";
					break;
	

				case 76:
					NewDataTransport.ValueDescription += "Enable Loopback";
					break;
	

				case 77:
					NewDataTransport.ValueDescription += "Disable Scrambling";
					break;


				// This is to get rid of the compiler warnings
				default:
					break;
			}

			// Unmasked stays true only if Mask is null or every mask entry is 0. A single nonzero
			// entry keeps the raw bits instead of the label.
			bool Unmasked = true;

			if (Mask != null)
			{
				for (int Counter = 0; Counter < Mask.Length; Counter++)
				{
					Unmasked &= (Mask[Counter] == 0);
				}
			}

			// For example, an unmasked value 2 sets Value to "Disable Link", while a masked or
			// unknown value keeps the binary string.
			if (Unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
				NewDataTransport.Value = NewDataTransport.ValueDescription;

			// ValueDescription is cleared in every case, so the label appears at most once, in
			// Value.
			NewDataTransport.ValueDescription = "";


			
			NewDataTransport.ChildElems = null;

			
			return NewDataTransport;


		}

		public override string GetValue()
		{
			
			if (DataValid == true)
			{
				

				// Same mask test as GetVisual.
				bool Unmasked = true;
				
				if (Mask != null)
				{
					for (int Counter = 0; Counter < Mask.Length; Counter++)
					{
						Unmasked &= (Mask[Counter] == 0);
					}
				}
				
				// Returns the label alone, without the raw bits.
				if (Unmasked && this.ValueID != VALUEID_UNKNOWN_VALUE)
				{

					switch (this.ValueID)
					{

						case 73:
							return "normal (no reset, link enabled, no loopback, enable scrambling)";

			

						case 74:
							return "Assert Reset";

			

						case 75:
							return "Disable Link";

			

						case 76:
							return "Enable Loopback";

			

						case 77:
							return "Disable Scrambling";

			
						// This is to get rid of the compiler warnings
						default:
							break;
					}


				}
				// Reached for masked fields and unknown IDs, which are shown as the raw string in
				// the default binary format.
				return GlobalFunctions.StringFromField(FieldData, Length, this.Mask, DisplayFormat);

			}
			else
			{
				return null;
			}

		}
		public override string GetValue(DisplayTypes dt)
		{

			if (DataValid == true)
			{
				// This overload never substitutes a label, even for a known value.
				return GlobalFunctions.StringFromField(FieldData, Length, this.Mask, dt);
			}
			else
			{
				return null;
			}

		}
		public override FieldInformation GetFieldType()
		{


			FieldInformation NewField = new FieldInformation();

			NewField.FieldType = FieldTypes.Unsigned;
			NewField.Variability = FieldVariability.Variable;


			// Reports at least 16 bits even if Length is smaller.
			NewField.Length = System.Math.Max(Length, 16);

			NewField.MinValue = 0;
			NewField.MaxValue = (ulong)System.Math.Pow(2, 16) - 1;



				// Five known values, in the same order and with the same raw values and IDs as the
				// predicates and ExecuteValue. A change to one list must be made in all of them
				// and in both switch statements.
				NewField.KnownValues = new FieldInformation.KnownValueType[5];
				
				NewField.KnownValues[0] = new FieldInformation.KnownValueType("normal (no reset, link enabled, no loopback, enable scrambling)", 0, 73, NewField.Length);
				
				NewField.KnownValues[1] = new FieldInformation.KnownValueType("Assert Reset", 1, 74, NewField.Length);
				
				NewField.KnownValues[2] = new FieldInformation.KnownValueType("Disable Link", 2, 75, NewField.Length);
				
				NewField.KnownValues[3] = new FieldInformation.KnownValueType("Enable Loopback", 4, 76, NewField.Length);
				
				NewField.KnownValues[4] = new FieldInformation.KnownValueType("Disable Scrambling", 8, 77, NewField.Length);
				
				

			
			NewField.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Binary, DisplayTypes.Hex, DisplayTypes.Decimal};

			return NewField;

		}

		public override void FillElementList(ObjectHashTable ElementList)
		{


			ElementList.Add("Training Control", this);

		}

		public override bool Search(SearchConditions cond)
		{

			if (DataValid == false) //no data => wrong search
			{
				return false;
			}

			// Conditions whose value is not a ulong never match.
			if (!((cond.Value) is ulong))
			{
				return false;
			}




			switch (cond.Type)
			{
				case SearchType.Equal:
					// A symbolic match compares IDs; for example, ValueID 75 matches only a field
					// whose ValueID is 75.
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE) //check on symbols
					{
						if (cond.ValueID == this.ValueID)
						{
							return true;
						}
					}
					else //compare raw data
					{
						if ((ulong)cond.Value == FieldData)
						{
							return true;
						}
					}

					break;


				case SearchType.LessEqual:
					// Range comparisons use the raw number, not the ID; for example, Less with 4
					// matches 0, 1 and 2.
					if (FieldData <= (ulong)cond.Value)
					{

						return true;
					}

					break;

				case SearchType.Less:
					if (FieldData < (ulong)cond.Value)
					{

						return true;
					}

					break;

				case SearchType.GreaterEqual:
					if (FieldData >= (ulong)cond.Value)
					{

						return true;
					}

					break;

				case SearchType.Greater:
					if (FieldData > (ulong)cond.Value)
					{

						return true;
					}

					break;
				// BeginsWith, EndsWith and Contains are not handled for this numeric field and
				// return false.
				default:

					break;
			}

			return false;

			
		}
		public override byte[] CreateBitStream(byte[] payload)
		{
			if (DataValid == false)
			{

				return new byte[]{};
			}

			byte[] Data = new byte[Length];
			int Counter = 0;
			while (Counter < Length)
			{
				// Most significant bit first, one bit per entry; with Length 16, value 8 sets only
				// entry 12, since 8 >> 3 & 1 = 1.
				Data[Counter] = (byte)(FieldData >> (Length - Counter - 1) & 1);
				Counter++;
			}

			return Data;
		}
		public override byte[] GetMask(byte[] payloadMask)
		{
			if (DataValid == false)
			{
				return new byte[]{};
			}
			if (this.Mask == null)
			{
				// With no mask set, an all-zero array of Length entries is returned.
				return new byte[this.Length];
			}
			else
			{
				
				return this.Mask;
			}
		}

		public override void SetValue(byte[] Data, byte[] mask)
		{
			if (DataValid == true)
			{

				FieldData = 0;
				int Counter = 0;
				// Only bit 0 of each entry counts, so an entry of 2 is read as 0. Reading stops at
				// the shorter of Length and Data.
				while ((Counter < Length) & (Counter < Data.Length))
				{
					FieldData |= (((uint)(Data[Counter] & 1) << ((Length - Counter - 1))));
					Counter++;
				}

				// Counter never exceeds Length, so the mask is reset to Length zero entries before
				// SetValueGeneric gets the caller's mask and the number of bits read.
				Mask = new byte[System.Math.Max(Counter, Length)];

				SetValueGeneric(mask, Counter);
			}

		}



		public override ulong ID
		{

			 
			get
			{

				// Fixed identifier that GetVisual copies into the transport.
				return 8473285500738928712;

			}
		}




	}
}
