using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.BRARENIA.ALDEREL;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
using Xunit;

// Statistics counts in one static table, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PacketLayer.Tests
{
	/// <summary>Packets as the analyzer hands them in, and the present nodes of their trees.</summary>
	static class Packets
	{
		/// <summary>8-bit symbols in hex to one bit per byte, most significant first.</summary>
		public static byte[] Bits(string hex)
		{
			return hex.Split(' ').SelectMany(s => Enumerable.Range(0, 8).Select(i => (byte)((Convert.ToByte(s, 16) >> (7 - i)) & 1))).ToArray();
		}

		public static DataTransport Decode(PacketLayerProtocol protocol, string hex)
		{
			byte[] bits = Bits(hex);
			return protocol.Decode(bits, new byte[bits.Length], PacketLayerProtocol.Device, 0);
		}

		/// <summary>The present nodes of a tree, in order.</summary>
		public static List<DataTransport> Nodes(DataTransport node)
		{
			List<DataTransport> nodes = new List<DataTransport>();
			if (node.TransportType == DataTransport.TransportTypes.Invalid)
				return nodes;
			nodes.Add(node);
			if (node.ChildElems != null)
				foreach (DataTransport child in node.ChildElems)
					nodes.AddRange(Nodes(child));
			return nodes;
		}

		public static string Value(DataTransport tree, string name)
		{
			return Nodes(tree).First(n => n.Name == name).Value;
		}

		public static string Errors(DataTransport tree)
		{
			return string.Concat(Nodes(tree).Select(n => n.Error));
		}

		// Packets with correct checksums (CRC-16 of DLLPs, LCRC of TLPs).
		public const string Ack = "5C 00 00 01 23 85 E2 FD";
		public const string MemoryRead = "FB 00 05 00 00 00 01 01 00 0A 0F F0 00 00 00 B2 E8 7C 19 FD";
		public const string MemoryWrite = "FB 00 06 60 00 00 01 01 00 00 0F 00 00 00 01 F0 00 00 10 DE AD BE EF AA 86 20 11 FD";
	}
}
