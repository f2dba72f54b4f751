namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
using System;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;


/// <summary>
/// Reserved 10-bit field that takes the place of Length when the conditions below hold;
/// Layer0Elem3Elem16 uses the negated condition, so exactly one of the two is decoded per packet.
/// </summary>
public class Layer0Elem3Elem15 : Field
{
    // Field data
    protected int FieldData = 0;

    // The constructor
    public Layer0Elem3Elem15(Variables theVariables) : base(theVariables)
    {
		this.DisplayFormat = DisplayTypes.Binary;
	} // End of Layer0Elem3Elem15 (constructor)


    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
    } // End of ExecuteActions


    protected override bool ExecuteConditions(int DataLeft)
    {
        bool success = true;
        // Fmt below 2 with TypeB bits 1 and 3 both set, or Fmt equal to 1 with TypeB bit 4 set;
        // non-short-circuit & is used, but both sides are plain comparisons so the result is the
        // same.
        success &= (((this.TheVariables.Fmt < 2) & ((this.TheVariables.TypeB & 10) == 10)) || ((this.TheVariables.Fmt == 1) & ((this.TheVariables.TypeB & 16) == 16)));

        return success;
    } // End of ExecuteConditions
    

    protected override string ExecuteCheck(int DataLeft)
    {
        string Error = "";

        // Any nonzero value in this reserved slot is reported, and the message text names the
        // Length field.
        if (FieldData != 0) Error += "Length field must be 0 for TLPs without data\n";
        return Error;
    } // End of ExecuteCheck


    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
    {
	// 0xFFFF means the field has no value translation; Search compares against the same marker.
	return VALUEID_UNKNOWN_VALUE;
    } // End of ExecuteValue


    protected override int ExecuteLength(int DataLeft, int DataPtr)
    {
        // Fixed width of 10 bits, matching the Length field it stands in for.
        return 10;
    } // End of ExecuteLength


    // Extract the field from the byte stream
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
	return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
    } // End of Execute


    public override void Save(System.IO.Stream packetWriter)
    {
        // Record type 168 with a 2-byte payload; Load must use the same type and size or saved
        // packets will not read back.
        SaveGeneric(packetWriter, 168, FieldData, 2);
    }
    
    
    public override bool Load(System.IO.Stream packetReader, ref short type)
    {
        return LoadGeneric(packetReader, ref type, 168, ref FieldData, 2);
    }

    
    public override DataTransport GetVisual()
    {
	DataTransport Transport = new DataTransport();
	
	if (!this.DataValid)
	{
	    Transport.TransportType = DataTransport.TransportTypes.Invalid;
	    return Transport;
	}
	else
	{
	    Transport.ID = ID;
	    Transport.Name = "Reserved";
	    Transport.Description = "";
	    Transport.TransportType = DataTransport.TransportTypes.Field;
	    Transport.Error = this.Error;
	    Transport.Value = GlobalFunctions.StringFromField(this.FieldData, this.Length, this.Mask, this.DisplayFormat);
	    Transport.ValueDescription = "";
	    Transport.ChildElems = null;

	    return Transport;
	}
    } // End of GetVisual


    public override string GetValue()
    {
	// Check data validity
	if (this.DataValid)
	{
	    // Check if this value id has translation
	    string ValTrans = "";
	    // ValTrans is never filled here, so the plain value is always returned.
	    
	    if (ValTrans != "")
	    {
	        return GlobalFunctions.StringFromField(this.FieldData, this.Length, this.Mask, this.DisplayFormat) + "(" + ValTrans + ")";
	    }
	    else
	    {
	        return GlobalFunctions.StringFromField(this.FieldData, this.Length, this.Mask, this.DisplayFormat);
	    }
	}
    	return null;
    } // End of GetValue


    public override string GetValue(DisplayTypes dt)
    {
	// Check data validity
	if (this.DataValid)
	{
	    return GlobalFunctions.StringFromField(this.FieldData, this.Length, this.Mask, dt);
	}
    	return null;
    } // End of GetValue


    public override FieldInformation GetFieldType()
    {
	FieldInformation myInfo = new FieldInformation();
	
	myInfo.FieldType = FieldTypes.Unsigned;
	myInfo.Variability = FieldVariability.Constant;
	
	// Field length
	myInfo.Length = Math.Max((ushort)this.Length, (ushort)10);
	        
	// Editing range is -512 to 511, the signed span of 10 bits.
	myInfo.MinValue = (long)(-Math.Pow(2.0, 9.0));
	myInfo.MaxValue = (ulong)Math.Pow(2.0, 9.0) - 1;
	myInfo.SupportedDisplayTypes = new DisplayTypes[3] {DisplayTypes.Decimal, DisplayTypes.Hex, DisplayTypes.Binary};
	
	

	return myInfo;
    } // End of GetFieldType


    // This function fills a hashtable with all the elements accessible from this element.
    // This list is used when searching within layers
    public override void FillElementList(ObjectHashTable ElementList)
    {
	ElementList.Add("Reserved", this);
    } // End of FillElementList

    // This function is called during a search within a layer
    public override bool Search(SearchConditions cond)
    {
	// Do not search invalid fields
	if (!DataValid) return false;
	    
	// Do not search fields with different type than "Numeric"
 	if (!(cond.Value is ulong)) return false;
	    
	// Apply sign
	long lvalue = (long)(ulong)cond.Value * cond.Sign;

	switch(cond.Type)
	{
	case SearchType.Equal:
	    // A ValueID other than 0xFFFF asks for a translated-value match; otherwise the raw number
	    // is compared.
	    if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
	    {
		if (cond.ValueID == this.ValueID) return true;
	    }
	    else
	    {
	        if (FieldData == lvalue) return true;
	    }
	break;
	    
	case SearchType.LessEqual:
	    if (FieldData <= lvalue) return true;
	break;

	case SearchType.Less:
	    if (FieldData < lvalue) return true;
	break;

	case SearchType.GreaterEqual:
	    if (FieldData >= lvalue) return true;
	break;
	    
	case SearchType.Greater:
	    if (FieldData > lvalue) return true;
	break;
	}
	return false;
    } // End of Search


    // Extract the bit vector for the given byte offset
    public override byte[] CreateBitStream(byte[] payload)
    {
        if (!(this.DataValid))
            return new byte[0];
        byte[] data = new byte[this.Length];
        for (int k = 0; k < this.Length; k++)
        {
            // Bits are emitted most significant first, one bit per byte: FieldData 5 with Length
            // 10 gives 0,0,0,0,0,0,0,1,0,1.
            data[k] = (byte)(this.FieldData >> (this.Length - k - 1) & 1);
        }
        return data;
    }


    public override byte[] GetMask(byte[] payloadMask)
    {
        if (!(this.DataValid))
            return new byte[0];
        else if (this.Mask == null)
            return new byte[this.Length];
        else
            return this.Mask;
    }

    public override void SetValue(byte[] Data, byte[] mask)
    {
        if (!(this.DataValid))
            return;

        this.FieldData = 0;
        int i;
        for (i = 0; (i < this.Length) & (i < Data.Length); i++)
        {
            // Only bit 0 of each input byte is used; a Data shorter than Length leaves the low
            // bits zero, e.g. Data {1,1} with Length 10 gives 768.
            this.FieldData |= (Data[i] & 1) << (this.Length - i - 1);
        }
        // The mask is at least Length bytes long even when Data is shorter.
        this.Mask = new byte[Math.Max(i, this.Length)];
        this.SetValueGeneric(mask, i);
    }
    
    public override ulong ID
    {
        get { return 8473285500738928806UL; }
    }
}    // End of CLayer0Elem3Elem15
