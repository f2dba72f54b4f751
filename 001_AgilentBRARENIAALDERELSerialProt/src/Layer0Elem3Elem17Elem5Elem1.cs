/*
 * Decodes a 4-bit field shown as "Reserved" in binary and reports an error when any of its bits is
 * set. Execute hands FieldData by reference to ExecuteMain. The display, search, bit-stream, mask
 * and SetValue members then work from that value and return null, false or an empty array while
 * DataValid is false. It is the second child of the group that runs only for TypeB 4 or 5.
 */
using System;
using System.IO;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem3Elem17Elem5Elem1 : Field
	{
		/// <summary>
		/// Decoded bits, kept right-aligned; it is passed by reference to ExecuteMain and rebuilt
		/// by SetValue from one bit per byte.
		/// </summary>
		protected uint FieldData = 0;
		public Layer0Elem3Elem17Elem5Elem1(Variables theVariables)
			: base(theVariables)
		{
			DisplayFormat = ProtocolInterface.DisplayTypes.Binary;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft) {}
		protected override bool ExecuteConditions(int DataLeft)
		{
			return true;
		}
		/// <summary>
		/// Returns an empty string when the reserved bits are all clear; any set bit, for example
		/// 0b0100 = 4, adds the line "Reserved not 0\n".
		/// </summary>
		protected override string ExecuteCheck(int DataLeft)
		{
			string Error = "";
			if (FieldData != 0)
				Error += "Reserved not 0\n";
			return Error;
		}
		/// <summary>
		/// No value table exists here, so the unknown-value marker is returned for every input.
		/// </summary>
		protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}
		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			return 4;

		} // 4
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}
		public override void Save(Stream packetWriter)
		{
			// Save and Load both use tag 186 and must stay equal.
			SaveGeneric(packetWriter, 186, FieldData, 1);
		}
		public override bool Load(Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 186, ref FieldData, 1);
		}
		public override DataTransport GetVisual()
		{
			DataTransport theNode = new DataTransport();
			if (!DataValid)
				theNode.TransportType = DataTransport.TransportTypes.Invalid;
			else
			{
				theNode.ID = ID;
				theNode.Name =  "Reserved";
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
			// Reports at least 4 bits even if Length is smaller; MaxValue works out to 2^4 - 1 =
			// 15.
			info.Length = Math.Max((ushort)Length, (ushort)4);
			info.MinValue = (ulong)(0);
			info.MaxValue =  (ulong)(Math.Pow(2, 4) - 1);
			info.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Decimal,
				ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Binary };
			return info;
		}
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Reserved", this);
		}
		public override Boolean Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid) return false;

			if (!(cond.Value is ulong)) return false;
			// The unsigned search value is multiplied by cond.Sign; Value 3 with Sign -1 gives -3,
			// which no FieldData can equal or fall below.
			long newvalue = (long)(ulong)cond.Value * cond.Sign;

			switch (cond.Type)
			{
				case ProtocolInterface.SearchType.Equal:
					// Equal compares numbers only when the condition carries no value ID;
					// otherwise it matches on ValueID alone and ignores the number.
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
			// A missing mask is reported as Length zero bytes instead of null.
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
			// The mask covers at least Length bits even when Data was shorter; i is how many bits
			// were actually taken.
			Mask = new byte[Math.Max(i, Length)];
			SetValueGeneric(mask, i);
		}
		public override ulong ID {get {return 8473285500738928824;}}
	}
}
