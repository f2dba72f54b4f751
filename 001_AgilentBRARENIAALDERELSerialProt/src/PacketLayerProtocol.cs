using System;
using System.Collections.Generic;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// The protocol class that the analyzer creates: it holds the decoder's variables, the packet
	/// layer and its element list, and decodes the packets the analyzer hands in.
	/// </summary>
	public class PacketLayerProtocol : ProtocolInterface
	{
		/// <summary>The device whose data this protocol decodes; data of any other device is left alone.</summary>
		public const string Device = "PCI Express";

		private Variables TheVariables = new Variables();
		private Layer0 layer;
		private ObjectHashTable ElementList = new ObjectHashTable();

		public PacketLayerProtocol()
		{
			TheVariables.Protocol[0] = Device;
			layer = new Layer0(TheVariables);
			layer.FillElementList(ElementList);
		}

		/// <summary>The packet layer, for what the analyzer does with a decoded packet: Save, Load, the ID walk and the bits.</summary>
		public Layer Layer
		{
			get { return layer; }
		}

		/// <summary>
		/// Decodes one packet: its bits, one per byte, most significant first, their mask, and the
		/// device and time the analyzer hands in with it. Gives the packet's tree.
		/// </summary>
		public DataTransport Decode(byte[] data, byte[] mask, string device, object time)
		{
			TheVariables.DataInputDevice = device;
			TheVariables.Transmission_time = time;
			layer.Reset();
			int DataPtr = 0;
			layer.Execute(data, mask, ref DataPtr, false);
			return layer.GetVisual();
		}

		/// <summary>The name of the decoded packet's type.</summary>
		public string GetPacketTypeName()
		{
			return layer.GetPacketTypeName(layer.GetPacketType());
		}

		/// <summary>The value of the present field named name in its own format, null if there is none.</summary>
		public string GetValue(string name)
		{
			foreach (Element e in ElementList[name])
				if (e.IsValid)
					return e.GetValue();
			return null;
		}

		/// <summary>The value of the present field named name in the display type dt, null if there is none.</summary>
		public string GetValue(string name, DisplayTypes dt)
		{
			foreach (Element e in ElementList[name])
				if (e.IsValid)
					return e.GetValue(dt);
			return null;
		}

		/// <summary>
		/// The information of the field at index among those named fieldName, with the known values
		/// of all of them; null if there is no such field.
		/// </summary>
		public override FieldInformation GetFieldType(string fieldName, int index)
		{
			List<Element> elements = ElementList[fieldName];
			if (index < 0 || index >= elements.Count)
				return null;
			FieldInformation info = elements[index].GetFieldType();
			List<FieldInformation.KnownValueType> known = new List<FieldInformation.KnownValueType>();
			foreach (Element e in elements)
				known.AddRange(e.GetFieldType().KnownValues ?? new FieldInformation.KnownValueType[0]);
			info.KnownValues = known.ToArray();
			return info;
		}

		/// <summary>Whether a field of the decoded packet named cond.FieldName matches cond.</summary>
		public bool Search(SearchConditions cond)
		{
			foreach (Element e in ElementList[cond.FieldName])
				if (e.Search(cond))
					return true;
			return false;
		}
	}
}
