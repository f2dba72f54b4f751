/*
 * Decodes packets through a full PacketLayerProtocol, as the analyzer would, and checks the type
 * name, one field value and the errors of the resulting tree. Well-formed packets of every kind
 * must decode with no error and no unconsumed data. Data from another device must give an invalid
 * tree, and packets with a bad CRC, a bad LCRC or a missing end must report that error.
 */
using System;
using System.Linq;
using Agilent.BRARENIA.ALDEREL;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
using Xunit;

namespace PacketLayer.Tests
{
	/// <summary>Every kind of packet decoded through the protocol class, and the broken ones.</summary>
	public class PacketTests
	{
		/// <summary>
		/// Each row gives the hex symbols, the expected type name, a field name and that field's
		/// shown value. For example the Ack's bytes 01 23 show as sequence number 291, and the
		/// vendor message's 12 34 shows as Vendor ID 4660.
		/// </summary>
		[Theory]
		[InlineData("BC 00 00 00 00 00 FF 00 02 00 00 00 4A 00 4A 00 4A 00 4A 00 4A 00 4A 00 4A 00 4A 00 4A 00 4A", "TS1", "N_FTS", "0x00FF")]
		[InlineData("BC 01 1C 01 1C 01 1C", "Skip Ordered Set", "Type", "Skip Ordered Set")]
		[InlineData(Packets.Ack, "ACK DLLP", "Sequence Number", "291")]
		[InlineData("5C 40 08 01 00 75 4B FD", "Flow Control DLLP", "DataFC", "256")]
		[InlineData("5C 20 00 00 00 AD 65 FD", "Power Management DLLP", "Type", "PM_Enter_L1")]
		[InlineData(Packets.MemoryRead, "Memory Read", "Address", "0xF0000000")]
		[InlineData(Packets.MemoryWrite, "Memory Write", "Address", "0x00000001F0000010")]
		[InlineData("FB 00 0B 04 00 00 01 01 00 0C 0F 02 08 00 10 A2 9A 37 3B FD", "Config Read", "Completer ID", "0x0208")]
		[InlineData("FB 00 09 34 00 00 00 01 00 00 20 00 00 00 00 00 00 00 00 3A D0 8C 38 FD", "Message Request", "Message Code", "Assert_INTA")]
		[InlineData("FB 00 0A 32 00 00 00 01 00 00 7F 03 00 12 34 00 00 00 01 74 07 BA 5C FD", "Message Request", "Vendor ID", "4660")]
		[InlineData("FB 00 07 4A 00 00 01 02 00 00 04 01 00 0A 00 11 22 33 44 CA 82 88 F3 FD", "Completion", "Data", "0x11223344")]
		public void DecodesEachKindOfPacketToItsEnd(string packet, string typeName, string field, string value)
		{
			// A fresh protocol for each row, so no state from an earlier packet reaches this
			// decode.
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			DataTransport tree = Packets.Decode(protocol, packet);

			Assert.Equal(typeName, protocol.GetPacketTypeName());
			Assert.Equal(value, Packets.Value(tree, field));
			// Errors joins the error text of every present node, so an empty string means no node
			// reported one.
			Assert.Equal("", Packets.Errors(tree));
			Assert.DoesNotContain(Packets.Nodes(tree), n => n.Name == "Unconsumed data");
			// Only the rows that start with BC have no EndTag field, so only the other rows are
			// checked for one.
			if (!packet.StartsWith("BC"))
				Assert.Equal("END", Packets.Value(tree, "EndTag"));
		}

		[Fact]
		public void DataOfAnotherDeviceIsLeftAlone()
		{
			byte[] bits = Packets.Bits(Packets.Ack);
			// The device name differs from PacketLayerProtocol.Device, so the root of the tree
			// comes back Invalid even though the bits form a valid Ack.
			DataTransport tree = new PacketLayerProtocol().Decode(bits, new byte[bits.Length], "another device", 0);

			Assert.Equal(DataTransport.TransportTypes.Invalid, tree.TransportType);
		}

		/// <summary>
		/// The first row is the Ack with its 85 E2 CRC zeroed, and the second is MemoryRead with
		/// its LCRC B2 E8 7C 19 replaced by 12 34 56 78. The third ends before the header is
		/// complete.
		/// </summary>
		[Theory]
		[InlineData("5C 00 00 01 23 00 00 FD", "Incorrect CRC: 0000, expected 85E2")]
		[InlineData("FB 00 05 00 00 00 01 01 00 0A 0F F0 00 00 00 12 34 56 78 FD", "Incorrect LCRC: 12345678, expected B2E87C19")]
		[InlineData("FB 00 05 00 00 00 01 01 00", "Unexpected end of packet")]
		public void ReportsBrokenPackets(string packet, string error)
		{
			// Contains rather than Equal, because a broken packet may report more than one error.
			Assert.Contains(error, Packets.Errors(Packets.Decode(new PacketLayerProtocol(), packet)));
		}
	}
}
