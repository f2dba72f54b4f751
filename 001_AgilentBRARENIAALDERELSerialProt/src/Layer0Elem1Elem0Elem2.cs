/*
 * Defines a 16-bit unsigned field shown under the name "N_FTS", with no known values, no check and
 * no symbolic value ID. Execute hands FieldData by reference to ExecuteMain, which stores the
 * parsed bits there. Save and Load persist the value as two bytes under type tag 69. GetVisual and
 * the GetValue overloads render it, Search compares it with ulong conditions, and CreateBitStream
 * and SetValue convert between the value and one byte per bit, most significant first. The
 * display, search, mask and bit-stream methods first test DataValid and return an empty, invalid
 * or null result when it is false.
 */
using System;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;


namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Summary description for Layer0Elem1Elem0Elem2.
	/// </summary>

	public class Layer0Elem1Elem0Elem2 : Field
	{

		/// <summary>
		/// Raw field value. ExecuteLength reports 16 bits, so it occupies the low 16 bits of this
		/// uint. Every reader and writer in the class shares it.
		/// </summary>
		protected uint FieldData = 0;

		public Layer0Elem1Elem0Elem2(Variables theVariables): base(theVariables)
		{
			// Hex is the default format used by GetVisual and GetValue(). GetValue(DisplayTypes)
			// lets the caller choose another.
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

			return "";
		}
		protected override ushort ExecuteValue(ref String Error, bool DisableCheck)
		{

			// No known values are defined, so the unknown ID is returned for every value, and no
			// error text is added even when DisableCheck is false.
			return VALUEID_UNKNOWN_VALUE;
		}
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width in bits, whatever DataLeft and DataPtr are.
			return 16;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{

			// FieldData goes by reference, so the bits ExecuteMain parses are stored in this
			// instance.
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		public override void Save(System.IO.Stream packetWriter)
		{
			// Type tag 69 and a 2-byte width; Load must use the same pair to read the value back.
			SaveGeneric(packetWriter, 69, FieldData, 2);
		}

		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			// Mirror of Save, with the same tag 69 and 2-byte width.
			return LoadGeneric(packetReader, ref type, 69, ref FieldData, 2);
		}

		public override DataTransport GetVisual()
		{
			
			DataTransport NewDataTransport = new DataTransport();

			
			// An invalid field gives a transport with only TransportType set to Invalid, so
			// callers must check TransportType before reading ID, Name or Value.
			if (DataValid == false)
			{
				
				NewDataTransport.TransportType = DataTransport.TransportTypes.Invalid;
				return NewDataTransport;

			}

			
			NewDataTransport.ID = this.ID;
			NewDataTransport.Name = "N_FTS";
			NewDataTransport.Description = "";
			NewDataTransport.TransportType = DataTransport.TransportTypes.Field;

			
			NewDataTransport.Error = Error;
			
			NewDataTransport.Value = GlobalFunctions.StringFromField(FieldData, Length, this.Mask, DisplayFormat);
			
			NewDataTransport.ValueDescription = "";

			
			// A leaf field, with no child elements.
			NewDataTransport.ChildElems = null;

			
			return NewDataTransport;


		}

		public override string GetValue()
		{
			
			// Returns null rather than an empty string when there is no data.
			if (DataValid == true)
			{
				string S = "";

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
				// Same rendering as GetValue(), but in the caller's display type and never with a
				// label.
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


			// Reports at least 16 bits even if Length is smaller; for example, Length 0 still
			// yields 16.
			NewField.Length = System.Math.Max(Length, 16);

			NewField.MinValue = 0;
			// The cast binds before the subtraction: 65536.0 becomes 65536UL, minus 1 gives 65535,
			// the largest 16-bit unsigned value.
			NewField.MaxValue = (ulong)System.Math.Pow(2, 16) - 1;

			NewField.SupportedDisplayTypes = new DisplayTypes[] {DisplayTypes.Binary, DisplayTypes.Hex, DisplayTypes.Decimal};

			return NewField;

		}

		public override void FillElementList(ObjectHashTable ElementList)
		{


			// Registers this instance under the same name that GetVisual shows.
			ElementList.Add("N_FTS", this);

		}

		public override bool Search(SearchConditions cond)
		{

			if (DataValid == false) //no data => wrong search
			{
				return false;
			}

			// Only ulong condition values are compared. Any other type returns false here instead
			// of failing on the casts below.
			if (!((cond.Value) is ulong))
			{
				return false;
			}




			switch (cond.Type)
			{
				case SearchType.Equal:
					// A symbolic condition compares value IDs only, and its raw Value is ignored.
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE) //check on symbols
					{
						if (cond.ValueID == this.ValueID)
						{
							return true;
						}
					}
					else //compare raw data
					{
						// The uint FieldData widens to ulong; for example, a value of 0x0010
						// matches a condition value of 16UL.
						if ((ulong)cond.Value == FieldData)
						{
							return true;
						}
					}

					break;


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
				// Text searches such as BeginsWith are not handled for this numeric field and fall
				// through to false.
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
				// Bit stream is one byte per bit, most significant bit first; e.g. Length 16 and
				// value 0x0002 gives fourteen 0s followed by 1, 0.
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
			// With no mask set, an all-zero array of Length entries is returned.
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

				FieldData = 0;
				int Counter = 0;
				// Reads at most Length entries and stops early if Data is shorter. Only bit 0 of
				// each entry counts. For example, Length 16 and Data {1, 0} give 1<<15 = 0x8000,
				// and the unsupplied bits stay 0.
				while ((Counter < Length) & (Counter < Data.Length))
				{
					FieldData |= (((uint)(Data[Counter] & 1) << ((Length - Counter - 1))));
					Counter++;
				}

				// Counter never exceeds Length, so this allocates Length zero entries.
				// SetValueGeneric then gets the caller's mask and the number of bits read.
				Mask = new byte[System.Math.Max(Counter, Length)];

				SetValueGeneric(mask, Counter);
			}

		}



		public override ulong ID
		{

			 
			get
			{

				// Fixed identifier that GetVisual copies into the transport.
				return 8473285500738928709;

			}
		}




	}
}
