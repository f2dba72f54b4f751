/*
 * Decodes an 8-bit bus number and writes it into the high byte of the shared CompID, overwriting
 * any earlier value. ExecuteActions does the write by assignment rather than OR, so it must run
 * before Layer0Elem3Elem19Elem0Elem1, which ORs the device number into the same CompID. FieldData
 * is unsigned, and Search widens it through ulong to long before comparing with the signed search
 * value. The other members show, save, reload and convert FieldData to and from a one-bit-per-byte
 * array.
 */
using System; 
using System.IO;

using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem19Elem0Elem0: Field
{
	#region Inner Data

	/// <summary>
	/// Unsigned store for the 8-bit value, so it cannot go negative in Search.
	/// </summary>
	protected uint FieldData = 0; 
	#endregion 
    #region Constructor
	public Layer0Elem3Elem19Elem0Elem0(Variables theVariables)
	    : base(theVariables)
    {
 		DisplayFormat = ProtocolInterface.DisplayTypes.Decimal; 
	}  // constructor
	#endregion 
	
	#region Internal methods

	protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
	{
		// Assignment clears CompID first: bus 0x12 gives CompID 0x1200, with the low byte left
		// zero for later ORs such as the device number.
		TheVariables.CompID = (UInt16)(FieldData << 8);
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
		// With 8 bits the shifted value tops out at 0xFF00, which fits the UInt16 CompID.
		return 8; // result in bit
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
		// Tag 240 with 1 byte; Load uses the same pair, and one byte holds all 8 bits.
		SaveGeneric(packetWriter, 240, FieldData, 1); 
	}  // Save

	public override bool Load(Stream packetReader, ref Int16 type )
	{
		return base.LoadGeneric( packetReader, ref type, 240, ref FieldData, 1 ); 
	} // Load


	public override DataTransport GetVisual()
	{
		DataTransport Result = new DataTransport();
		if(!DataValid) Result.TransportType = DataTransport.TransportTypes.Invalid;
		else
		{
			Result.ID = ID;
			Result.Name = "Bus Number (Completer)";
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
		Result.Length = Math.Max(Length,8); 
		// Range 0 to 255 for 8 unsigned bits.
		Result.MinValue = (long) 0;
		Result.MaxValue = (ulong) Math.Pow(2, 8)-1; 
		Result.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ ProtocolInterface.DisplayTypes.Decimal,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex};
		return Result;
	}  // GetFieldType()

	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Bus Number (Completer)",this);
	} // FillElementList


    public override bool Search(ProtocolInterface.SearchConditions cond)
	{
		if(!DataValid) return false;
		if(!(cond.Value is ulong)) return false;
		// Signed search value: Value 3 with Sign -1 gives -3, which no bus number can be below, so
		// Less finds nothing.
		long xValue = (long)((ulong)(cond.Value)) * cond.Sign;
		switch(cond.Type)
		{
			case ProtocolInterface.SearchType.Equal: {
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
		// One byte per bit, most significant first: bus 0x12 gives 0,0,0,1,0,0,1,0.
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
			// Bit 0 of each byte, first byte highest: {0,0,0,1,0,0,1,0} rebuilds 0x12, and fewer
			// than 8 bytes leaves the low bits zero.
			for(; Count < Length && Count < Data.Length; Count++) FieldData |= (uint)((Data[Count]&0X01) << (Length-Count-1));
			Mask = new byte[Math.Max(Count,Length)];
			SetValueGeneric(mask,Count);
		}
	} // SetValue
	
	public override UInt64 ID
	{
		get
		{
			return 0X75972845000300EE;
		}
	} // ID

	#endregion
	

}  // class Layer0Elem3Elem19Elem0Elem0

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
