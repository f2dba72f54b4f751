/*
 * Decodes the 64-bit "Address" field, shown in hex, only when bit 0 of TheVariables.Fmt is set,
 * and reports an error when the value is not a multiple of four. The base class's ExecuteMain
 * fills FieldData using the fixed length from ExecuteLength. Display, search, saving under tag 179
 * and bit-stream rebuilding then read it back, all returning null, an empty array or an invalid
 * transport while DataValid is unset. Because FieldData is a ulong, comparisons and bit assembly
 * use 64-bit unsigned arithmetic.
 */
using System.IO;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem3Elem17Elem4Elem0 : Field
	{
		#region constructor
		public Layer0Elem3Elem17Elem4Elem0(Variables theVariables)
					:
					base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
		}
		#endregion


		#region variables
		/// <summary>
		/// Full 64-bit value; GetFieldType reports the whole ulong range.
		/// </summary>
		protected ulong FieldData = 0;
		#endregion

		#region execute

		#region ExecuteActions
		/// <summary>
		/// This function is responsible for executing the actions of that field.
		/// </summary>
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
			
		}
		#endregion

		#region ExecuteConditions
		/// <summary>
		/// This function is responsible for executing the condition of that field.
		/// </summary>
		protected override bool ExecuteConditions(int DataLeft)
		{
			bool retVal = true;

			// Only bit 0 of Fmt matters: Fmt 1 or 3 enables the field, Fmt 0 or 2 does not.
			retVal &= (TheVariables.Fmt & 0x01) == 1;
			return retVal;
		}
		#endregion

		#region ExecuteCheck
		/// <summary>
		/// This function is responsible for executing the check of that field.
		/// </summary>
		protected override string ExecuteCheck(int DataLeft)
		{
			string retVal = "";

			
			// The two low bits must be zero, so 0x1004 passes and 0x1006 yields the message.
			if ((FieldData & 0x03) != 0)
			retVal += "Address not DWORD-aligend\n";
			return retVal;
		}
		#endregion

		#region ExecuteValue
		/// <summary>
		/// This function is responsible for executing the value of that field.
		/// </summary>
		protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}
		#endregion
				
		#region ExecuteLength
		/// <summary>
		/// This function is responsible for executing the length of that field.
		/// </summary>
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Fixed width of 64 bits, whatever amount of data is left.
			return 64;
		}
		#endregion
		
		#region Execute
		/// <summary>
		/// This function is responsible for executing that object and pass the
		/// bit data to it's childs.
		/// </summary>
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// FieldData is passed by reference so ExecuteMain can store the decoded bits directly
			// in this field.
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}
		#endregion
		
		#endregion


		#region Save
		public override void Save(Stream packetWriter)
		{
			// Tag 179 must match the one Load checks.
			SaveGeneric(packetWriter, 179, FieldData);
		}
		#endregion

		#region Load
		public override bool Load(Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 179, ref FieldData);
		}
		#endregion

		#region GetVisual
		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();
			if (!DataValid) 
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
				return dt;
			}

			dt.ID = ID;
			dt.Name = "Address";;
			dt.Description = "";
			dt.TransportType = DataTransport.TransportTypes.Field;
			dt.Error = Error;
			dt.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
			dt.ValueDescription = "";
			dt.ChildElems = null;

			return dt;
		}
		#endregion

		#region GetValue
		public override string GetValue()
		{
			if (DataValid)
			{
				return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
			}
			return null;
		}
		#endregion

		#region GetValue with specified DisplayFormat
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (DataValid)
			{
				return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
			}
			return null;
		}
		#endregion

		
		#region GetFieldType()
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation Field = new ProtocolInterface.FieldInformation();
			Field.FieldType = ProtocolInterface.FieldTypes.Unsigned;
			Field.Variability = ProtocolInterface.FieldVariability.Constant;
			Field.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal};

			// Reports at least 64 bits even if Length is smaller.
			Field.Length = System.Math.Max((ushort)Length, (ushort)64);
			Field.MinValue = 0;
			Field.MaxValue = ulong.MaxValue;
			
			return Field;
		}
		#endregion

		#region FillElementList()
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Address",this);
		}
		#endregion

		#region Search
		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (DataValid)
			{
				if (cond.Value is ulong)
				{
					// Values are compared as unsigned with no cond.Sign applied, so the whole
					// 64-bit range can be searched.
					switch(cond.Type)
					{
						case ProtocolInterface.SearchType.Equal:
							// With a value ID other than VALUEID_UNKNOWN_VALUE, the match compares
							// IDs instead of numbers.
							if (cond.ValueID == VALUEID_UNKNOWN_VALUE)
							{
								if (FieldData == (ulong)cond.Value) return true;
							}
							else if (cond.ValueID == this.ValueID) return true;
							break;
						case ProtocolInterface.SearchType.LessEqual:
							if (FieldData <= (ulong)cond.Value) return true;
							break;
						case ProtocolInterface.SearchType.Less:
							if (FieldData < (ulong)cond.Value) return true;
							break;
						case ProtocolInterface.SearchType.GreaterEqual:
							if (FieldData >= (ulong)cond.Value) return true;
							break;
						case ProtocolInterface.SearchType.Greater:
							if (FieldData > (ulong)cond.Value) return true;
							break;
					}
				}
			}
			
			return false;
		}
		#endregion

		#region CreateBitStream
		public override byte[] CreateBitStream(byte[] payload)
		{
			if (!DataValid) return new byte[0];
			// One byte per bit, most significant first; for Length 64 the first byte holds bit 63
			// and the last holds bit 0.
			byte[] tmp = new byte[Length];

			for (int i=0; i<Length; i++)
			{
				tmp[i] = (byte) ((FieldData >> (Length - i - 1))&0x01);		
			}
			return tmp;
		}
		#endregion

		#region get bitmask
		public override byte[] GetMask(byte[] payloadMask)
		{
			if (!DataValid) return new byte[0];
			// Without a stored mask, an all-zero mask of Length bytes is returned.
			if (Mask==null)
			{
				return new byte[Length];
			}
			return Mask;
		}
		#endregion

		#region SetValue
		/// <summary>
		/// Set the value of this field to the given bitstream from the graphical user interface
		/// </summary>
		public override void SetValue(byte[] Data, byte[] mask)
		{
			int i;
			// Nothing changes while DataValid is unset; only the low bit of each input byte is
			// used, and short input leaves the low bits zero.
			if (DataValid)
			{
				FieldData = 0;
				for (i=0; i<Length&&i<Data.Length; i++)
				{
					// The cast to ulong must come before the shift, because a C# int shift uses
					// only the low five bits of its count. Without it, bits meant for positions
					// 32..63 would wrap onto lower positions.
					FieldData |= ((ulong)(Data[i]&0x01))<<(Length-i-1);
				}
				// i never exceeds Length, so the new mask has Length bytes; SetValueGeneric
				// receives the number of bits actually taken.
				Mask = new byte[System.Math.Max(i,Length)];
				SetValueGeneric(mask, i);
			}
		}
		#endregion

		#region ID property
		public override ulong ID
		{
			// Fixed identifier reported by GetVisual.
			get { return 8473285500738928817; }
		}
		#endregion
	}
}
