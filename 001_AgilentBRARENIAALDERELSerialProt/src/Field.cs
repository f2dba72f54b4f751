using System;
using System.IO;
using System.Text;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Base of the leaf elements. ExecuteMain reads the field's bits and runs the hooks of the
	/// derived class in this order: ExecuteConditions, ExecuteLength, read, ExecuteActions,
	/// ExecuteCheck, ExecuteValue.
	/// </summary>
	public abstract class Field : Element
	{
		/// <summary>Value ID of a value that is not a known value.</summary>
		public const ushort VALUEID_UNKNOWN_VALUE = 0xFFFF;

		protected bool DataValid;
		protected string Error = "";
		/// <summary>Width in bits.</summary>
		protected int Length;
		/// <summary>One entry per bit, non-zero for a masked bit; null when no bit is masked.</summary>
		protected byte[] Mask;
		protected ushort ValueID = VALUEID_UNKNOWN_VALUE;

		public Field(Variables theVariables) : base(theVariables)
		{
		}

		/// <summary>Side effects after the bits are read; DataPtr is past the field, DataLeft counts from its start.</summary>
		protected virtual void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
		}
		/// <summary>Whether the field is present at all.</summary>
		protected virtual bool ExecuteConditions(int DataLeft)
		{
			return true;
		}
		/// <summary>The error text of the decoded value, "" if none.</summary>
		protected virtual string ExecuteCheck(int DataLeft)
		{
			return "";
		}
		/// <summary>The known-value ID of the decoded value, or VALUEID_UNKNOWN_VALUE.</summary>
		protected virtual ushort ExecuteValue(ref string Error, bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}
		/// <summary>Width of the field in bits.</summary>
		protected virtual int ExecuteLength(int DataLeft, int DataPtr)
		{
			return 0;
		}

		protected bool ExecuteMain(ref uint FieldData, byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun, bool DisableCheck = false)
		{
			int DataLeft = Data.Length - DataPtr;
			if (!Begin(mask, DataPtr, DataLeft))
				return false;
			FieldData = (uint)ReadBits(Data, DataPtr);
			return Finish(Data, ref DataPtr, DataLeft, ignoreBufferUnderrun, DisableCheck);
		}

		protected bool ExecuteMain(ref int FieldData, byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun, bool DisableCheck = false)
		{
			int DataLeft = Data.Length - DataPtr;
			if (!Begin(mask, DataPtr, DataLeft))
				return false;
			FieldData = (int)ReadBits(Data, DataPtr);
			return Finish(Data, ref DataPtr, DataLeft, ignoreBufferUnderrun, DisableCheck);
		}

		protected bool ExecuteMain(ref ulong FieldData, byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun, bool DisableCheck = false)
		{
			int DataLeft = Data.Length - DataPtr;
			if (!Begin(mask, DataPtr, DataLeft))
				return false;
			FieldData = ReadBits(Data, DataPtr);
			return Finish(Data, ref DataPtr, DataLeft, ignoreBufferUnderrun, DisableCheck);
		}

		/// <summary>A byte array holds the Length%8 leading bits right-aligned in its first byte, then whole bytes.</summary>
		protected bool ExecuteMain(ref byte[] FieldData, byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun, bool DisableCheck = false)
		{
			int DataLeft = Data.Length - DataPtr;
			if (!Begin(mask, DataPtr, DataLeft))
				return false;
			FieldData = new byte[(Length + 7) / 8];
			int first = Length % 8 == 0 ? 8 : Length % 8;
			for (int i = 0, bit = 0; i < FieldData.Length; i++)
				for (int n = (i == 0 ? first : 8); n > 0; n--, bit++)
					FieldData[i] = (byte)((FieldData[i] << 1) | (int)Bit(Data, DataPtr + bit));
			return Finish(Data, ref DataPtr, DataLeft, ignoreBufferUnderrun, DisableCheck);
		}

		/// <summary>Checks the condition and takes Length and the mask slice; false when the field is absent.</summary>
		private bool Begin(byte[] mask, int DataPtr, int DataLeft)
		{
			DataValid = false;
			Error = "";
			ValueID = VALUEID_UNKNOWN_VALUE;
			if (!ExecuteConditions(DataLeft))
				return false;
			Length = ExecuteLength(DataLeft, DataPtr);
			Mask = null;
			if (mask != null)
			{
				Mask = new byte[Length];
				for (int i = 0; i < Length && DataPtr + i < mask.Length; i++)
					Mask[i] = mask[DataPtr + i];
			}
			return true;
		}

		/// <summary>
		/// Moves past the field. A field that runs past the end of the data stops the packet and
		/// stays invalid, unless the underrun is ignored; then it decodes with the missing bits 0.
		/// </summary>
		private bool Finish(byte[] Data, ref int DataPtr, int DataLeft, bool ignoreBufferUnderrun, bool DisableCheck)
		{
			DataPtr += Length;
			if (Length > DataLeft && !ignoreBufferUnderrun)
				return true;
			DataValid = true;
			ExecuteActions(Data, ref DataPtr, DataLeft);
			Error = ExecuteCheck(DataLeft);
			ValueID = ExecuteValue(ref Error, DisableCheck);
			return false;
		}

		private ulong ReadBits(byte[] Data, int DataPtr)
		{
			ulong value = 0;
			for (int i = 0; i < Length; i++)
				value = (value << 1) | Bit(Data, DataPtr + i);
			return value;
		}

		private static uint Bit(byte[] Data, int position)
		{
			return position < Data.Length ? (uint)(Data[position] & 1) : 0;
		}

		// Records: a 2-byte tag, negated when an error text follows (2-byte length, ASCII text),
		// then the value, the value ID and the width in bits. Nothing is written for an invalid field.
		protected void SaveGeneric(Stream w, short tag, uint FieldData, int byteCount)
		{
			SaveRecord(w, tag, BitConverter.GetBytes(FieldData), byteCount);
		}

		protected void SaveGeneric(Stream w, short tag, int FieldData, int byteCount)
		{
			SaveRecord(w, tag, BitConverter.GetBytes(FieldData), byteCount);
		}

		protected void SaveGeneric(Stream w, short tag, ulong FieldData)
		{
			SaveRecord(w, tag, BitConverter.GetBytes(FieldData), 8);
		}

		protected void SaveGeneric(Stream w, short tag, byte[] FieldData)
		{
			if (!DataValid)
				return;
			byte[] value = new byte[4 + FieldData.Length];
			BitConverter.GetBytes(FieldData.Length).CopyTo(value, 0);
			FieldData.CopyTo(value, 4);
			SaveRecord(w, tag, value, value.Length);
		}

		private void SaveRecord(Stream w, short tag, byte[] value, int byteCount)
		{
			if (!DataValid)
				return;
			if (Error.Length > 0)
			{
				w.Write(BitConverter.GetBytes((short)-tag), 0, 2);
				byte[] text = Encoding.ASCII.GetBytes(Error);
				w.Write(BitConverter.GetBytes((short)text.Length), 0, 2);
				w.Write(text, 0, text.Length);
			}
			else
				w.Write(BitConverter.GetBytes(tag), 0, 2);
			w.Write(value, 0, byteCount);
			w.Write(BitConverter.GetBytes(ValueID), 0, 2);
			w.Write(BitConverter.GetBytes(Length), 0, 4);
		}

		protected bool LoadGeneric(Stream r, ref short type, short tag, ref uint FieldData, int byteCount)
		{
			byte[] value = LoadRecord(r, ref type, tag, byteCount);
			if (value != null)
				FieldData = BitConverter.ToUInt32(value, 0);
			return value != null;
		}

		protected bool LoadGeneric(Stream r, ref short type, short tag, ref int FieldData, int byteCount)
		{
			byte[] value = LoadRecord(r, ref type, tag, byteCount);
			if (value != null)
				FieldData = BitConverter.ToInt32(value, 0);
			return value != null;
		}

		protected bool LoadGeneric(Stream r, ref short type, short tag, ref ulong FieldData)
		{
			byte[] value = LoadRecord(r, ref type, tag, 8);
			if (value != null)
				FieldData = BitConverter.ToUInt64(value, 0);
			return value != null;
		}

		protected bool LoadGeneric(Stream r, ref short type, short tag, ref byte[] FieldData)
		{
			byte[] value = LoadRecord(r, ref type, tag, 0);
			if (value != null)
				FieldData = value;
			return value != null;
		}

		/// <summary>
		/// Reads the record when type is this field's tag, then the next tag into type. A byteCount
		/// of 0 reads a byte array after its 4-byte size. Null when the record is not this field's.
		/// </summary>
		private byte[] LoadRecord(Stream r, ref short type, short tag, int byteCount)
		{
			DataValid = false;
			if (Math.Abs(type) != tag)
				return null;
			Error = type < 0 ? Encoding.ASCII.GetString(Read(r, BitConverter.ToInt16(Read(r, 2), 0))) : "";
			bool array = byteCount == 0;
			if (array)
				byteCount = BitConverter.ToInt32(Read(r, 4), 0);
			byte[] value = Read(r, byteCount);
			if (!array)
				Array.Resize(ref value, 8);
			ValueID = BitConverter.ToUInt16(Read(r, 2), 0);
			Length = BitConverter.ToInt32(Read(r, 4), 0);
			Mask = null;
			DataValid = true;
			type = BitConverter.ToInt16(Read(r, 2), 0);
			return value;
		}

		/// <summary>Reads count bytes; past the end of the stream they stay 0.</summary>
		private static byte[] Read(Stream r, int count)
		{
			byte[] buffer = new byte[count];
			for (int done = 0, n = 1; done < count && n > 0; done += n)
				n = r.Read(buffer, done, count - done);
			return buffer;
		}

		/// <summary>Copies the first bitsUsed entries of mask into Mask, which SetValue has sized.</summary>
		protected void SetValueGeneric(byte[] mask, int bitsUsed)
		{
			if (mask != null)
				Array.Copy(mask, Mask, Math.Min(bitsUsed, Math.Min(mask.Length, Mask.Length)));
		}

		public override ulong GetNextID(ref ulong ID)
		{
			if (!DataValid)
				return ulong.MaxValue;
			if (ID == ulong.MaxValue)
				return this.ID;
			if (ID == this.ID)
				ID = ulong.MaxValue;
			return ulong.MaxValue;
		}

		public override void SetField(ref ulong fieldID, ref byte[] value, ref byte[] mask)
		{
			if ((fieldID == ID || fieldID == ulong.MaxValue) && value.Length > 0)
				SetValue(value, mask);
		}

		public override void Reset()
		{
			DataValid = false;
			Error = "";
		}

		public override bool IsValid
		{
			get { return DataValid; }
		}
	}
}
