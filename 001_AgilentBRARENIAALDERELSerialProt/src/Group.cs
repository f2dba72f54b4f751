/*
 * Composes elements into a tree node that forwards every operation to its children in array order:
 * decoding, saving, loading, the ID walk, setting fields, encoding and reset. Save and Load rely
 * on that same order, since a child only consumes a record whose tag matches the one currently in
 * type. The group itself is valid, and visible, only while at least one child is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Base of the inner elements. A group decodes, saves, loads and shows its children in order;
	/// a plain group has no record or value of its own.
	/// </summary>
	public class Group : Element
	{
		/// <summary>
		/// Starts empty, so a group with no children never stops a packet and is never valid.
		/// </summary>
		protected Element[] Elems = new Element[0];
		/// <summary>The ID of the group.</summary>
		protected ulong Typ;

		public Group(Variables theVariables) : base(theVariables)
		{
		}

		/// <summary>Runs the children in order until one stops the packet.</summary>
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			foreach (Element e in Elems)
				if (e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
					return true;
			return false;
		}

		public override void Save(Stream PacketWriter)
		{
			foreach (Element e in Elems)
				e.Save(PacketWriter);
		}

		public override bool Load(Stream PacketReader, ref short type)
		{
			// Using |= rather than || keeps every child trying, so each one can take its own
			// record in turn and move type on to the next tag.
			bool valid = false;
			foreach (Element e in Elems)
				valid |= e.Load(PacketReader, ref type);
			return valid;
		}

		public override DataTransport GetVisual()
		{
			DataTransport data = new DataTransport();
			data.ID = Typ;
			if (!IsValid)
			{
				data.TransportType = DataTransport.TransportTypes.Invalid;
				return data;
			}
			data.TransportType = DataTransport.TransportTypes.Group;
			// The empty name makes viewers such as Program.Print show only the children, which may
			// include Invalid nodes for absent fields.
			data.Name = "";
			data.Description = "";
			data.Error = "";
			data.ChildElems = new ArrayList(Elems.Length);
			foreach (Element e in Elems)
				data.ChildElems.Add(e.GetVisual());
			return data;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			foreach (Element e in Elems)
				e.FillElementList(ElementList);
		}

		public override string GetValue()
		{
			return null;
		}

		public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			return null;
		}

		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation info = new ProtocolInterface.FieldInformation();
			info.FieldType = ProtocolInterface.FieldTypes.Compound;
			info.Variability = ProtocolInterface.FieldVariability.Variable;
			return info;
		}

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			return false;
		}

		public override byte[] CreateBitStream(byte[] payload)
		{
			List<byte> bits = new List<byte>();
			foreach (Element e in Elems)
				bits.AddRange(e.CreateBitStream(payload));
			return bits.ToArray();
		}

		public override byte[] GetMask(byte[] payloadMask)
		{
			List<byte> bits = new List<byte>();
			foreach (Element e in Elems)
				bits.AddRange(e.GetMask(payloadMask));
			return bits.ToArray();
		}

		public override void SetField(ref ulong fieldID, ref byte[] value, ref byte[] mask)
		{
			foreach (Element e in Elems)
				e.SetField(ref fieldID, ref value, ref mask);
		}

		public override ulong GetNextID(ref ulong ID)
		{
			foreach (Element e in Elems)
			{
				// Passing ID by reference lets the child that holds the current ID set it to
				// ulong.MaxValue, so the next valid child answers with its own. With children a
				// and b and ID a, child a returns ulong.MaxValue and child b returns b.
				ulong next = e.GetNextID(ref ID);
				if (next != ulong.MaxValue)
					return next;
			}
			return ulong.MaxValue;
		}

		public override void Reset()
		{
			foreach (Element e in Elems)
				e.Reset();
		}

		public override ulong ID
		{
			get { return Typ; }
		}

		/// <summary>Valid when any child is.</summary>
		public override bool IsValid
		{
			get
			{
				foreach (Element e in Elems)
					if (e.IsValid)
						return true;
				return false;
			}
		}
	}
}
