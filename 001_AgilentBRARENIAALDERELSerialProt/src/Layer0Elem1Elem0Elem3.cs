/*
 * Defines a 16-bit unsigned field named "Data Rate", plus a helper class that recognises its
 * single known value. After ExecuteMain stores the parsed bits in FieldData, ExecuteCheck reports
 * "Invalid Data Rate" for any value other than 0 or 2. ExecuteValue maps the value 2 to value ID
 * 71. GetVisual attaches its label "2.5 GBit/s" as a value description, GetValue appends it in
 * parentheses, and GetFieldType lists it as a known value. Save and Load use type tag 70 with two
 * bytes. The bit-stream, mask, search and SetValue methods work with one byte per bit, most
 * significant first.
 */
using System;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem3Value1.
	/// </summary>

	public class Layer0Elem1Elem0Elem3Value1
	{

		/// <summary>
		/// Predicate for the single known value, 2, tested by ExecuteValue.
		/// </summary>
		public static bool Check(uint Value, Variables TheVariables)
		{

			return Value == 2;

		}
	}
	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem3.
	/// </summary>

	public class Layer0Elem1Elem0Elem3 : Field
	{

		/// <summary>
		/// Parsed value, held in the low 16 bits. The check, value, display, search and bit-stream
		/// methods all read it.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem1Elem0Elem3(Variables theVariables): base(theVariables)
		{
			DisplayFormat = DisplayTypes.Hex;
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

			string S = "";

			// For example, 1 or 3 give "Invalid Data Rate\n", while 0 and 2 give an empty string.
			// Value 0 passes the check but gets no value ID below, so it is shown without a label.
			if ((FieldData != 2) && (FieldData != 0))
				S += "Invalid Data Rate\n";

			return S;
		}
		protected override ushort ExecuteValue(ref String Error, bool DisableCheck)
		{

			// An unmatched value returns the unknown ID without adding text to Error, whatever
			// DisableCheck is.
			if (Layer0Elem1Elem0Elem3Value1.Check(FieldData, TheVariables))
			{

				return 71;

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
			// Type tag 70 and 2-byte width; Load must use the same pair.
			SaveGeneric(packetWriter, 70, FieldData, 2);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			// Mirror of Save, with tag 70 and 2 bytes.
			return LoadGeneric(packetReader, ref type, 70, ref FieldData, 2);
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
			NewDataTransport.Name = "Data Rate";
			NewDataTransport.Description = "";
			NewDataTransport.TransportType = DataTransport.TransportTypes.Field;

			
			NewDataTransport.Error = Error;
			
			NewDataTransport.Value = GlobalFunctions.StringFromField(FieldData, Length, this.Mask, DisplayFormat);
			
			NewDataTransport.ValueDescription = "";

			
			// The label goes into ValueDescription, and Value keeps the raw hex string, so both
			// are shown.
			switch (this.ValueID)
			{


				case 71:
					NewDataTransport.ValueDescription += "2.5 GBit/s";
					break;
	

				// This is to get rid of the compiler warnings
				default:
					break;
			}

			
			NewDataTransport.ChildElems = null;

			
			return NewDataTransport;


		}

		public override string GetValue()
		{
			
			if (DataValid == true)
			{
				string S = "";

				
				// For a known ID the label is appended in parentheses: value 2 gives its hex
				// string followed by "(2.5 GBit/s)". An unknown ID leaves S empty, and only the
				// raw string is returned.
				if (this.ValueID != VALUEID_UNKNOWN_VALUE)
				{

					switch (this.ValueID)
					{

						case 71:
							S = "2.5 GBit/s";
							break;

						// This is to get rid of the compiler warnings
						default:
							break;
					}


				}

				if (S != "")
				{


					return GlobalFunctions.StringFromField(FieldData, Length, this.Mask, DisplayFormat) + "(" + S + ")";

				}
				else
				{


					return GlobalFunctions.StringFromField(FieldData, Length, this.Mask, DisplayFormat);
				}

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
				// This overload never appends the label.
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



				// One known value: raw 2, value ID 71, sized to the reported length. It must stay
				// in step with the predicate and with both switch statements on ValueID.
				NewField.KnownValues = new FieldInformation.KnownValueType[1];
				
				NewField.KnownValues[0] = new FieldInformation.KnownValueType("2.5 GBit/s", 2, 71, NewField.Length);
				
				

			
			NewField.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Binary, DisplayTypes.Hex, DisplayTypes.Decimal};

			return NewField;

		}

		public override void FillElementList(ObjectHashTable ElementList)
		{


			ElementList.Add("Data Rate", this);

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
					// A symbolic search compares the condition's ValueID with this.ValueID, the
					// same ID the display methods switch on.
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


				// Range comparisons use the raw number; for example, LessEqual with 2 matches 0, 1
				// and 2.
				case SearchType.LessEqual:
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
				// Bits are emitted most significant first, one per entry; with Length 16, value 2
				// sets only entry 14, since 2 >> 1 & 1 = 1.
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
				// Stops at the shorter of Length and Data, and missing bits stay 0; for example,
				// Data {1} with Length 16 gives 0x8000. Only bit 0 of each entry is used.
				while ((Counter < Length) & (Counter < Data.Length))
				{
					FieldData |= (((uint)(Data[Counter] & 1) << ((Length - Counter - 1))));
					Counter++;
				}

				// Counter never exceeds Length, so the mask is reset to Length zero entries before
				// SetValueGeneric gets the caller's mask.
				Mask = new byte[System.Math.Max(Counter, Length)];

				SetValueGeneric(mask, Counter);
			}

		}



		public override ulong ID
		{

			 
			get
			{

				// Fixed identifier that GetVisual copies into the transport.
				return 8473285500738928710;

			}
		}




	}
}
