/*
 * Decodes the 16-bit vendor ID of a vendor message and gives the value 0x15B4 a named value ID and
 * label. ExecuteValue asks Layer0Elem3Elem18Elem6Elem1Value1 whether FieldData matches and returns
 * value ID 0xEC or the unknown ID; GetVisual, GetValue and Search then key on that ID. The field
 * has no condition or check of its own, so only its parent group decides whether it is decoded.
 * The other members show, save, reload and convert FieldData to and from a one-bit-per-byte array.
 */
using System; 
using System.IO;

using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem18Elem6Elem1 : Field
{
	#region Inner Data

	protected int FieldData = 0; 
	#endregion 
	#region Constructor
	public Layer0Elem3Elem18Elem6Elem1(Variables theVariables)
	    : base(theVariables)
	{
		DisplayFormat = ProtocolInterface.DisplayTypes.Decimal; 
	} // constructor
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
		// 0x15B4 is the only value given a value ID; any other vendor ID stays unknown and shows
		// as a bare number.
		if(Layer0Elem3Elem18Elem6Elem1Value1.Check(FieldData, TheVariables)) return 0XEC;
		return VALUEID_UNKNOWN_VALUE;
	} // ExecuteValue

	protected override int ExecuteLength(int DataLeft, int DataPtr)
	{
		return 16; // result in bit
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
		// Tag 235 and a 2-byte width must match Load so saved packets read back.
		SaveGeneric(packetWriter, 235, FieldData, 2); 
	}  // Save

	public override bool Load(Stream packetReader, ref Int16 type )
	{
		return base.LoadGeneric( packetReader, ref type, 235, ref FieldData, 2 ); 
	} // Load


	public override DataTransport GetVisual()
	{
		DataTransport Result = new DataTransport();
		if(!DataValid) Result.TransportType = DataTransport.TransportTypes.Invalid;
		else
		{
			Result.ID = ID;
			Result.Name = "Vendor ID";
			Result.Description = "";
			Result.TransportType = DataTransport.TransportTypes.Field;
			Result.Error = Error;
			Result.Value = GlobalFunctions.StringFromField(FieldData,Length, Mask, DisplayFormat);
			Result.ValueDescription = "";
			UInt16 theValueID = ValueID;
			switch(theValueID)
			{
			// Value ID 0xEC, set by ExecuteValue for 0x15B4, adds the label; other IDs leave
			// ValueDescription empty.
			case 0XEC: Result.ValueDescription = "Agilent Technologies"; break;
			}
			Result.ChildElems = null;
					
		}
		return Result;
	}  // GetVisual(...) 



	public override string GetValue()
	{
		if(DataValid)
		{
			string ValueDescription = "";
			if(ValueID != VALUEID_UNKNOWN_VALUE)
			{
				switch(ValueID)
				{
				case 0XEC: ValueDescription = "Agilent Technologies"; break;
				}
			}
			// A known vendor gets its label appended in parentheses after the formatted number; an
			// unknown one gets the number alone.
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
		Result.Length = Math.Max(Length,16); 
		Result.MinValue = (long) -Math.Pow(2, 16-1);
		Result.MaxValue = (ulong) Math.Pow(2, 16-1)-1; 
		Result.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[1];
		// Lists 0x15B4 under value ID 0xEC so the vendor can be picked by name; this entry must
		// agree with Layer0Elem3Elem18Elem6Elem1Value1 and the switches above.
		Result.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("Agilent Technologies", 0X15B4, 0XEC, (long)Result.Length); 
		Result.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ ProtocolInterface.DisplayTypes.Decimal,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex};
		return Result;
	}  // GetFieldType()

	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Vendor ID",this);
	} // FillElementList

	public override bool Search(ProtocolInterface.SearchConditions cond)
	{
		if(!DataValid) return false;
		if(!(cond.Value is ulong)) return false;
		// Signed search value: Value 5556 with Sign 1 stays 5556, which equals 0x15B4.
		long xValue = (long)((ulong)(cond.Value)) * cond.Sign;
		switch(cond.Type)
		{
			case ProtocolInterface.SearchType.Equal: {
				// Searching by the named vendor compares value IDs, so it matches only when
				// ExecuteValue found 0x15B4.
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
		// Bits go out most significant first: 0x15B4 gives 0,0,0,1, 0,1,0,1, 1,0,1,1, 0,1,0,0.
		for(int i = 0; i < Length; i++) Result[i] = (byte) ((FieldData >> (UInt16) (Length - 1 - i)) & 0X01);
		return Result;
	} // CreateBitStream


	public override byte[] GetMask(byte[] payloadMask)
	{
		if(!DataValid) return new byte[0];
		// Without a stored mask, an all-zero mask of Length bytes is returned.
		if(Mask == null) return new byte[Length];
		return Mask;
	} // GetMask


	public override void SetValue(byte[] Data, byte[] mask)
	{
		if(DataValid)
		{
			FieldData = 0;
			int Count = 0;
			// Rebuilds FieldData from bit 0 of each byte, first byte highest; Data shorter than
			// Length leaves the low bits zero.
			for(; Count < Length && Count < Data.Length; Count++) FieldData |= ((Data[Count]&0X01) << (Length-Count-1));
			Mask = new byte[Math.Max(Count,Length)];
			SetValueGeneric(mask,Count);
		}
	} // SetValue
	
	public override UInt64 ID
	{
		get
		{
			return 0X75972845000300E9;
		}
	} // ID

	#endregion
	

}  // class Layer0Elem3Elem18Elem6Elem1

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
