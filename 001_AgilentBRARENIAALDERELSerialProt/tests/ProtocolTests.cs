/*
 * Tests what the analyzer does with a protocol instance and its last decoded packet: global fields
 * and their formats, field information, search conditions, the static statistics and their Save
 * and Load, saving and loading a packet, the ID walk, and rebuilding the bits after a field is
 * changed. Each test makes its own protocol. Statistics keeps its counts in one static table, so
 * the statistics test resets it before it counts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Agilent.BRARENIA.ALDEREL;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
using Xunit;

namespace PacketLayer.Tests
{
	/// <summary>What the analyzer does with the protocol class and its decoded packets.</summary>
	public class ProtocolTests
	{
		[Fact]
		public void GlobalFieldsShowInTheirOwnFormatOrAnother()
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			Packets.Decode(protocol, Packets.MemoryRead);

			// A memory read has no payload, so Data is a global field but GetValue gives null for
			// it.
			Assert.Equal(new[] { "Type", "Address", "Data" }, protocol.Layer.GetGlobalFields());
			Assert.Equal("Memory Read", protocol.GetValue("Type"));
			Assert.Equal("0xF0000000", protocol.GetValue("Address"));
			// The same 32 bits in decimal: 0xF0000000 is 4026531840.
			Assert.Equal("4026531840", protocol.GetValue("Address", ProtocolInterface.DisplayTypes.Decimal));
			Assert.Null(protocol.GetValue("Data"));
		}

		[Fact]
		public void FieldInformationCarriesTheKnownValuesOfEveryFieldOfTheName()
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			// No packet is decoded; the known values come from every field named Type, which is
			// how TLP, DLLP and ordered-set types all show up in one list.
			string[] known = protocol.GetFieldType("Type", 0).KnownValues.Select(kv => kv.ToString()).ToArray();

			Assert.Contains("Memory Read", known);
			Assert.Contains("Ack", known);
			Assert.Contains("Skip Ordered Set", known);
			Assert.Contains("TS1", known);
			Assert.Null(protocol.GetFieldType("No such field", 0));
		}

		[Fact]
		public void StatisticsFilterSelectsThePacketsItCounts()
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			// The first child of the first statistics group carries the condition that selects
			// memory reads.
			ProtocolInterface.SearchConditions memoryRead = Statistics.Retrieve(protocol).Child[0].Child[0].FilterCond[0];

			Packets.Decode(protocol, Packets.MemoryRead);
			Assert.True(protocol.Search(memoryRead));
			Packets.Decode(protocol, Packets.MemoryWrite);
			Assert.False(protocol.Search(memoryRead));
			// An unknown field name finds no elements, so Search gives false and does not throw.
			Assert.False(protocol.Search(new ProtocolInterface.SearchConditions { FieldName = "No such field", Value = 0UL }));
		}

		[Fact]
		public void StatisticsCountDecodedPacketsAndKeepThem()
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			// Reset first, because the counts are static and shared by every protocol instance.
			Statistics.Reset();
			Packets.Decode(protocol, Packets.MemoryRead);
			Packets.Decode(protocol, Packets.MemoryRead);
			Packets.Decode(protocol, Packets.Ack);
			// The four packets are two memory reads, one Ack and one other DLLP; the expected
			// counts are TLPs 2 and memory reads 2, DLLPs 2, and 1 each in the first and fourth
			// DLLP children.
			Packets.Decode(protocol, "5C 30 12 34 56 21 60 FD");
			MemoryStream saved = new MemoryStream();
			Statistics.Save(saved);
			Statistics.Reset();
			// After Reset the saved stream is the only copy of the counts, so the values checked
			// below must come from Load.
			Assert.Equal(0, Statistics.Retrieve(protocol).Child[0].Val);

			saved.Position = 0;
			Statistics.Load(saved);
			ProtocolWrapper.StatisticStruct root = Statistics.Retrieve(protocol);
			ProtocolWrapper.StatisticStruct tlp = root.Child[0], dllp = root.Child[1];
			Assert.Equal(new[] { 2, 2, 2, 1, 1 }, new[] { tlp.Val, tlp.Child[0].Val, dllp.Val, dllp.Child[0].Val, dllp.Child[3].Val });
		}

		[Fact]
		public void SavedAndLoadedPacketShowsTheSameTree()
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			string decoded = Text(Packets.Decode(protocol, Packets.MemoryWrite));

			Layer layer = Reloaded(protocol.Layer);
			Assert.Equal(decoded, Text(layer.GetVisual()));
			Assert.Equal(protocol.Layer.GetPacketType(), layer.GetPacketType());
		}

		[Fact]
		public void RebuiltBitsEqualTheInputAndFollowAFieldChange()
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			Packets.Decode(protocol, Packets.MemoryRead);
			Layer layer = protocol.Layer;
			// The rebuilt bits equal the input exactly, and the mask is all zero: 20 symbols of 8
			// bits give 160 bytes.
			Assert.Equal(Packets.Bits(Packets.MemoryRead), layer.CreateBitStream(null));
			Assert.Equal(new byte[160], layer.GetMask(null));

			List<ulong> walk = new List<ulong>();
			// The walk starts and ends at ulong.MaxValue, and must visit the named nodes in tree
			// order, without the root.
			for (ulong id = ulong.MaxValue; (id = layer.GetNextID(ref id)) != ulong.MaxValue;)
				walk.Add(id);
			List<DataTransport> named = Packets.Nodes(layer.GetVisual()).Where(n => n.Name != "").Skip(1).ToList();
			Assert.Equal(named.Select(n => n.ID), walk);
			ulong address = named.Single(n => n.Name == "Address").ID;
			// 32 bits, one per byte, with a zero mask, for the 32-bit Address field.
			byte[] value = Packets.Bits("F0 00 01 00");
			byte[] mask = new byte[32];
			layer.SetField(ref address, ref value, ref mask);

			// Only the address bytes change in the rebuilt bits; the LCRC bytes B2 E8 7C 19 stay
			// as they were.
			Assert.Equal(Packets.Bits(Packets.MemoryRead.Replace("F0 00 00 00 B2", "F0 00 01 00 B2")), layer.CreateBitStream(null));
			Assert.Equal("0xF0000100", protocol.GetValue("Address"));
		}

		[Theory]
		[InlineData("FB 00 0B 04 00 00 01 01 00 0C 0F 02 08 00 10 A2 9A 37 3B FD")]
		[InlineData("FB 00 0A 32 00 00 00 01 00 00 7F 03 00 12 34 00 00 00 01 74 07 BA 5C FD")]
		[InlineData("FB 00 07 4A 00 00 01 02 00 00 04 01 00 0A 00 11 22 33 44 CA 82 88 F3 FD")]
		public void RequesterAndCompleterIdsWalkSaveAndRebuildInEveryTree(string packet)
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			DataTransport tree = Packets.Decode(protocol, packet);
			Layer layer = protocol.Layer;
			List<ulong> walk = new List<ulong>();
			// The walk is cut off at 100 IDs, so a walk that never returns ulong.MaxValue ends in
			// a failed assertion and not an endless loop.
			for (ulong id = ulong.MaxValue; walk.Count < 100 && (id = layer.GetNextID(ref id)) != ulong.MaxValue;)
				walk.Add(id);
			Assert.Equal(Packets.Nodes(tree).Where(n => n.Name != "").Skip(1).Select(n => n.ID), walk);
			Assert.Equal(Packets.Bits(packet), layer.CreateBitStream(null));
			Assert.Equal(Text(tree), Text(Reloaded(layer).GetVisual()));
			// These packets carry no ID equal to 1, so a search for 1 must be false for both ID
			// fields.
			Assert.False(protocol.Search(new ProtocolInterface.SearchConditions { FieldName = "Completer ID", Value = 1L }));
			Assert.False(protocol.Search(new ProtocolInterface.SearchConditions { FieldName = "Requester ID", Value = 1L }));
		}

		[Fact]
		public void EcrcAndLengthAreUnsignedInSearchAndRange()
		{
			PacketLayerProtocol protocol = new PacketLayerProtocol();
			// The packet carries an ECRC of DE AD BE EF between the header and the LCRC.
			Packets.Decode(protocol, "FB 00 05 00 00 80 01 01 00 0A 0F F0 00 00 00 DE AD BE EF 3C DD 6E DD FD");

			Assert.True(protocol.Search(new ProtocolInterface.SearchConditions { FieldName = "ECRC", Value = 0xDEADBEEFUL }));
			// 0xDEADBEEF is greater than 0x7FFFFFFF only when compared as unsigned, so this passes
			// only if the ECRC is searched unsigned.
			Assert.True(protocol.Search(new ProtocolInterface.SearchConditions { FieldName = "ECRC", Type = ProtocolInterface.SearchType.Greater, Value = 0x7FFFFFFFUL }));
			ProtocolInterface.FieldInformation ecrc = protocol.GetFieldType("ECRC", 0), length = protocol.GetFieldType("Length", 0);
			// ECRC spans the full 32-bit unsigned range, and Length runs from 0 to 1023.
			Assert.Equal(new object[] { 0L, 0xFFFFFFFFUL, 0L, 1023UL }, new object[] { ecrc.MinValue, ecrc.MaxValue, length.MinValue, length.MaxValue });
		}

		/// <summary>The packet saved by the layer and loaded into a new one.</summary>
		private static Layer Reloaded(Layer layer)
		{
			// Save writes the packet's type first, which Load expects to be read off the stream by
			// the caller.
			MemoryStream stream = new MemoryStream();
			layer.Save(stream);
			Layer loaded = new PacketLayerProtocol().Layer;
			stream.Position = 0;
			// The type is put back together from its two bytes with BitConverter, then handed to
			// Load with the stream placed just after it.
			short type = BitConverter.ToInt16(new[] { (byte)stream.ReadByte(), (byte)stream.ReadByte() }, 0);
			Assert.True(loaded.Load(stream, ref type));
			return loaded;
		}

		private static string Text(DataTransport tree)
		{
			// One line per present node, as name=value then error, so two trees compare equal only
			// if all of these match in order.
			return string.Join("\n", Packets.Nodes(tree).Select(n => n.Name + "=" + n.Value + " " + n.Error));
		}
	}
}
