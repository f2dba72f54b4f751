/*
 * Decodes the top 'Packet Layer' of a PCI Express capture, and also saves, reloads and displays
 * it. Execute resets the shared Variables flags and runs the first seven child elements in order,
 * stopping early when one returns true or the read position passes the end. It then runs the
 * trailing TrashField and records any length mismatch in Error. Save and Load use one record
 * format: a ±55 marker, optional error text, the packet type byte, then each child's record, so
 * both must walk the children in the same order.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite {
  /// Layer 'Packet Layer'
  public class Layer0:Layer {
    protected string Error;
    protected bool DataValid;
    /// <summary>
    /// Copied from TheVariables.PacketType at the end of Execute; GetPacketTypeName turns this code
    /// into a name.
    /// </summary>
    protected byte PacketType;
    public Layer0(Variables theVariables):base(theVariables) {
      Error = "";
      PacketType = 0;
      Typ=8473285500738928695;
      // Order matters: Execute treats indices 0 to 6 as decoders and index 7 as the trailer, and
      // Save and Load walk this same order.
      Elems = new Element[]{
        new Layer0Elem0(theVariables)  //Block Header
      ,new Layer0Elem1(theVariables)  //Framing
      ,new Layer0Elem2(theVariables)  //DLLP
      ,new Layer0Elem3(theVariables)  //TLP Digest
      ,new Layer0Elem4(theVariables)  //LCRC
      ,new Layer0Elem5(theVariables)  //EndTag
      ,new Layer0Elem6(theVariables)  //Transmission time
      ,new TrashField(theVariables)
      };
      DataValid = false;
    }
    /// <summary> returns the current layer number of this layer</summary>
    public override int Level {
      get {
        return 0;
      }
    }
    /// <summary>Function that writes this element into the packet buffer</summary>
    public override void Save(Stream PacketWriter) {
      if(Error.Length>0) {
        // A negative marker tells Load that error text follows. Only the low two bytes of the
        // four-byte int are written, matching the 16-bit Type that Load receives.
        PacketWriter.Write(BitConverter.GetBytes(-55),0,2);
        byte[] error = Encoding.ASCII.GetBytes(Error);
        PacketWriter.Write(BitConverter.GetBytes(error.Length),0,2);
        PacketWriter.Write(error,0,error.Length);
      } else
        PacketWriter.Write(BitConverter.GetBytes(55),0,2);
      PacketWriter.WriteByte(PacketType);
      foreach(Element e in Elems)
        e.Save(PacketWriter);
    }
    /// <summary>Function that fills this element from a packet buffer</summary>
    public override bool Load(Stream PacketReader,ref short Type) {
      // Type is the marker the caller already read; any value other than 55 or -55 means this
      // record does not belong to this layer.
      if(Math.Abs(Type)!=55) {
        this.DataValid = false;
        return false;
      }
      byte[] buffer;
      if(Type<0) {
        buffer = new byte[2];
        PacketReader.Read(buffer,0,2);
        int length = BitConverter.ToInt16(buffer,0);
        buffer = new byte[length];
        PacketReader.Read(buffer,0,length);
        Error = Encoding.ASCII.GetString(buffer);
      } else
        Error = "";
      // These three bytes are the packet type byte, then the two-byte type of the first child
      // record, which is handed on to the children through ref Type.
      buffer = new byte[3];
      PacketReader.Read(buffer,0,3);
      PacketType = buffer[0];
      bool DataValid = false;
      Type = BitConverter.ToInt16(buffer,1);
      // The results are ORed, so the layer counts as valid if any child loaded.
      foreach(Element e in Elems)
        DataValid|=e.Load(PacketReader,ref Type);
      this.DataValid = DataValid;
      return DataValid;
    }
    public override void Reset() {
      DataValid = false;
      PacketType = 0;
      base.Reset();
    }

    /// <summary>Function that returns the element structure for the GUI</summary>
    public override DataTransport GetVisual() {
      DataTransport data = new DataTransport();
      if(!DataValid) {
        data.TransportType = DataTransport.TransportTypes.Invalid;
        return data;
      }
      data.TransportType = DataTransport.TransportTypes.Layer;
      data.ID = ID;
      data.Name = "PCI Express Packet Layer";
      data.Description = "";
      data.Value = "0";
      data.ValueDescription = null;
      data.Error = Error;
      data.ChildElems = new ArrayList(Elems.Length);
      foreach(Element e in Elems)
        data.ChildElems.Add(e.GetVisual());
      SetLayerNumber(data);
      return data;
    }
    /// <summary>Function that recursively sets the layer numbers in a visual transport</summary>
    private void SetLayerNumber(DataTransport data) {
      // Recurses through the whole tree so every node, not just the root, carries layer 0.
      data.Layer = 0;
      if(data.ChildElems!=null)
        foreach(DataTransport child in data.ChildElems)
          SetLayerNumber(child);
    }

    /// <summary>Function that searches through this element for the search conditions</summary>
    public override bool Search(ProtocolInterface.SearchConditions cond) {
      // A condition matches only when its value is 0, the same number that Level returns.
      if((int)cond.Value==0)
        return true;
      return false;
    }
    /// <summary>Function that extracts this layer from a data input stream</summary>
    public override bool Execute(byte[] data,byte[] mask,ref int DataPtr,bool ignoreBufferUnderrun) {
      int netDataLength=data.Length-DataPtr;
      //set transport variables
      TheVariables.Layer[0]="PCI Express Packet Layer";
      TheVariables.CurrentLayer=0;
      
      // Input from any other device is not decoded, and DataValid and Error keep their earlier
      // values.
      if(TheVariables.DataInputDevice!=TheVariables.Protocol[0].ToString())
      	return false;
      
      //reset variables to intital values
      TheVariables.isCOM=false;
      TheVariables.isDLLP=false;
      TheVariables.isTLP=false;
      TheVariables.hasPayload = false;
      TheVariables.payloadLength=0;
      // 22 is the 'Unknown Packet' code, which stays unless an element sets another type.
      TheVariables.PacketType=22;
      TheVariables.ExpectEDB=false;
      // Stops at the first of Elems[0] to Elems[6] that returns true, or as soon as DataPtr has
      // run past the end of data.
      for(int i=0;i<7;i++)
        if(Elems[i].Execute(data,mask,ref DataPtr,ignoreBufferUnderrun) || data.Length<DataPtr)
          break;
      if(data.Length<DataPtr) {
        // On overrun, DataPtr is lowered by data.Length around the trailer call and raised again
        // afterwards, so the overshoot reaches the check below. For example, with 100 entries and
        // DataPtr 104, the trailer sees 4.
        DataPtr = DataPtr-data.Length;
        Elems[7].Execute(data,mask,ref DataPtr,ignoreBufferUnderrun);
        DataPtr = DataPtr+data.Length;
      } else
        Elems[7].Execute(data,mask,ref DataPtr,ignoreBufferUnderrun);
      // A positive value means entries were left over, and a negative one means the data ran
      // short. For example, 100 entries and DataPtr 96 give 4, which produces the trailing-data
      // message.
      netDataLength=data.Length-DataPtr;
      if(ignoreBufferUnderrun)
        netDataLength = 0;
      Error = "";
      if(netDataLength>0)
        Error+="Unexpected data after end of packet\n";
      if(netDataLength<0)
        Error+="Unexpected end of packet\n";
      PacketType = TheVariables.PacketType;
      // Reaching this point always marks the layer valid, even when Error holds a length message.
      DataValid = true;
      return true;
    }

    /// <summary> Get the global fields</summary>
    public override string[] GetGlobalFields() {
      return new string[]{"Type","Address","Data"};
    }
    /// <summary> get the packet tpye of the dataset</summary>
    public override byte GetPacketType() {
      return PacketType;
    }
    /// <summary> Get the packet type name of the packet type</summary>
    public override string GetPacketTypeName(byte packetType) {
      // Codes 0 to 8 name TLP kinds, 10 to 15 DLLP kinds and 16 to 22 other sequences; 9 and any
      // value above 22 give null.
      switch(packetType) {
        case 0:
          return "Memory Read";
        case 1:
          return "Memory Write";
        case 2:
          return "I/O Read";
        case 3:
          return "I/O Write";
        case 4:
          return "Config Read";
        case 5:
          return "Config Write";
        case 6:
          return "Message Request";
        case 7:
          return "Completion";
        case 8:
          return "unknown TLP type";
        case 10:
          return "ACK DLLP";
        case 11:
          return "NAK DLLP";
        case 12:
          return "Power Management DLLP";
        case 13:
          return "Vendor specific DLLP";
        case 14:
          return "Flow Control DLLP";
        case 15:
          return "unknown DLLP type";
        case 16:
          return "Electrical Idle Ordered Set";
        case 17:
          return "Skip Ordered Set";
        case 18:
          return "Fast Training Sequence";
        case 19:
          return "TS1";
        case 20:
          return "TS2";
        case 21:
          return "Compliance Pattern";
        case 22:
          return "Unknown Packet";
      }
      return null;
    }
    /// <summary> Get whether this dataset is valid or not </summary>
    public override bool IsValid {
      get {
        return DataValid;
      }
    }
  }
}
