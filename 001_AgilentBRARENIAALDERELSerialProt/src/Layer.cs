using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>A group at the top of a protocol layer, with what the analyzer lists per packet.</summary>
	public abstract class Layer : Group
	{
		public Layer(Variables theVariables) : base(theVariables)
		{
		}

		/// <summary>The layer number.</summary>
		public abstract int Level { get; }
		/// <summary>Names of the fields that the packet list shows for every packet.</summary>
		public abstract string[] GetGlobalFields();
		public abstract byte GetPacketType();
		public abstract string GetPacketTypeName(byte packetType);
	}
}
