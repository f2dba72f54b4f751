/*
 * Decodes a 5-bit device number and ORs it into bits 3 to 7 of the shared CompID. It adds to what
 * is already there, so Layer0Elem3Elem19Elem0Elem0 must have assigned the bus number first, or
 * bits left from an earlier CompID value would stay. FieldData is unsigned, and Search widens it
 * through ulong to long before comparing. The remaining members show, save, reload and convert
 * FieldData to and from a one-bit-per-byte array.
 */
using System; 
using System.IO;

using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem19Elem0Elem1: Field
{
	#region Inner Data

	protected uint FieldData = 0; 
	#endregion 
    #region Constructor
	public Layer0Elem3Elem19Elem0Elem1(Variables theVariables)
	    : base(theVariables)
    {
 		DisplayFormat = ProtocolInterface.DisplayTypes.Decimal; 
	}  // constructor
	#endregion 
	
	#region Internal methods

	protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
	{
		// OR keeps the bus number above: CompID 0x1200 with device 5 becomes 0x1200 | 0x28 =
		// 0x1228, and bits 0 to 2 are untouched.
		TheVariables.CompID |= (UInt16)(FieldData << 3);
	}

    protected override bool ExecuteConditions(int DataLeft)
	{
		return true;
	} // ExecuteConditions

	protected override string ExecuteCheck(int DataLeft)
	{
		return "";
	} // ExecuteCheck

	protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
	{
		return VALUEID_UNKNOWN_VALUE;
	} // ExecuteValue

	protected override int ExecuteLength(int DataLeft, int DataPtr)
	{
		// Fixed 5 bits, so the shifted value spans at most 0xF8 and stays below the bus byte.
		return 5; // result in bit
	} // ExecuteLength

	#endregion

    #region Implemented Abstract Methods

	public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
	{
		return ExecuteMain( 
			ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun );
	} // Execute(...)


	public override void Save(Stream packetWriter)
	{
		// Tag 241 with 1 byte, matching Load; a byte holds all 5 bits.
		SaveGeneric(packetWriter, 241, FieldData, 1); 
	}  // Save

	public override bool Load(Stream packetReader, ref Int16 type )
	{
		return base.LoadGeneric( packetReader, ref type, 241, ref FieldData, 1 ); 
	} // Load


	public override DataTransport GetVisual()
	{
		DataTransport Result = new DataTransport();
		if(!DataValid) Result.TransportType = DataTransport.TransportTypes.Invalid;
		else
		{
			Result.ID = ID;
			Result.Name = "Device Number (Completer)";
			Result.Description = "";
			Result.TransportType = DataTransport.TransportTypes.Field;
			Result.Error = Error;
			Result.Value = GlobalFunctions.StringFromField(FieldData,Length, Mask, DisplayFormat);
			Result.ValueDescription = "";
			Result.ChildElems = null;
					
		}
		return Result;
	}  // GetVisual(...) 



	public override string GetValue()
	{
		if(DataValid)
		{
			string ValueDescription = "";
			ushort theValueID = ValueID;
			switch(theValueID)
			{
			}
			if(ValueDescription != "") return GlobalFunctions.StringFromField(FieldData,Length, Mask, DisplayFormat) + "(" + ValueDescription + ")";
			return GlobalFunctions.StringFromField(FieldData,Length, Mask, DisplayFormat);
		}
		
		
		return null; 
	} // GetValue



	public override string GetValue(ProtocolInterface.DisplayTypes dt)
	{
		if(DataValid)
		{
			return GlobalFunctions.StringFromField(FieldData,Length, Mask, dt);
		}
		return null;
	} // GetValue(...)



	public override ProtocolInterface.FieldInformation GetFieldType()
	{
		ProtocolInterface.FieldInformation Result = new ProtocolInterface.FieldInformation();
		Result.FieldType = ProtocolInterface.FieldTypes.Unsigned;
		Result.Variability = ProtocolInterface.FieldVariability.Variable;
		Result.Length = Math.Max(Length,5); 
		// Range 0 to 31 for 5 unsigned bits.
		Result.MinValue = (long) 0;
		Result.MaxValue = (ulong) Math.Pow(2, 5)-1; 
		Result.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ ProtocolInterface.DisplayTypes.Decimal,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex};
		return Result;
	}  // GetFieldType()

	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Device Number (Completer)",this);
	} // FillElementList


    public override bool Search(ProtocolInterface.SearchConditions cond)
	{
		if(!DataValid) return false;
		if(!(cond.Value is ulong)) return false;
		// Signed search value: Value 31 with Sign 1 stays 31, so GreaterEqual matches only device
		// 31.
		long xValue = (long)((ulong)(cond.Value)) * cond.Sign;
		switch(cond.Type)
		{
			case ProtocolInterface.SearchType.Equal: {
				// Named-value searches compare value IDs; ExecuteValue here only returns the
				// unknown ID.
				if(cond.ValueID != VALUEID_UNKNOWN_VALUE) // known value
				{
					if(cond.ValueID == ValueID) return true ;
				}
				else if((long)((ulong)FieldData) == xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.GreaterEqual: {
				if((long)((ulong)FieldData) >= xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.Greater: {
				if((long)((ulong)FieldData) > xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.LessEqual: {
				if((long)((ulong)FieldData) <= xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.Less: {
				if((long)((ulong)FieldData) < xValue) return true ;
				break;
			}
		}
		return false;
	} // Search



	public override byte[] CreateBitStream(byte[] payload)
	{
		if(!DataValid) return new byte[0];
		byte[] Result = new byte[Length];
		// One byte per bit, most significant first: device 5 gives 0,0,1,0,1.
		for(int i = 0; i < Length; i++) Result[i] = (byte) ((FieldData >> (UInt16) (Length - 1 - i)) & 0X01);
		return Result;
	} // CreateBitStream


	public override byte[] GetMask(byte[] payloadMask)
	{
		if(!DataValid) return new byte[0];
		// No stored mask gives an all-zero mask of Length bytes.
		if(Mask == null) return new byte[Length];
		return Mask;
	} // GetMask


	public override void SetValue(byte[] Data, byte[] mask)
	{
		if(DataValid)
		{
			FieldData = 0;
			int Count = 0;
			// Takes bit 0 of each byte, first byte into bit 4: {0,0,1,0,1} gives 5, while only
			// three bytes {1,1,1} give 0b11100, which is 28.
			for(; Count < Length && Count < Data.Length; Count++) FieldData |= (uint)((Data[Count]&0X01) << (Length-Count-1));
			// Count is capped at Length, so the mask is Length bytes long.
			Mask = new byte[Math.Max(Count,Length)];
			SetValueGeneric(mask,Count);
		}
	} // SetValue
	
	public override UInt64 ID
	{
		get
		{
			return 0X75972845000300EF;
		}
	} // ID

	#endregion
	

}  // class Layer0Elem3Elem19Elem0Elem1

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
