/*
 * Defines a 160-bit array field named "Type" that holds twenty packed bytes, plus two helper
 * predicates that each recognise one known byte pattern. ExecuteValue tries the first pattern,
 * then the second, and returns value ID 79 or 80. A match also sets TheVariables.PacketType to 19
 * or 20 and increases the "TS1" or "TS2" statistics counter, so recognising a value has side
 * effects beyond the ID. Unmasked known values are shown as the labels "TS1" or "TS2"; otherwise
 * the binary string is shown. Search compares text with regular expressions, and CreateBitStream
 * and SetValue convert between packed bytes and one byte per bit.
 */
using System;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;
using System.Text.RegularExpressions;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem5Value1.
	/// </summary>

	public class Layer0Elem1Elem0Elem5Value1
	{

		/// <summary>
		/// Requires exactly 20 bytes alternating 0 and 74, starting with 0. The length test runs
		/// first, so a shorter array never reaches the indexed reads.
		/// </summary>
		public static bool Check(byte[] Value, Variables TheVariables)
		{

			bool Ok  = (Value.Length == 20);
			if (Ok)
			{
				Ok &= Value[0] == 0;
				Ok &= Value[1] == 74;
				Ok &= Value[2] == 0;
				Ok &= Value[3] == 74;
				Ok &= Value[4] == 0;
				Ok &= Value[5] == 74;
				Ok &= Value[6] == 0;
				Ok &= Value[7] == 74;
				Ok &= Value[8] == 0;
				Ok &= Value[9] == 74;
				Ok &= Value[10] == 0;
				Ok &= Value[11] == 74;
				Ok &= Value[12] == 0;
				Ok &= Value[13] == 74;
				Ok &= Value[14] == 0;
				Ok &= Value[15] == 74;
				Ok &= Value[16] == 0;
				Ok &= Value[17] == 74;
				Ok &= Value[18] == 0;
				Ok &= Value[19] == 74;
			}
			// Side effects happen only on a full match, and again on every call that matches:
			// PacketType becomes 19 and the "TS1" counter is increased.
			if (Ok)
			{
				TheVariables.PacketType = 19;
				Statistics.Increase("TS1");
			}

			return Ok;

		}
	}

	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem5Value2.
	/// </summary>

	public class Layer0Elem1Elem0Elem5Value2
	{

		/// <summary>
		/// Same shape as the first predicate but with 69 in the odd positions, so an array matching
		/// one pattern cannot match the other.
		/// </summary>
		public static bool Check(byte[] Value, Variables TheVariables)
		{

			bool Ok  = (Value.Length == 20);
			if (Ok)
			{
				Ok &= Value[0] == 0;
				Ok &= Value[1] == 69;
				Ok &= Value[2] == 0;
				Ok &= Value[3] == 69;
				Ok &= Value[4] == 0;
				Ok &= Value[5] == 69;
				Ok &= Value[6] == 0;
				Ok &= Value[7] == 69;
				Ok &= Value[8] == 0;
				Ok &= Value[9] == 69;
				Ok &= Value[10] == 0;
				Ok &= Value[11] == 69;
				Ok &= Value[12] == 0;
				Ok &= Value[13] == 69;
				Ok &= Value[14] == 0;
				Ok &= Value[15] == 69;
				Ok &= Value[16] == 0;
				Ok &= Value[17] == 69;
				Ok &= Value[18] == 0;
				Ok &= Value[19] == 69;
			}
			// On a full match, PacketType becomes 20 and the "TS2" counter is increased.
			if (Ok)
			{
				TheVariables.PacketType = 20;
				Statistics.Increase("TS2");
			}

			return Ok;

		}
	}
	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem5.
	/// </summary>

	public class Layer0Elem1Elem0Elem5 : Field
	{

		/// <summary>
		/// Packed bytes, with each byte's most significant bit first. It is null until it is passed
		/// by reference to ExecuteMain or LoadGeneric, or rebuilt by SetValue.
		/// </summary>
		protected byte[] FieldData = null;

		public Layer0Elem1Elem0Elem5(Variables theVariables): base(theVariables)
		{
			// Binary is the default format for display and for the raw-text comparisons in Search.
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

			// Order matters only for the side effects: the second predicate runs, and may set
			// PacketType, only when the first fails.
			if (Layer0Elem1Elem0Elem5Value1.Check(FieldData, TheVariables))
			{

				return 79;

			}

			if (Layer0Elem1Elem0Elem5Value2.Check(FieldData, TheVariables))
			{

				return 80;

			}

			// An unrecognised pattern leaves PacketType and the counters unchanged and, with
			// checks enabled, appends "Invalid Value" to Error.
			if (!DisableCheck)
			{
				Error += "Invalid Value";
			}
			return VALUEID_UNKNOWN_VALUE;

			
			}
		
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// 160 bits is 20 bytes, the length both predicates require.
			return 160;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{

			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// The array overloads take no byte width. Tag 78 must match Load.
			SaveGeneric(packetWriter, 78, FieldData);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			// Mirror of Save, with tag 78.
			return LoadGeneric(packetReader, ref type, 78, ref FieldData);
		}

		public override DataTransport GetVisual()
		{
			
			DataTransport NewDataTransport = new DataTransport();

			
			if (DataValid == false)
			{
				
				NewDataTransport.TransportType = DataTransport.TransportTypes.Invalid;
				return NewDataTransport;

			}

			
			NewDataTransport.ID = this.ID;
			NewDataTransport.Name = "Type";
			NewDataTransport.Description = "";
			NewDataTransport.TransportType = DataTransport.TransportTypes.Field;

			
			NewDataTransport.Error = Error;
			
			NewDataTransport.Value = GlobalFunctions.StringFromField(FieldData, Length, this.Mask, DisplayFormat);
			
			NewDataTransport.ValueDescription = "";

			
			switch (this.ValueID)
			{


				case 79:
					NewDataTransport.ValueDescription += "TS1";
					break;
	

				case 80:
					NewDataTransport.ValueDescription += "TS2";
					break;


				// This is to get rid of the compiler warnings
				default:
					break;
			}

			// Unmasked stays true only if Mask is null or every mask entry is 0.
			bool Unmasked = true;

			if (Mask != null)
			{
				for (int Counter = 0; Counter < Mask.Length; Counter++)
				{
					Unmasked &= (Mask[Counter] == 0);
				}
			}

			// For example, the 0/74 pattern with no mask set shows Value "TS1". A masked or
			// unknown pattern keeps the binary string.
			if (Unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
				NewDataTransport.Value = NewDataTransport.ValueDescription;

			NewDataTransport.ValueDescription = "";


			
			NewDataTransport.ChildElems = null;

			
			return NewDataTransport;


		}

		public override string GetValue()
		{
			
			if (DataValid == true)
			{
				

				bool Unmasked = true;
				
				if (Mask != null)
				{
					for (int Counter = 0; Counter < Mask.Length; Counter++)
					{
						Unmasked &= (Mask[Counter] == 0);
					}
				}
				
				// Returns the label alone. Masked fields and unknown IDs fall through to the raw
				// string.
				if (Unmasked && this.ValueID != VALUEID_UNKNOWN_VALUE)
				{

					switch (this.ValueID)
					{

						case 79:
							return "TS1";

			

						case 80:
							return "TS2";

			
						// This is to get rid of the compiler warnings
						default:
							break;
					}


				}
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
				// This overload never substitutes a label.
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

			NewField.FieldType = FieldTypes.Array;
			NewField.Variability = FieldVariability.Variable;


			// Reports at least 160 bits even if Length is smaller.
			NewField.Length = System.Math.Max(Length, 160);

			NewField.MinValue = 0;
			NewField.MaxValue = 20;



				// The known patterns match the predicates byte for byte and carry IDs 79 and 80. A
				// change here must be made in the predicates and in both switch statements too.
				NewField.KnownValues = new FieldInformation.KnownValueType[2];
				
				NewField.KnownValues[0] = new FieldInformation.KnownValueType("TS1", new byte[]{0, 74, 0, 74, 0, 74, 0, 74, 0, 74, 0, 74, 0, 74, 0, 74, 0, 74, 0, 74}, 79, NewField.Length);
				
				NewField.KnownValues[1] = new FieldInformation.KnownValueType("TS2", new byte[]{0, 69, 0, 69, 0, 69, 0, 69, 0, 69, 0, 69, 0, 69, 0, 69, 0, 69, 0, 69}, 80, NewField.Length);
				
				

			
			// String is offered here instead of Hex.
			NewField.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Binary, DisplayTypes.String, DisplayTypes.Decimal};

			return NewField;

		}

		public override void FillElementList(ObjectHashTable ElementList)
		{


			ElementList.Add("Type", this);

		}

		public override bool Search(SearchConditions cond)
		{

			if (DataValid == false) //no data => wrong search
			{
				return false;
			}

			// Only string conditions are accepted, because this field is searched as text, not as
			// a number.
			if (!((cond.Value) is string))
			{
				return false;
			}




			switch (cond.Type)
			{
				case SearchType.Equal:
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE) //check on symbols
					{
						if (cond.ValueID == this.ValueID)
						{
							return true;
						}
					}
					else //compare raw data
					{
						// The raw comparison uses StringFromField with a null mask in the field's
						// current display format, so the search text must be written in that
						// format.
						if ((string)cond.Value == GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat))
						{
							return true;
						}
					}

					break;


				case SearchType.BeginsWith:
					// The condition value is used as a regular expression, so characters such as
					// "." keep their regex meaning. BeginsWith, EndsWith and Contains differ only
					// in the anchor: "^", "$" or none.
					if (Regex.IsMatch(GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat), "^" + (string)cond.Value))
					{

						return true;
					}

					break;

				case SearchType.EndsWith:
					if (Regex.IsMatch(GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat), (string)cond.Value + "$"))
					{

						return true;
					}

					break;

				case SearchType.Contains:
					if (Regex.IsMatch(GlobalFunctions.StringFromField(FieldData, Length, null, DisplayFormat), (string)cond.Value))
					{

						return true;
					}

					break;
				default:

					// Numeric comparisons such as Less return false for this field.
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

			// One output entry per bit, so 160 bits give 160 entries.
			byte[] Data = new byte[Length];
			int Counter;

			int LoopCounter = 0;

			Counter = 0;
			// When Length is not a multiple of 8, the first Length % 8 bits come from the low bits
			// of FieldData[0]. At the fixed 160 bits, Length % 8 is 0 and this loop is skipped.
			while (Counter < (Length % 8))
			{
				Data[Counter] = (byte)((FieldData[LoopCounter] >> (Length % 8 - Counter - 1)) & 1);
				Counter++;
			}

			// Step past the partial leading byte only if there was one.
			if (Length % 8 > 0)
				LoopCounter++;

			// Each remaining byte is emitted from bit 7 down to bit 0; for example, byte 74 =
			// 0b01001010 gives 0, 1, 0, 0, 1, 0, 1, 0.
			while (LoopCounter < (int)Math.Ceiling(Length / 8.0))
			{
				int BitCounter = 7;
				while (BitCounter >= 0)
				{
					Data[Counter] = (byte)((FieldData[LoopCounter] >> BitCounter) & 1);
					Counter++;
					BitCounter--;
				}
				LoopCounter++;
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
				

				// Bytes needed for Length bits, rounded up: 160 gives 20, and 12 would give 2.
				int ByteLength = (int)Math.Ceiling(Length / 8.0);
				FieldData = new byte[ByteLength];

				int ByteCounter = 0;
				int DataCounter = 0;
				// A partial leading byte shifts Length % 8 bits into FieldData[0]. This loop is
				// skipped for 160 bits.
				while (DataCounter < (Length % 8))
				{
					FieldData[ByteCounter] = (byte)((FieldData[ByteCounter] << 1) | (Data[DataCounter] & 1));
					DataCounter++;
				}
				if (Length % 8 > 0)
					ByteCounter++;

				// Packs eight entries per byte, with the first entry going into bit 7. The reads
				// go up to DataCounter + 7, so a Data array shorter than Length throws
				// IndexOutOfRangeException.
				while (ByteCounter < ByteLength)
				{
					FieldData[ByteCounter] = (byte)(( (Data[DataCounter] & 1) << 7) |
						( (Data[DataCounter + 1] & 1) << 6) |
						( (Data[DataCounter + 2] & 1) << 5) |
						( (Data[DataCounter + 3] & 1) << 4) |
						( (Data[DataCounter + 4] & 1) << 3) |
						( (Data[DataCounter + 5] & 1) << 2) |
						( (Data[DataCounter + 6] & 1) << 1) |
						(Data[DataCounter + 7] & 1));
					DataCounter += 8;
					ByteCounter++;
				}

				// DataCounter ends at exactly Length (160 here), so the mask is reset to Length
				// zero entries before SetValueGeneric gets the caller's mask.
				Mask = new byte[System.Math.Max(DataCounter, Length)];

				SetValueGeneric(mask, DataCounter);
			}

		}



		public override ulong ID
		{

			 
			get
			{

				// Fixed identifier that GetVisual copies into the transport.
				return 8473285500738928718;

			}
		}




	}
}
