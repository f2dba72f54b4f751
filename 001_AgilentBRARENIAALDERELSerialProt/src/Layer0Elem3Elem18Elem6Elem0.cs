/*
 * Decodes a 16-bit reserved field that is present only when RoutingType is not 2, and reports a
 * nonzero value as an error. Execute hands FieldData by reference to the base ExecuteMain, while
 * the protected overrides supply this field's condition, fixed length, check and value ID. The
 * public members then display, search, save, reload or rebuild that same FieldData. SetValue and
 * CreateBitStream convert it to and from a one-byte-per-bit array, most significant bit first.
 */
using System; 
using System.IO;

using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem18Elem6Elem0: Field
{
	#region Inner Data

	/// <summary>
	/// Decoded value; the display, search, save and bit-stream members read it, and SetValue and
	/// Load overwrite it.
	/// </summary>
	protected int FieldData = 0; 
	#endregion 
    #region Constructor
	public Layer0Elem3Elem18Elem6Elem0(Variables theVariables)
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
		bool Choice = true;
		// RoutingType 2 rules the field out; any other routing type lets it be decoded.
		Choice = Choice && ((TheVariables.RoutingType != 2)) ;
		return Choice;
	} // ExecuteConditions

	protected override string ExecuteCheck(int DataLeft)
	{
		string Error = "";
		// Any set bit gives the error text, so 0x0000 passes with an empty string and 0x0001
		// fails.
		if(FieldData!= 0){
			Error += ("Reserved not null\n");
		}
		return Error;
	} // ExecuteCheck

	protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
	{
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
		// Writes under type tag 234 as 2 bytes; Load uses the same tag and width, and changing one
		// without the other breaks reading saved packets back.
		SaveGeneric(packetWriter, 234, FieldData, 2); 
	}  // Save

	public override bool Load(Stream packetReader, ref Int16 type )
	{
		return base.LoadGeneric( packetReader, ref type, 234, ref FieldData, 2 ); 
	} // Load


	public override DataTransport GetVisual()
	{
		DataTransport Result = new DataTransport();
		if(!DataValid) Result.TransportType = DataTransport.TransportTypes.Invalid;
		else
		{
			Result.ID = ID;
			Result.Name = "Reserved";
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
		Result.Length = Math.Max(Length,16); 
		// With 16 bits the reported range is -32768 to 32767.
		Result.MinValue = (long) -Math.Pow(2, 16-1);
		Result.MaxValue = (ulong) Math.Pow(2, 16-1)-1; 
		Result.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[]{ ProtocolInterface.DisplayTypes.Decimal,ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex};
		return Result;
	} // GetFieldType()

	public override void FillElementList(ObjectHashTable ElementList)
	{
		ElementList.Add("Reserved",this);
	} // FillElementList


    public override bool Search(ProtocolInterface.SearchConditions cond)
	{
		if(!DataValid) return false;
		if(!(cond.Value is ulong)) return false;
		// Applies the sign to the magnitude: Value 5 with Sign -1 gives -5, which the comparisons
		// below test against FieldData.
		long xValue = (long)((ulong)(cond.Value)) * cond.Sign;
		switch(cond.Type)
		{
			case ProtocolInterface.SearchType.Equal: {
				// A named-value Equal search compares value IDs instead of the raw number;
				// ExecuteValue here only returns the unknown ID.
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
		// Search types other than the five above match nothing.
		return false;
	} // Search



	public override byte[] CreateBitStream(byte[] payload)
	{
		if(!DataValid) return new byte[0];
		byte[] Result = new byte[Length];
		// One output byte per bit, most significant first: FieldData 3 with Length 16 gives
		// fourteen zeros followed by 1, 1.
		for(int i = 0; i < Length; i++) Result[i] = (byte) ((FieldData >> (UInt16) (Length - 1 - i)) & 0X01);
		return Result;
	} // CreateBitStream


	public override byte[] GetMask(byte[] payloadMask)
	{
		if(!DataValid) return new byte[0];
		// No stored mask yields an all-zero mask of Length bytes.
		if(Mask == null) return new byte[Length];
		return Mask;
	} // GetMask


	public override void SetValue(byte[] Data, byte[] mask)
	{
		if(DataValid)
		{
			FieldData = 0;
			int Count = 0;
			// Only bit 0 of each input byte counts, the first byte filling the top bit; a
			// three-byte Data {1,0,1} sets bits 15 and 13 and leaves the rest zero.
			for(; Count < Length && Count < Data.Length; Count++) FieldData |= ((Data[Count]&0X01) << (Length-Count-1));
			// Count stops at Length, so the new mask is Length bytes long.
			Mask = new byte[Math.Max(Count,Length)];
			SetValueGeneric(mask,Count);
		}
	} // SetValue
	
	public override UInt64 ID
	{
		get
		{
			return 0X75972845000300E8;
		}
	} // ID

	#endregion
	

}  // class Layer0Elem3Elem18Elem6Elem0

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
