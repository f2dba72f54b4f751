// Stand-in for the protocol analyzer's tree node, the form in which a decoder hands its decoded
// packet to the analyzer's views; the analyzer itself can't be had here.
using System;
using System.Collections;

namespace Agilent.BRARENIA.ALDEREL
{
	/// <summary>One node of the decoded packet's tree.</summary>
	public class DataTransport
	{
		/// <summary>Kinds of node. Each meaning has one value; the other names are aliases.</summary>
		public enum TransportTypes
		{
			/// <summary>Not present, or not shown.</summary>
			Invalid = 0, TransportError = Invalid, InvalidData = Invalid, INVALID = Invalid, ElementInvalid = Invalid, EmptyElement = Invalid, FIELD_SKIPPED = Invalid, NOTPRESENT = Invalid, NA = Invalid, TRANSPORT_NODATA = Invalid, TRANSTYPE_EMPTY = Invalid, TextElem = Invalid, tt_NOTVALID = Invalid, DATA_TRANSPORT_UNKNOWN = Invalid,
			/// <summary>A field.</summary>
			Field = 1, Normal = Field, FIELD = Field, Data = Field, DATA = Field, OK = Field, ElementLeaf = Field, TRANSPORT_FIELD = Field, TRANSTYPE_SIMPLE = Field, tt_Field = Field, Element = Field, value = Field, Child = Field, TransportData = Field, DATA_TRANSPORT_HEADER = Field,
			/// <summary>A group of nodes.</summary>
			Group = 2, Compound = Group, ElementContainer = Group, TRANSTYPE_COMPLEX = Group,
			/// <summary>A protocol layer.</summary>
			TransportNormal = 3
		}

		public TransportTypes TransportType;
		public ulong ID;
		public string Name;
		public string Description;
		public string Value;
		public string ValueDescription;
		public string Error;
		/// <summary>The child nodes, DataTransport each; null for a field.</summary>
		public ArrayList ChildElems;
		public int Layer;
	}
}
