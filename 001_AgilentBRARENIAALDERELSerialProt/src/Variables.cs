using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Decoder state shared by the elements of one protocol instance: what the analyzer hands in
	/// with each packet, and what earlier fields of the packet found for the later ones.
	/// </summary>
	public class Variables
	{
		// Set by the protocol class and by the analyzer for each packet.
		public string[] Protocol = new string[] { "" };
		public string DataInputDevice = "";
		public object Transmission_time = "";
		public string[] Layer = new string[1];
		public int CurrentLayer;

		// Packet kind and cross-field state.
		public bool isCOM, isDLLP, isTLP, isTS, hasPayload, ExpectEDB, VCField, VendorMsg, Digest;
		public byte PacketType;
		public uint Fmt, TypeA, TypeB, RoutingType, DLLPType, ReqID, CompID, LCRC;
		public ushort CRC;
		public int CRCBegin, LCRCBegin, payloadLength;
	}
}
