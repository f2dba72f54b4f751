/*
 * Decodes a two-bit field and stores its raw value in the shared Variables as TypeA. ExecuteValue
 * maps the raw value to one of the known-value IDs 130 to 133, and that ID drives the display
 * text, the search by ID and the known-value list. A raw value below 2 marks the field invalid and
 * moves DataPtr back, but TypeA is still written and TypeB is set to 255. Other fields in this
 * document read TypeA in their conditions, so it must be set before they are checked.
 */
using System;
using System.IO;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem3 : Field	
{
    /// <summary>
    /// Raw value, right-aligned, so two bits give 0 to 3. ExecuteMain fills it through a ref, and
    /// Load and SetValue can replace it.
    /// </summary>
    protected uint FieldData = 0;	

    public Layer0Elem3Elem3(Variables theVariables) : base(theVariables)
    {
		DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
    }

    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
		// Raw 0 or 1 marks the field invalid and moves DataPtr back by 2, the length ExecuteLength
		// reports. Raw 2 or 3 keeps the field valid and sets PacketType to 6.
		if(FieldData < 2)
		{
			DataValid = false;
			DataPtr -= 2;
		}
		else
			TheVariables.PacketType = 6;
			
			
		// TypeA is stored after either branch, so an invalid field still passes its value on. Raw
		// 1 gives TypeA 1, which Layer0Elem3Elem4's condition accepts. Raw 2 gives TypeA 2, which
		// Layer0Elem3Elem5 needs.
		TheVariables.TypeA = FieldData;
		
		
				// TypeB is 255 after every call here; Layer0Elem3Elem4's actions later overwrite
				// it with that field's raw value.
				TheVariables.TypeB = 255;
				
    }
    
    protected override bool ExecuteConditions(int DataLeft)
    {
        return true;
    }
    
    protected override string ExecuteCheck(int DataLeft)
    {
        return "";
    }
    
    protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
    {

        // Checks run in order and the first match wins; a Check counts statistics, so keep
        // this order.
        if(Layer0Elem3Elem3Value1.Check(FieldData, TheVariables))
		{
			return 130;
		}
        if(Layer0Elem3Elem3Value2.Check(FieldData, TheVariables))
		{
			return 131;
		}
        if(Layer0Elem3Elem3Value3.Check(FieldData, TheVariables))
		{
			return 132;
		}
        if(Layer0Elem3Elem3Value4.Check(FieldData, TheVariables))
		{
			return 133;
		}

        // No Check matched. The error text grows only when checks are enabled, but the unknown ID
        // is returned either way.
        if(!DisableCheck) 
            Error += "Invalid Value";
        return VALUEID_UNKNOWN_VALUE;
    }
    
    protected override int ExecuteLength(int DataLeft, int DataPtr)
    {
        return 0x02;
    }
    
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
        return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
    }

    public override void Save(Stream packetWriter)
    {
        // Tag 129 sits just below this field's value IDs 130 to 133, and Load passes the same tag.
        SaveGeneric(packetWriter, 129, FieldData, 1);
    }
    public override bool Load(Stream packetReader, ref Int16 type)
    {
        return LoadGeneric(packetReader, ref type, 129, ref FieldData, 1);
    }

    public override DataTransport GetVisual()
    {
        DataTransport dt = new DataTransport();
        
        if(!DataValid)
        {
            dt.TransportType = DataTransport.TransportTypes.Invalid;
        }
        else
        {
        dt.ID = ID;
        dt.Name = "Type";
        dt.Description = "";
        dt.TransportType = DataTransport.TransportTypes.Field;
        dt.Error = Error;
        // The formatted raw number is the default Value; the description below replaces it only
        // when nothing is masked.
        dt.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
        dt.ValueDescription = "";

            switch(ValueID)
            {
                case 130:
                    dt.ValueDescription = "Message";
                    break;
                case 131:
                    dt.ValueDescription = "Message with Payload";
                    break;
                case 132:
                    dt.ValueDescription = "Message for Advanced Switching";
                    break;
                case 133:
                    dt.ValueDescription = "Message for Advanced Switching with Payload";
                    break;
				
            }
            
            // Unmasked stays true when Mask is null or every byte is zero, and one non-zero byte
            // keeps the number. For example, ValueID 131 with no mask shows Message with Payload
            // as the Value.
            bool Unmasked = true;
            if(Mask != null)
            {
                for (int i = 0; i < Mask.Length; i++)
                {
                    Unmasked &= (Mask[i] == 0);
                }
            }

            if(Unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
            {
                dt.Value = dt.ValueDescription;
            }
            // Cleared after the possible swap, so the name appears in Value or not at all.
            dt.ValueDescription = "";
            dt.ChildElems = null;
        }

        return dt;
    }
    
    public override string GetValue()
    {
        if(DataValid)
        {
            bool Unmasked = true;
            {
                if(Mask != null)
                {
                    for (int i = 0; i < Mask.Length; i++)
                    {
                        Unmasked &= (Mask[i] == 0);
                    }
                }
            }

            // Same rule as GetVisual: a known ID with nothing masked returns its name, and
            // otherwise the raw value is formatted in DisplayFormat.
            if(Unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
            {
                switch(ValueID)
                {

					case 130:
						return "Message";

					case 131:
						return "Message with Payload";

					case 132:
						return "Message for Advanced Switching";

					case 133:
						return "Message for Advanced Switching with Payload";

			
                }
            }
            
            return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
        }
        return null;
    }

    public override string GetValue(ProtocolInterface.DisplayTypes dt)
    {
        // This overload ignores ValueID and always formats the raw number in the requested display
        // type.
        if(DataValid)
            return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
        return null;
    }
    
    public override ProtocolInterface.FieldInformation GetFieldType()
    {
        ProtocolInterface.FieldInformation fieldInf = new ProtocolInterface.FieldInformation();
        fieldInf.FieldType = ProtocolInterface.FieldTypes.Unsigned;
		fieldInf.Variability = ProtocolInterface.FieldVariability.Constant;
        fieldInf.Length = Math.Max(Length, 0x02);
        {
            fieldInf.MinValue = 0;
            fieldInf.MaxValue = (ulong)(Math.Pow(2, 2) - 1);
        }
        fieldInf.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[4];
		// Two IDs share each raw value: 130 and 131 go with 2, and 132 and 133 go with 3. The raw
		// value alone therefore does not decide the ID; the Check classes in ExecuteValue do.
		fieldInf.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("Message", 0x02, 130, fieldInf.Length);
		fieldInf.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("Message with Payload", 0x02, 131, fieldInf.Length);
		fieldInf.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("Message for Advanced Switching", 0x03, 132, fieldInf.Length);
		fieldInf.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("Message for Advanced Switching with Payload", 0x03, 133, fieldInf.Length);
		
	   fieldInf.SupportedDisplayTypes = new  ProtocolInterface.DisplayTypes[]{ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Decimal};
	    
        return fieldInf;
    }
    
    public override void FillElementList(ObjectHashTable ElementList)
    {
        ElementList.Add("Type", this);
    }
    
    public override bool Search(ProtocolInterface.SearchConditions cond)
    {
        if(!this.DataValid)
            return false;
            
        if(!(cond.Value is ulong))
            return false;
            
        // Sign is applied after the cast to long, so a negative search value compares as a negative long.
        long value = (long)(ulong)cond.Value * cond.Sign;
        
        switch(cond.Type)
        {
            case ProtocolInterface.SearchType.Equal:
            {
                    // When the condition names a known-value ID, Equal compares IDs only. A
                    // mismatch reaches break and returns false without a raw comparison.
                    if(cond.ValueID != VALUEID_UNKNOWN_VALUE)
                    {
                        if(cond.ValueID == ValueID)
                            return true;
                    }
                    else if((long)FieldData == value)
                        return true;
                break;
            }
            case ProtocolInterface.SearchType.GreaterEqual:
            {
                // The comparison has the field on the right: GreaterEqual is true when the search
                // value is at least FieldData, e.g. FieldData 2 with search value 3 matches.
                if((long)FieldData <= value)
                    return true;
                break;
            }
            case ProtocolInterface.SearchType.Greater:
            {
                // Greater holds when the search value is above FieldData: FieldData 2 matches 3
                // but not 2. LessEqual and Less mirror this, so FieldData 3 matches LessEqual 3
                // and Less 2.
                if((long)FieldData < value)
                    return true;
                break;
            }
            case ProtocolInterface.SearchType.LessEqual:
            {
                if((long)FieldData >= value)
                    return true;
                break;
            }
            case ProtocolInterface.SearchType.Less:
            {
                if((long)FieldData > value)
                    return true;
                break;
            }
        }
        return false;
    }
    
    public override byte[] CreateBitStream(byte[] payload)
    {
        if(!this.DataValid)
            return new byte[0];
        byte[] Result = new byte[(ushort)Length];
        
        for(int Pos = 0; Pos < (ushort)Length; Pos++)
        {
            // Bits are emitted most significant first, one byte of 0 or 1 per bit. FieldData 2
            // with Length 2 gives {1, 0}.
            Result[Pos] = (byte)((FieldData >> (((ushort)Length) - Pos - 1)) & 0x01);
        }

        return Result;
    }

    public override byte[] GetMask(byte[] payloadMask)
    {
        if(!this.DataValid)
            return new byte[0];

        if(Mask == null)
			return new byte[(ushort)Length];
        return Mask;
    }
    
    
    public override void SetValue(byte[] Data, byte[] mask)
    {
        if(this.DataValid == false)
            return;

        // FieldData is cleared first so that positions missing from a short Data array stay zero.
        // Length 2 with Data {1} gives FieldData 2.
        FieldData = 0;
        int i;
        for(i = 0; i < Length && i < Data.Length; i++)
        {
            FieldData = FieldData | (uint)((Data[i] & 0x01) << (((ushort)Length) - i - 1));
        }
        // The loop stops at Length, so for a positive Length the new mask has Length bytes.
        // SetValueGeneric then receives the caller's mask and the count of positions read.
        Mask = new byte[Math.Max(i, (ushort)Length)];
		SetValueGeneric(mask, i);    
    }
    
    public override ulong ID
    {
        get
        {
            return 8473285500738928768ul;
        }
    }
}
}
