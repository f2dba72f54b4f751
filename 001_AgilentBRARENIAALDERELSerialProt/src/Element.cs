using System;
using System.IO;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Base of every node of the packet tree: fields, groups and layers. Data holds one bit per
	/// byte, most significant bit first, and DataPtr counts bits.
	/// </summary>
	public abstract class Element
	{
		/// <summary>Decoder state shared by all elements of one protocol instance.</summary>
		protected Variables TheVariables;

		public Element(Variables theVariables)
		{
			TheVariables = theVariables;
		}

		/// <summary>Decodes this element at DataPtr and advances it. True stops the packet.</summary>
		public abstract bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun);
		/// <summary>Appends this element's records to the packet buffer.</summary>
		public abstract void Save(Stream PacketWriter);
		/// <summary>Reads this element's records; type holds the tag already read and gets the next one.</summary>
		public abstract bool Load(Stream PacketReader, ref short type);
		/// <summary>The node of this element for the tree view.</summary>
		public abstract DataTransport GetVisual();
		/// <summary>Registers this element under its name.</summary>
		public abstract void FillElementList(ObjectHashTable ElementList);
		public abstract string GetValue();
		public abstract string GetValue(ProtocolInterface.DisplayTypes dt);
		public abstract ProtocolInterface.FieldInformation GetFieldType();
		public abstract bool Search(ProtocolInterface.SearchConditions cond);
		/// <summary>The bits of this element, one per byte, most significant first.</summary>
		public abstract byte[] CreateBitStream(byte[] payload);
		/// <summary>The mask of the bits of CreateBitStream, one entry per bit.</summary>
		public abstract byte[] GetMask(byte[] payloadMask);
		/// <summary>Rebuilds the value from a bit stream, the inverse of CreateBitStream.</summary>
		public virtual void SetValue(byte[] Data, byte[] mask)
		{
		}
		/// <summary>Sets the element whose ID is fieldID (ulong.MaxValue: every element) to value.</summary>
		public abstract void SetField(ref ulong fieldID, ref byte[] value, ref byte[] mask);
		/// <summary>
		/// The ID walk: ulong.MaxValue asks for the first valid ID, an element's own ID for the one
		/// after it; ulong.MaxValue comes back when there is none.
		/// </summary>
		public abstract ulong GetNextID(ref ulong ID);
		public abstract void Reset();
		public abstract ulong ID { get; }
		public abstract bool IsValid { get; }
		public virtual ProtocolInterface.DisplayTypes DisplayFormat { get; set; }
	}
}
