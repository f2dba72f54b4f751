/*
 * Decodes a compound "Requester ID" group made of three child elements, recording the value of
 * TheVariables.ReqID once those children have consumed input. Execute runs the children in array
 * order over the same bit pointer, and whether that pointer moved decides DataValid. GetVisual,
 * GetValue and Search return real content only while DataValid is set. Save and Load mirror each
 * other: a signed 2-byte tag, an optional ASCII error string, four bytes of FieldData, then each
 * child's own record in array order, so the two must be changed together.
 */
using System;
using System.IO;
using System.Collections;
using System.Text;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	public class Layer0Elem3Elem17Elem0 : Group
	{                     
		/// <summary>
		/// Error text carried through Save and Load; Execute always clears it, so within this class
		/// only Load can make it non-empty.
		/// </summary>
		private string Error;
		
		/// <summary>
		/// Copied from TheVariables.ReqID after an Execute that consumed bits, or read back by
		/// Load; this class never takes it from the bit stream itself.
		/// </summary>
		private uint FieldData;

		private bool DataValid;
	
		private ProtocolInterface.DisplayTypes displayType;
	
	
		#region constructor
		public Layer0Elem3Elem17Elem0(Variables theVariables)
					:
					base(theVariables)
		{
			Typ = 8473285500738928809;
			DataValid = false;
			displayType = ProtocolInterface.DisplayTypes.Hex;
			Error = "";
			
			// This array order is the order used by Execute, GetNextID, Save, Load and GetVisual,
			// so reordering it breaks records that were saved earlier.
			Elems = new Element[3];
			Elems[0] = new Layer0Elem3Elem17Elem0Elem0(theVariables);
			Elems[1] = new Layer0Elem3Elem17Elem0Elem1(theVariables);
			Elems[2] = new Layer0Elem3Elem17Elem0Elem2(theVariables);
		}
		#endregion

		#region Execute

		#region GetNextID
		/// <summary>
		/// An incoming ID of ulong.MaxValue means "answer with the next valid element", so a valid
		/// group returns its own ID. When the ID matches this group, the key becomes that sentinel
		/// and the first child that answers wins. Returns ulong.MaxValue when nothing follows
		/// inside this group.
		/// </summary>
		public override ulong GetNextID(ref ulong ID)
		{
			if ((ID == ulong.MaxValue) && DataValid)
			{
				return this.ID;
			}

			if (ID == this.ID)
			{
				ID = ulong.MaxValue;
			}
			ulong nextID = ulong.MaxValue;
			
			foreach(Element e in Elems)
			{
				nextID = e.GetNextID(ref ID);
				if (nextID != ulong.MaxValue)
					break;
			}

			return nextID;
		}
		#endregion


		#region Execute
		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			// Snapshot of the bit pointer; comparing it after the loop shows whether any child
			// consumed bits.
			long oldDataPtr = DataPtr;

			// A true result from a child is passed straight up, skipping later children and
			// leaving DataValid, FieldData and Error unchanged.
			foreach(Element e in Elems)
				if (e.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun)) 
					return true;

			// For example, children moving DataPtr from 40 to 56 make the group valid, while a
			// pointer still at 40 marks it invalid.
			if(oldDataPtr!=DataPtr)
			{
				DataValid = true;
				FieldData = TheVariables.ReqID;
			}
			else
			{
				DataValid = false;
			}

			Error="";

			return false;
		}
		#endregion

		#endregion

		#region Save
		public override void Save(System.IO.Stream PacketWriter)
		{
			if (!DataValid)
				return;
			
			// A negative tag announces an error string: two length bytes, then the ASCII bytes.
			// Load tells the two cases apart by the tag's sign.
			if (Error.Length>0)
			{
				PacketWriter.Write(System.BitConverter.GetBytes((short)-171), 0, 2);
				byte[] tmp = System.Text.Encoding.ASCII.GetBytes(Error);
				PacketWriter.Write(System.BitConverter.GetBytes((short)tmp.Length), 0, 2);
				PacketWriter.Write(tmp, 0, tmp.Length);
			} 
			else
			{
				PacketWriter.Write(System.BitConverter.GetBytes((short)171), 0, 2); 
			}

			// Marshal.SizeOf of a uint is 4, matching the four bytes Load reads back.
			PacketWriter.Write(System.BitConverter.GetBytes(FieldData), 0, System.Runtime.InteropServices.Marshal.SizeOf(FieldData));
			Elems[0].Save(PacketWriter);
			Elems[1].Save(PacketWriter);
			Elems[2].Save(PacketWriter);
		}
		#endregion

		#region Reset
		public override void Reset()
		{
			base.Reset();
			DataValid = false;
		}
		#endregion
		
		#region Load
		/// <summary>
		/// Type must already hold the tag read by the caller. When it is neither 171 nor -171, the
		/// method returns false without reading anything.
		/// </summary>
		public override bool Load(System.IO.Stream PacketReader, ref short Type)
		{
			//check if loaded Type indicates this object
			if (Math.Abs(Type) != 171)
				return false;
			
			byte[] val = new byte[4];
			int count;

			if (Type < 0)
			{
				val = new byte[2];
				PacketReader.Read(val, 0, 2);
				count = System.BitConverter.ToInt16(val, 0);
				val = new byte[count];
				PacketReader.Read(val, 0, count);
				Error = System.Text.Encoding.ASCII.GetString(val);
			}
			else
			{
				Error = "";
			}

			val = new byte[4];
			PacketReader.Read(val, 0, 4);
			FieldData = System.BitConverter.ToUInt32(val, 0);
			bool success = false;

			// Reads the next record's 2-byte tag into the first half of val and hands it to each
			// child in turn through the shared ref Type.
			PacketReader.Read(val, 0, 2);
			Type = System.BitConverter.ToInt16(val,0);
			success |= Elems[0].Load(PacketReader, ref Type);
			success |= Elems[1].Load(PacketReader, ref Type);
			success |= Elems[2].Load(PacketReader, ref Type);

			// The group counts as loaded when at least one child accepted its record.
			DataValid = success;
									   
			return success;
		}
		#endregion

		#region GetVisual
		public override DataTransport GetVisual()
		{
			DataTransport dt = new DataTransport();
			
			dt.ID = ID;
			dt.Name = "Requester ID";
			dt.Description = "";


			if (!DataValid) 
			{
				dt.TransportType = DataTransport.TransportTypes.Invalid;
				return dt;
			}
			else
			{
				dt.TransportType = DataTransport.TransportTypes.Group;
			
				// The value is formatted as 16 bits. The check in GetFieldType allows up to
				// 4294967295, but only the low 16 bits are shown.
				dt.Value = GlobalFunctions.StringFromField((long)FieldData, 16, null, displayType);;
				dt.ValueDescription = null;
				dt.Error = "";

				dt.ChildElems = new ArrayList();
				dt.ChildElems.Add(Elems[0].GetVisual());
				dt.ChildElems.Add(Elems[1].GetVisual());
				dt.ChildElems.Add(Elems[2].GetVisual());
			}

			return dt;
		}
		#endregion

		#region FillElementList
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Requester ID",this);
			base.FillElementList(ElementList);
		}
		#endregion

		#region Search
		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			// Only ulong search values are compared, widened against FieldData with no sign
			// applied; other value types, or an invalid group, never match.
			if (DataValid && cond.Value is ulong)
			{
				switch(cond.Type)
				{
					case ProtocolInterface.SearchType.Equal:
						if ( FieldData == (ulong)cond.Value ) return true;
						break;
					case ProtocolInterface.SearchType.LessEqual:
						if ( FieldData <= (ulong)cond.Value ) return true;
						break;
					case ProtocolInterface.SearchType.Less:
						if ( FieldData < (ulong)cond.Value ) return true;
						break;
					case ProtocolInterface.SearchType.GreaterEqual:
						if ( FieldData >= (ulong)cond.Value ) return true;
						break;
					case ProtocolInterface.SearchType.Greater:
						if ( FieldData > (ulong)cond.Value ) return true;
						break;

				}
			}
			
			return false;
		}
		#endregion

		#region GetValue
		public override string GetValue()
		{
			if (DataValid)
			{
				return GlobalFunctions.StringFromField((long)FieldData, 16, null, displayType);
			}
			return null;
		}
		#endregion

		
		#region GetFieldType()
		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation Field = new ProtocolInterface.FieldInformation();

			Field.FieldType = ProtocolInterface.FieldTypes.Compound;
			Field.Variability = ProtocolInterface.FieldVariability.Variable;
			Field.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal};

			Field.MinValue = 0;
			Field.MaxValue = uint.MaxValue;
			return Field;
		}
		#endregion

		#region DisplayFormat property
		public override ProtocolInterface.DisplayTypes DisplayFormat
		{
			get { return displayType; }
			set { displayType = value; }
		}
		#endregion

		#region IsValid property
		public override bool IsValid
		{
			get { return DataValid; }
		}
		#endregion
	}
}
