// Plays the analyzer's part: reads packets from a text file (one packet a line, its 8-bit
// symbols in hex), decodes each through the protocol class, prints its tree, then the statistics.
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.BRARENIA.ALDEREL;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;

static class Program
{
	static void Main(string[] args)
	{
		string file = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "packets.txt");
		PacketLayerProtocol protocol = new PacketLayerProtocol();
		int number = 0;
		foreach (string line in File.ReadAllLines(file))
		{
			if (line.Trim().Length == 0)
				continue;
			byte[] bits = ToBits(line);
			DataTransport tree = protocol.Decode(bits, new byte[bits.Length], PacketLayerProtocol.Device, ++number);
			Console.WriteLine("Packet {0}: {1}", number, protocol.GetPacketTypeName());
			foreach (string name in protocol.Layer.GetGlobalFields())
				Console.WriteLine("  {0} = {1}", name, protocol.GetValue(name) ?? "-");
			Print(tree, "    ");
			Console.WriteLine();
		}
		Console.WriteLine("Statistics:");
		foreach (ProtocolWrapper.StatisticStruct node in Statistics.Retrieve(protocol).Child)
			Print(node, "  ");
	}

	/// <summary>The symbols of a line, one bit per byte, most significant first.</summary>
	static byte[] ToBits(string line)
	{
		List<byte> bits = new List<byte>();
		foreach (string symbol in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
			for (int bit = 7; bit >= 0; bit--)
				bits.Add((byte)((Convert.ToByte(symbol, 16) >> bit) & 1));
		return bits.ToArray();
	}

	/// <summary>Prints the present nodes; a group without a name shows only its children.</summary>
	static void Print(DataTransport node, string indent)
	{
		if (node.TransportType == DataTransport.TransportTypes.Invalid)
			return;
		if (!string.IsNullOrEmpty(node.Name))
		{
			string description = string.IsNullOrEmpty(node.ValueDescription) ? "" : " (" + node.ValueDescription + ")";
			string error = string.IsNullOrEmpty(node.Error) ? "" : "  ! " + node.Error.Trim().Replace("\n", "; ");
			Console.WriteLine("{0}{1}: {2}{3}{4}", indent, node.Name, node.Value, description, error);
			indent += "  ";
		}
		if (node.ChildElems != null)
			foreach (DataTransport child in node.ChildElems)
				Print(child, indent);
	}

	static void Print(ProtocolWrapper.StatisticStruct node, string indent)
	{
		Console.WriteLine("{0}{1}: {2}", indent, node.Name, node.Val);
		if (node.Child != null)
			foreach (ProtocolWrapper.StatisticStruct child in node.Child)
				Print(child, indent + "  ");
	}
}
