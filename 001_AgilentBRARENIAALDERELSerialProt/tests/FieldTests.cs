/*
 * Tests single fields outside a packet: each builds one field on its own Variables, feeds it bits
 * one per byte and checks the returned stop flag, the moved DataPtr and the values shown. They
 * cover reading in each display format, a field whose condition is false, data that ends early,
 * and a Save followed by Load.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.BRARENIA.ALDEREL;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
using Xunit;

namespace PacketLayer.Tests
{
	/// <summary>The framework's field rules, through fields of the packet tree.</summary>
	public class FieldTests
	{
		[Fact]
		public void FieldReadsItsBitsMostSignificantFirstAndShowsThemInEachFormat()
		{
			// Three filler bits come before the field, so the field must start reading at DataPtr
			// 3.
			Variables variables = new Variables();
			Field bus = new Layer0Elem3Elem18Elem0Elem0(variables);
			byte[] data = new byte[] { 1, 0, 1 }.Concat(Packets.Bits("A5")).ToArray();
			int DataPtr = 3;

			// False means decoding goes on; the pointer moves by the field's 8 bits, from 3 to 11.
			Assert.False(bus.Execute(data, null, ref DataPtr, false));
			Assert.Equal(11, DataPtr);
			Assert.Equal("0xA5", bus.GetValue(ProtocolInterface.DisplayTypes.Hex));
			Assert.Equal("165", bus.GetValue(ProtocolInterface.DisplayTypes.Decimal));
			Assert.Equal("10100101", bus.GetValue(ProtocolInterface.DisplayTypes.Binary));
			// The 8-bit value is also stored in the shared ReqID shifted up a byte: 0xA5 becomes
			// 0xA500.
			Assert.Equal(0xA500u, variables.ReqID);
		}

		[Fact]
		public void FalseConditionLeavesFieldAbsentAndPointerInPlace()
		{
			// With isTLP false the field's condition fails, so it reads nothing, the pointer stays
			// at 0 and the field counts as absent.
			Field lcrc = new Layer0Elem4(new Variables { isTLP = false });
			int DataPtr = 0;

			Assert.False(lcrc.Execute(Packets.Bits("12 34 56 78"), null, ref DataPtr, false));
			Assert.Equal(0, DataPtr);
			Assert.False(lcrc.IsValid);
			Assert.Null(lcrc.GetValue());
		}

		[Fact]
		public void FieldPastTheEndOfTheDataStopsThePacket()
		{
			Field bus = new Layer0Elem3Elem18Elem0Elem0(new Variables());
			int DataPtr = 0;

			// Only 5 bits are given for an 8-bit field. Execute returns true to stop the packet,
			// the pointer still moves to 8, and the field is not valid.
			Assert.True(bus.Execute(new byte[] { 1, 0, 1, 0, 1 }, null, ref DataPtr, false));
			Assert.Equal(8, DataPtr);
			Assert.False(bus.IsValid);
		}

		[Fact]
		public void SavedFieldLoadsWithItsValueAndError()
		{
			Field address = new Layer0Elem3Elem18Elem4Elem1(new Variables());
			int DataPtr = 0;
			// 0xF0000002 is not a multiple of 4, so the field records its alignment error.
			address.Execute(Packets.Bits("F0 00 00 02"), null, ref DataPtr, false);
			MemoryStream stream = new MemoryStream();
			address.Save(stream);

			Field loaded = new Layer0Elem3Elem18Elem4Elem1(new Variables());
			stream.Position = 0;
			// Load expects the two-byte type that Save wrote first, already read off the stream,
			// and sets it to 0 once it has read the field.
			short type = BitConverter.ToInt16(new[] { (byte)stream.ReadByte(), (byte)stream.ReadByte() }, 0);
			Assert.True(loaded.Load(stream, ref type));
			Assert.Equal("0xF0000002", loaded.GetValue());
			Assert.Equal("Address not DWORD-aligend\n", loaded.GetVisual().Error);
			Assert.Equal(0, type);
		}
	}
}
