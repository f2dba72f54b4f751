// Stand-in for the protocol analyzer's tree node, the form in which a decoder hands its decoded
// packet to the analyzer's views; the analyzer itself can't be had here.
using System;
using System.Collections;

namespace Agilent.BRARENIA.ALDEREL
{
	/// <summary>One node of the decoded packet's tree.</summary>
	public class DataTransport
	{
		/// <summary>Kinds of node.</summary>
		public enum TransportTypes
		{
			/// <summary>Not present, or not shown.</summary>
			Invalid = 0,
			/// <summary>A field.</summary>
			Field = 1,
			/// <summary>A group of nodes.</summary>
			Group = 2,
			/// <summary>A protocol layer.</summary>
			Layer = 3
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
