/*
 * Decodes an 8-bit field labelled "Bus Number (Requester)", shown in decimal, and stores it
 * shifted into the high byte of the shared ReqID variable. Execute passes FieldData by reference
 * to ExecuteMain. ExecuteActions copies the current FieldData into TheVariables, so other elements
 * sharing that Variables object can read the requester bus number. The display, search, bit-stream
 * and SetValue members read FieldData and return null, false or empty output while DataValid is
 * false.
 */
using System;
using System.IO;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem3Elem18Elem0Elem0 : Field
	{
		/// <summary>
		/// Decoded 8-bit value; ExecuteActions reads it to build ReqID.
		/// </summary>
		protected uint FieldData = 0;
		public Layer0Elem3Elem18Elem0Elem0(Variables theVariables)
			: base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
			// Shifts the byte into bits 8 to 15 and overwrites ReqID, so its low byte becomes
			// zero: FieldData 0x12 gives ReqID 0x1200. Values up to 255 keep the shifted result
			// within the 16 bits of the ushort.
			TheVariables.ReqID = (ushort)(FieldData << 8);
		}
		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}
		protected override string ExecuteCheck(int DataLeft)
		{
			// Any 8-bit value is accepted and no error text is produced.
			return "";
		}
		protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// Width fixed at 8 bits.
			return 8;

		} // 8
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}
		public override void Save(Stream packetWriter)
		{
			// Save and Load both use tag 192, and it must stay the same in both.
			SaveGeneric(packetWriter, 192, FieldData, 1);
		}
		public override bool Load(Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 192, ref FieldData, 1);
		}
		public override DataTransport GetVisual()
		{
			DataTransport theNode = new DataTransport();
			if (!DataValid)
				theNode.TransportType = DataTransport.TransportTypes.Invalid;
			else
			{
				theNode.ID = ID;
				theNode.Name =  "Bus Number (Requester)";
				theNode.Description = "";
				theNode.TransportType = DataTransport.TransportTypes.Field;
				theNode.Error = this.Error;
				theNode.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
				theNode.ValueDescription = "";
				theNode.ChildElems = null;
			}
			return theNode;
		}
		public override string GetValue()
		{
			if (DataValid)
			{
				switch (ValueID)
				{
					default:
						return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
				}
			}
			else
				return null;
		}
		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (DataValid)
				return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
			else
				return null;
		}
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
			info.FieldType = ProtocolInterface.FieldTypes.Unsigned;
			info.Variability = ProtocolInterface.FieldVariability.Constant;
			info.Length = Math.Max((ushort)Length, (ushort)8);
			info.MinValue = (ulong)(0);
			// MaxValue is 2^8 - 1 = 255; Length is reported as at least 8.
			info.MaxValue =  (ulong)(Math.Pow(2, 8) - 1);
			info.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Decimal,
				ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Binary };
			return info;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Bus Number (Requester)", this);
		}
		public override Boolean Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid) return false;

			if (!(cond.Value is ulong)) return false;
			// Value 100 with Sign 1 makes a LessEqual search match FieldData 0 through 100.
			long newvalue = (long)(ulong)cond.Value * cond.Sign;

			switch (cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					// Equal falls back to numeric comparison only when the condition has no value
					// ID.
					if (cond.ValueID == VALUEID_UNKNOWN_VALUE)
					{
						if ((long)FieldData == newvalue) return true;
					}
					else
					{
						if (cond.ValueID == ValueID) return true;
					}
					break;
				case ProtocolInterface.SearchType.LessEqual:
					if ((long)FieldData <= newvalue) return true;
					break;
				case ProtocolInterface.SearchType.Less:
					if ((long)FieldData < newvalue) return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual:
					if ((long)FieldData >= newvalue) return true;
					break;
				case ProtocolInterface.SearchType.Greater:
					if ((long)FieldData > newvalue) return true;
					break;
			}
			return false;
		}
		public override byte[] CreateBitStream(byte[] payload)
		{
			if (!DataValid) return new byte[0];
			byte[] bitstream = new byte[Length];
			for (int i = 0; i < Length; i++)
				bitstream[i] = (byte)((FieldData >> (Length - i - 1)) & 1);
			return bitstream;
		}
		public override byte[] GetMask(byte[] payloadMask)
		{
			if (!DataValid) return new byte[0];
			// When no mask is stored, the method returns Length zero bytes instead of null.
			if (Mask == null) return new byte[Length];
			return Mask;
		}
		public override void SetValue(byte[] Data, byte[] mask)
		{
			if (!DataValid) return;

			FieldData = 0;
			int i;
			for (i = 0; i < Length && i < Data.Length; i++)
				FieldData |= (uint)((Data[i] & 1) << Length - i - 1);
			// Mask gets at least Length entries, and i, the number of bits copied, goes to
			// SetValueGeneric.
			Mask = new byte[Math.Max(i, Length)];
			SetValueGeneric(mask, i);
		}
		public override ulong ID {get {return 8473285500738928830;}}
	}
}
