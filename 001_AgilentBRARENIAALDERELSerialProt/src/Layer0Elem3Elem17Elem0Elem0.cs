namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
using System;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;

/// <summary>
/// Requester bus number, the top 8 bits of ReqID.
/// </summary>
public class Layer0Elem3Elem17Elem0Elem0 : Field
{
    // Field data
    protected uint FieldData = 0;

    // The constructor
    public Layer0Elem3Elem17Elem0Elem0(Variables theVariables) : base(theVariables)
    {
		this.DisplayFormat = DisplayTypes.Decimal;
	} // End of Layer0Elem3Elem17Elem0Elem0 (constructor)


    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
	    // Assignment, not OR, starts a fresh ReqID; the device and function fields OR into it
	    // afterwards, so this field must be decoded first. Bus 3 gives 0x0300.
	    this.TheVariables.ReqID = (ushort)(FieldData << 8);
    } // End of ExecuteActions


    protected override bool ExecuteConditions(int DataLeft)
    {
        return true;
    } // End of ExecuteConditions
    

    protected override string ExecuteCheck(int DataLeft)
    {
        return "";
    } // End of ExecuteCheck


    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
    {
	return VALUEID_UNKNOWN_VALUE;
    } // End of ExecuteValue


    protected override int ExecuteLength(int DataLeft, int DataPtr)
    {
        // 8 bits, occupying ReqID bits 15 to 8.
        return 8;
    } // End of ExecuteLength


    // Extract the field from the byte stream
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
	return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
    } // End of Execute


    public override void Save(System.IO.Stream packetWriter)
    {
        // Record type 172 with a 1-byte payload.
        SaveGeneric(packetWriter, 172, FieldData, 1);
    }
    
    
    public override bool Load(System.IO.Stream packetReader, ref short type)
    {
        return LoadGeneric(packetReader, ref type, 172, ref FieldData, 1);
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
	    Transport.Name = "Bus Number (Requester)";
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
	myInfo.Length = Math.Max((ushort)this.Length, (ushort)8);
	        
	myInfo.MinValue = 0;
	// Range 0 to 255.
	myInfo.MaxValue = (ulong)Math.Pow(2.0, 8.0) - 1;
	myInfo.SupportedDisplayTypes = new DisplayTypes[3] {DisplayTypes.Decimal, DisplayTypes.Hex, DisplayTypes.Binary};
	
	

	return myInfo;
    } // End of GetFieldType


    // This function fills a hashtable with all the elements accessible from this element.
    // This list is used when searching within layers
    public override void FillElementList(ObjectHashTable ElementList)
    {
	ElementList.Add("Bus Number (Requester)", this);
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
            // Most significant bit first, one bit per byte: 3 gives 0,0,0,0,0,0,1,1.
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
            // Bit 0 of each input byte fills the value from the top; short input leaves the low
            // bits zero.
            this.FieldData |= (uint)(Data[i] & 1) << (this.Length - i - 1);
        }
        this.Mask = new byte[Math.Max(i, this.Length)];
        this.SetValueGeneric(mask, i);
    }
    
    public override ulong ID
    {
        get { return 8473285500738928810UL; }
    }
}    // End of CLayer0Elem3Elem17Elem0Elem0
