/*
 * Decodes the completer ID of a configuration request as a group of three child fields, then
 * saves, loads, displays and searches the combined value. Execute runs the children in order over
 * one shared data pointer. If they moved the pointer, the group becomes valid and copies
 * TheVariables.CompID. Save writes a tagged record followed by each child's record, and Load reads
 * them back in that same order, so the two must change together. DataValid is set by Execute, Load
 * and Reset, and it gates Save, GetVisual, Search and GetValue.
 */
using System;
using System.IO;
using System.Collections;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Compound "Completer ID" of a configuration request: the target's bus, device and function
	/// number, whose own value is taken from TheVariables.CompID once the children have consumed
	/// data.
	/// </summary>
	public class Layer0Elem3Elem17Elem5Elem0 : Group
	{
		/// <summary>
		/// Written with the record when non-empty; Execute clears it on every pass that reaches its
		/// end, so only Load can make it non-empty.
		/// </summary>
		private string Error;

		/// <summary>
		/// Combined value, copied from TheVariables.CompID by Execute or read from a saved record
		/// by Load.
		/// </summary>
		private uint FieldData;

		/// <summary>
		/// True only after Execute consumed data or Load loaded at least one child.
		/// </summary>
		private bool DataValid;

		private ProtocolInterface.DisplayTypes displayType;

		public Layer0Elem3Elem17Elem5Elem0(Variables theVariables)
			: base(theVariables)
		{
			Typ = 8473285500738928820;
			DataValid = false;
			displayType = ProtocolInterface.DisplayTypes.Hex;
			Error = "";

			// Bus, device, function in this order: the bus sets CompID, the others OR into it.
			Elems = new Element[3];
			Elems[0] = new Layer0Elem3Elem18Elem5Elem0Elem0(theVariables);
			Elems[1] = new Layer0Elem3Elem18Elem5Elem0Elem1(theVariables);
			Elems[2] = new Layer0Elem3Elem18Elem5Elem0Elem2(theVariables);
		}

		/// <summary>
		/// Tree walk for IDs: ulong.MaxValue asks for the first valid ID, and this node's own ID
		/// asks for whatever follows it.
		/// </summary>
		public override ulong GetNextID(ref ulong ID)
		{
			// A cursor of ulong.MaxValue returns this node only if it holds data; otherwise the
			// search goes on into the children.
			if ((ID == ulong.MaxValue) && DataValid)
				return this.ID;

			// Reaching this node's own ID resets the cursor, so the next child that holds data is
			// returned.
			if (ID == this.ID)
				ID = ulong.MaxValue;
			ulong nextID = ulong.MaxValue;
			foreach (Element e in Elems)
			{
				nextID = e.GetNextID(ref ID);
				// The first child that gives a real ID ends the walk; if none does, MaxValue tells
				// the caller to keep looking after this group.
				if (nextID != ulong.MaxValue)
					break;
			}
			return nextID;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// Kept to tell whether any child consumed input.
			long oldDataPtr = DataPtr;

			// A child returning true makes the group return true at once, and DataValid and
			// FieldData keep their earlier values.
			foreach (Element e in Elems)
				if (e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
					return true;

			// Example: DataPtr 40 before and 56 after makes the group valid; equal pointers mean
			// no child read anything.
			if (oldDataPtr != DataPtr)
			{
				DataValid = true;
				FieldData = TheVariables.CompID;
			}
			else
			{
				DataValid = false;
			}

			Error = "";
			return false;
		}

		/// <summary>Record tag 182 (negative when an error text follows), the value, then the children.</summary>
		public override void Save(Stream PacketWriter)
		{
			// An invalid group writes nothing, so its children's records are skipped too.
			if (!DataValid)
				return;

			if (Error.Length > 0)
			{
				// Error layout: tag -182, a 2-byte length, the ASCII text, then the same value and
				// children as the plain form.
				PacketWriter.Write(BitConverter.GetBytes((short)-182), 0, 2);
				byte[] tmp = System.Text.Encoding.ASCII.GetBytes(Error);
				PacketWriter.Write(BitConverter.GetBytes((short)tmp.Length), 0, 2);
				PacketWriter.Write(tmp, 0, tmp.Length);
			}
			else
			{
				PacketWriter.Write(BitConverter.GetBytes((short)182), 0, 2);
			}

			// Four bytes in the platform's byte order, read back by ToUInt32 in Load.
			PacketWriter.Write(BitConverter.GetBytes(FieldData), 0, 4);
			Elems[0].Save(PacketWriter);
			Elems[1].Save(PacketWriter);
			Elems[2].Save(PacketWriter);
		}

		public override void Reset()
		{
			base.Reset();
			DataValid = false;
		}

		public override bool Load(Stream PacketReader, ref short Type)
		{
			// Type is the tag the caller already read; on a mismatch nothing is consumed and the
			// caller can offer the tag elsewhere.
			if (Math.Abs(Type) != 182)
				return false;

			byte[] val;
			if (Type < 0)
			{
				val = new byte[2];
				PacketReader.Read(val, 0, 2);
				// Length prefix: on a little-endian machine, bytes 05 00 give 5 bytes of text.
				int count = BitConverter.ToInt16(val, 0);
				val = new byte[count];
				PacketReader.Read(val, 0, count);
				Error = System.Text.Encoding.ASCII.GetString(val);
			}
			else
			{
				Error = "";
			}

			val = new byte[4];
			PacketReader.Read(val, 0, 4);
			FieldData = BitConverter.ToUInt32(val, 0);

			// The next tag is read once and offered to each child in turn.
			PacketReader.Read(val, 0, 2);
			// The 4-byte buffer is reused, and only its first 2 bytes are filled here.
			Type = BitConverter.ToInt16(val, 0);
			bool success = false;
			// All three children are called even after one succeeds, and each receives Type by
			// reference.
			success |= Elems[0].Load(PacketReader, ref Type);
			success |= Elems[1].Load(PacketReader, ref Type);
			success |= Elems[2].Load(PacketReader, ref Type);

			// The group counts as valid only if a child loaded, even though the value itself was
			// read.
			DataValid = success;
			return success;
		}

		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();

			dt.ID = ID;
			dt.Name = "Completer ID";
			dt.Description = "";

			// An invalid node reports only its ID, its name and the Invalid type, with no value or
			// children.
			if (!DataValid)
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
				return dt;
			}

			dt.TransportType = DataTransport.TransportTypes.Group;
			dt.Value = GlobalFunctions.StringFromField(FieldData, 16, null, displayType);
			dt.ValueDescription = null;
			dt.Error = "";

			dt.ChildElems = new ArrayList();
			dt.ChildElems.Add(Elems[0].GetVisual());
			dt.ChildElems.Add(Elems[1].GetVisual());
			dt.ChildElems.Add(Elems[2].GetVisual());
			return dt;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			// Registered under its display name before the base call.
			ElementList.Add("Completer ID", this);
			base.FillElementList(ElementList);
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			// Only ulong search values are compared, with FieldData widened to ulong; any other
			// value type or search type gives false.
			if (DataValid && cond.Value is ulong)
			{
				switch (cond.Type)
				{
					case ProtocolInterface.SearchType.Equal:
						if (FieldData == (ulong)cond.Value) return true;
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
			return false;
		}

		public override string GetValue()
		{
			if (DataValid)
				return GlobalFunctions.StringFromField(FieldData, 16, null, displayType);
			// Null signals that no data was decoded.
			return null;
		}

		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation Field = new ProtocolInterface.FieldInformation();

			Field.FieldType = ProtocolInterface.FieldTypes.Compound;
			Field.Variability = ProtocolInterface.FieldVariability.Variable;
			Field.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal };
			Field.MinValue = 0;
			// The range spans the whole 32-bit value.
			Field.MaxValue = uint.MaxValue;
			return Field;
		}

		public override ProtocolInterface.DisplayTypes DisplayFormat
		{
			get { return displayType; }
			set { displayType = value; }
		}

		public override bool IsValid
		{
			get { return DataValid; }
		}
	}
}
