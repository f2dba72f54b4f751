/*
 * Decodes the 32-bit vendor-defined value of a vendor message, with no condition, check or named
 * values of its own. Execute passes FieldData by reference to the base ExecuteMain with a fixed
 * 32-bit length, and the remaining members show, search, save, reload and convert that value.
 * FieldData is a signed int, so a value whose top bit is set is held as a negative number in
 * Search comparisons.
 */
using System; 
using System.IO;

using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem18Elem6Elem2: Field
{
	#region Inner Data

	/// <summary>
	/// Signed 32-bit store for the field; bit 31 of the field is the sign bit here.
	/// </summary>
	protected int FieldData = 0; 
	#endregion 
    #region Constructor
	public Layer0Elem3Elem18Elem6Elem2(Variables theVariables)
	    : base(theVariables)
    {
 		DisplayFormat = ProtocolInterface.DisplayTypes.Decimal; 
	}  // constructor
	#endregion 
	
	#region Internal methods

	protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
	{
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
		// Fixed 32 bits, the full width of the int FieldData, so no bit of the field is dropped.
		return 32; // result in bit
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
		// Tag 237 with 4 bytes, matching Load, since the whole int is needed to hold 32 bits.
		SaveGeneric(packetWriter, 237, FieldData, 4); 
	}  // Save

	public override bool Load(Stream packetReader, ref Int16 type )
	{
		return base.LoadGeneric( packetReader, ref type, 237, ref FieldData, 4 ); 
	} // Load


	public override DataTransport GetVisual()
	{
		DataTransport Result = new DataTransport();
		if(!DataValid) Result.TransportType = DataTransport.TransportTypes.Invalid;
		else
		{
			Result.ID = ID;
			Result.Name = "Vendor defined";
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
		Result.Length = Math.Max(Length,32); 
		// With 32 bits the reported range is -2147483648 to 2147483647, the int range.
		Result.MinValue = (long) -Math.Pow(2, 32-1);
		Result.MaxValue = (ulong) Math.Pow(2, 32-1)-1; 
		Result.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ ProtocolInterface.DisplayTypes.Decimal,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex};
		return Result;
	}  // GetFieldType()

	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Vendor defined",this);
	} // FillElementList


    public override bool Search(ProtocolInterface.SearchConditions cond)
	{
		if(!DataValid) return false;
		if(!(cond.Value is ulong)) return false;
		// Signed target: Value 10 with Sign -1 gives -10, so a Less search matches only FieldData
		// below -10.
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
				else if(FieldData == xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.GreaterEqual: {
				if(FieldData >= xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.Greater: {
				if(FieldData > xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.LessEqual: {
				if(FieldData <= xValue) return true ;
				break;
			}
			case ProtocolInterface.SearchType.Less: {
				if(FieldData < xValue) return true ;
				break;
			}
		}
		return false;
	} // Search



	public override byte[] CreateBitStream(byte[] payload)
	{
		if(!DataValid) return new byte[0];
		byte[] Result = new byte[Length];
		// One byte per bit, most significant first: FieldData 6 gives twenty-nine zeros then 1, 1,
		// 0, and a negative FieldData yields 1 in the first byte.
		for(int i = 0; i < Length; i++) Result[i] = (byte) ((FieldData >> (UInt16) (Length - 1 - i)) & 0X01);
		return Result;
	} // CreateBitStream


	public override byte[] GetMask(byte[] payloadMask)
	{
		if(!DataValid) return new byte[0];
		// No stored mask means an all-zero mask of Length bytes.
		if(Mask == null) return new byte[Length];
		return Mask;
	} // GetMask


	public override void SetValue(byte[] Data, byte[] mask)
	{
		if(DataValid)
		{
			FieldData = 0;
			int Count = 0;
			// The first byte's bit 0 is shifted by 31 into the sign bit, so Data starting with 1
			// makes FieldData negative; shorter Data leaves the low bits zero.
			for(; Count < Length && Count < Data.Length; Count++) FieldData |= ((Data[Count]&0X01) << (Length-Count-1));
			// Count is capped by Length, so the mask has Length bytes.
			Mask = new byte[Math.Max(Count,Length)];
			SetValueGeneric(mask,Count);
		}
	} // SetValue
	
	public override UInt64 ID
	{
		get
		{
			return 0X75972845000300EB;
		}
	} // ID

	#endregion
	

}  // class Layer0Elem3Elem18Elem6Elem2

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
