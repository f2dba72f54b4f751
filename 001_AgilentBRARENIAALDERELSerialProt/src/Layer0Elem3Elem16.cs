namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
using System;
using static Agilent.BRARENIA.ALDEREL.ProtocolInterface;


/// <summary>
/// Length field of the header, decoded whenever the reserved alternative in Layer0Elem3Elem15 is
/// not.
/// </summary>
public class Layer0Elem3Elem16 : Field
{
    // Field data
    protected int FieldData = 0;

    // The constructor
    public Layer0Elem3Elem16(Variables theVariables) : base(theVariables)
    {
		this.DisplayFormat = DisplayTypes.Decimal;
	} // End of Layer0Elem3Elem16 (constructor)


    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
        // Under these conditions a stored 0 stands for the maximum of 1024, since 10 bits cannot
        // hold 1024 itself.
        if ((this.TheVariables.Fmt > 1) | ((this.TheVariables.TypeB & 30) != 10))
        {
        	if (FieldData == 0) FieldData = 1024;
        }
        // Bit 1 of Fmt marks a packet carrying data; payloadLength is in bits, e.g. Length 4 gives
        // 128, and 0 read as 1024 gives 32768.
        if ((this.TheVariables.Fmt & 2) != 0)
        {
	  	    this.TheVariables.hasPayload = true;
	  	    this.TheVariables.payloadLength = FieldData * 32;
        }
        
    } // End of ExecuteActions


    protected override bool ExecuteConditions(int DataLeft)
    {
        bool success = true;
        // Exact negation of the condition in Layer0Elem3Elem15, written out by De Morgan.
        success &= (((this.TheVariables.Fmt >= 2) | ((this.TheVariables.TypeB & 10) != 10)) & ((this.TheVariables.Fmt != 1) | !((this.TheVariables.TypeB & 16) == 16)));

        return success;
    } // End of ExecuteConditions
    

    protected override string ExecuteCheck(int DataLeft)
    {
        string Error = "";

        // For TypeB 2, 4 or 5 the Length must be exactly 1, checked on the value after the
        // 0-to-1024 substitution.
        if ((this.TheVariables.TypeB == 2)|(this.TheVariables.TypeB == 4)|(this.TheVariables.TypeB == 5))
        {
		    if (FieldData != 1) Error += "Length field I/O and Config Requests must be 1\n";
        }

        return Error;
    } // End of ExecuteCheck


    protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
    {
	return VALUEID_UNKNOWN_VALUE;
    } // End of ExecuteValue


    protected override int ExecuteLength(int DataLeft, int DataPtr)
    {
        // Fixed width of 10 bits.
        return 10;
    } // End of ExecuteLength


    // Extract the field from the byte stream
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
	return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
    } // End of Execute


    public override void Save(System.IO.Stream packetWriter)
    {
        // Record type 169 with a 2-byte payload; Save and Load must agree.
        SaveGeneric(packetWriter, 169, FieldData, 2);
    }
    
    
    public override bool Load(System.IO.Stream packetReader, ref short type)
    {
        return LoadGeneric(packetReader, ref type, 169, ref FieldData, 2);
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
	    Transport.Name = "Length";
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
	myInfo.Length = Math.Max((ushort)this.Length, (ushort)10);
	        
	// Editing range is the unsigned 10 bits, 0 to 1023, so the 1024 substituted for 0 lies outside it.
	myInfo.MinValue = (long)0;
	myInfo.MaxValue = (ulong)Math.Pow(2.0, 10.0) - 1;
	myInfo.SupportedDisplayTypes = new DisplayTypes[3] {DisplayTypes.Decimal, DisplayTypes.Hex, DisplayTypes.Binary};
	
	

	return myInfo;
    } // End of GetFieldType


    // This function fills a hashtable with all the elements accessible from this element.
    // This list is used when searching within layers
    public override void FillElementList(ObjectHashTable ElementList)
    {
	ElementList.Add("Length", this);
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
            // Most significant bit first, one bit per byte; a value of 1024 has no bit set within
            // 10 bits and emits all zeros.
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
            // Uses bit 0 of each input byte only; a raw 0 entered here stays 0 until
            // ExecuteActions runs again.
            this.FieldData |= (Data[i] & 1) << (this.Length - i - 1);
        }
        this.Mask = new byte[Math.Max(i, this.Length)];
        this.SetValueGeneric(mask, i);
    }
    
    public override ulong ID
    {
        get { return 8473285500738928807UL; }
    }
}    // End of CLayer0Elem3Elem16
