/*
 * Decodes the 4-bit "First DW BE" field as an unsigned value shown in decimal, with no condition,
 * check or named values. The base class's ExecuteMain fills FieldData using the fixed length from
 * ExecuteLength. Display, search, saving under tag 177 and bit-stream rebuilding then read it
 * back. All of them return null, an empty array or an invalid transport while DataValid is unset.
 */
using System.IO;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem3Elem17Elem3 : Field
	{
		#region constructor
		public Layer0Elem3Elem17Elem3(Variables theVariables)
					:
					base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}
		#endregion


		#region variables
		/// <summary>
		/// GetFieldType reports a range of 0..15 for this value.
		/// </summary>
		protected uint FieldData = 0;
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
			// No condition applies, so this hook never holds the field back.
			return true;
		}
		#endregion

		#region ExecuteCheck
		/// <summary>
		/// This function is responsible for executing the check of that field.
		/// </summary>
		protected override string ExecuteCheck(int DataLeft)
		{
			// No value is rejected; the empty string signals a passed check.
			return "";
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
			// Fixed width of four bits, whatever amount of data is left.
			return 4;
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
			// Tag 177 must match the one Load checks.
			SaveGeneric(packetWriter, 177, FieldData, 1);
		}
		#endregion

		#region Load
		public override bool Load(Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 177, ref FieldData, 1);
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
			dt.Name = "First DW BE";;
			dt.Description = "";
			dt.TransportType = DataTransport.TransportTypes.Field;
			dt.Error = Error;
			dt.Value = GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);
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
				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, DisplayFormat);
			}
			return null;
		}
		#endregion

		#region GetValue with specified DisplayFormat
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (DataValid)
			{
				return GlobalFunctions.StringFromField((long)FieldData, Length, Mask, dt);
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

			// Reports at least 4 bits even if Length is smaller.
			Field.Length = System.Math.Max((ushort)Length, (ushort)4);
			Field.MinValue = 0;
			Field.MaxValue = 16-1;
			
			return Field;
		}
		#endregion

		#region FillElementList()
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("First DW BE",this);
		}
		#endregion

		#region Search
		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (DataValid)
			{
				if (cond.Value is ulong)
				{
					// Search values arrive as unsigned magnitudes, and cond.Sign makes them a
					// signed long. For example, magnitude 2 with Sign -1 gives -2, which Less or
					// LessEqual can never match against an unsigned FieldData.
					long value=(long)((ulong)cond.Value) * cond.Sign;
					switch(cond.Type)
					{
						case ProtocolInterface.SearchType.Equal:
							// With a value ID other than VALUEID_UNKNOWN_VALUE, the match compares
							// IDs instead of numbers.
							if (cond.ValueID == VALUEID_UNKNOWN_VALUE)
							{
								if (FieldData == value) return true;
							}
							else if (cond.ValueID == this.ValueID) return true;
							break;
						case ProtocolInterface.SearchType.LessEqual:
							if (FieldData <= value) return true;
							break;
						case ProtocolInterface.SearchType.Less:
							if (FieldData < value) return true;
							break;
						case ProtocolInterface.SearchType.GreaterEqual:
							if (FieldData >= value) return true;
							break;
						case ProtocolInterface.SearchType.Greater:
							if (FieldData > value) return true;
							break;
					}
				}
			}
			
			return false;
		}
		#endregion

		#region CreateBitStream
		/// <summary>
		/// One byte per bit, most significant first; for Length 4 and FieldData 6 the result is
		/// 0,1,1,0.
		/// </summary>
		public override byte[] CreateBitStream(byte[] payload)
		{
			if (!DataValid) return new byte[0];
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
			// Only the low bit of each input byte counts, and short input leaves the low bits
			// zero: Data 1 with Length 4 gives 8. Nothing changes while DataValid is unset.
			if (DataValid)
			{
				FieldData = 0;
				for (i=0; i<Length&&i<Data.Length; i++)
				{
					FieldData |= (uint) ((Data[i]&0x01)<<(Length-i-1));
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
			get { return 8473285500738928815; }
		}
		#endregion
	}
}
