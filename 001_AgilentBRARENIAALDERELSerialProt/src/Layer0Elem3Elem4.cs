/*
 * Decodes a five-bit field that applies only when TypeA, which Layer0Elem3Elem3 sets, is below 2,
 * and copies the raw value into TypeB. Thirteen small Check classes each pair a raw value with a
 * Fmt setting. ExecuteValue tries them in turn, and the one that matches sets PacketType and
 * increments a named counter in Statistics. Decoding this field therefore both labels it and
 * updates shared state and statistics. The resulting ID, 135 to 147, drives the display text, the
 * Equal search by ID and the known-value list that GetFieldType publishes.
 */
using System;
using System.IO;
using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Matches raw 0 with Fmt 0 or 1. Like every Check in this file, it touches PacketType and the
	/// counter only when it returns true, so a failed test leaves shared state unchanged.
	/// </summary>
	public class Layer0Elem3Elem4Value1
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 0) && ((TheVariables.Fmt == 0) || (TheVariables.Fmt == 1));
			
			if(r)
			{
				
				TheVariables.PacketType = 0;
				Statistics.Increase("MemRd");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value2
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 1) && ((TheVariables.Fmt == 0) || (TheVariables.Fmt == 1));
			
			if(r)
			{
				
				TheVariables.PacketType = 0;
				Statistics.Increase("MemRdLk");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value3
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Raw 0 is shared with Layer0Elem3Elem4Value1, which needs Fmt 0 or 1, while this
			// class needs Fmt 2 or 3. At most one of the two can match.
			bool r =  (Value == 0) && ((TheVariables.Fmt == 2) || (TheVariables.Fmt == 3));
			
			if(r)
			{
				
				TheVariables.PacketType = 1;
				Statistics.Increase("MemWr");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value4
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Raw 2 matches only with Fmt 0 here and Fmt 2 in the next class. With Fmt 1 or 3, no
			// class accepts raw 2 and the ID stays unknown.
			bool r =  (Value == 2) && ((TheVariables.Fmt == 0));
			
			if(r)
			{
				
				TheVariables.PacketType = 2;
				Statistics.Increase("IORd");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value5
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 2) && ((TheVariables.Fmt == 2));
			
			if(r)
			{
				
				TheVariables.PacketType = 3;
				Statistics.Increase("IOWr");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value6
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Raw 4 here and raw 5 in Value8 both set PacketType 4 for Fmt 0, and both set 5 for
			// Fmt 2 in Value7 and Value9. Only the counter names tell them apart.
			bool r =  (Value == 4) && ((TheVariables.Fmt == 0));
			
			if(r)
			{
				
				TheVariables.PacketType = 4;
				Statistics.Increase("CfgRd0");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value7
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 4) && ((TheVariables.Fmt == 2));
			
			if(r)
			{
				
				TheVariables.PacketType = 5;
				Statistics.Increase("CfgWr0");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value8
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 5) && ((TheVariables.Fmt == 0));
			
			if(r)
			{
				
				TheVariables.PacketType = 4;
				Statistics.Increase("CfgRd1");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value9
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 5) && ((TheVariables.Fmt == 2));
			
			if(r)
			{
				
				TheVariables.PacketType = 5;
				Statistics.Increase("CfgWr1");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value10
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Raw 10 and 11 with Fmt 0 or 2 all set PacketType 7, and the four counters separate
			// the cases.
			bool r =  (Value == 10) && ((TheVariables.Fmt == 0));
			
			if(r)
			{
				
				TheVariables.PacketType = 7;
				Statistics.Increase("Cpl");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value11
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 10) && ((TheVariables.Fmt == 2));
			
			if(r)
			{
				
				TheVariables.PacketType = 7;
				Statistics.Increase("CplD");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value12
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 11) && ((TheVariables.Fmt == 0));
			
			if(r)
			{
				
				TheVariables.PacketType = 7;
				Statistics.Increase("CplLk");
				
			}
			
			
			return r;
		}
	}

	public class Layer0Elem3Elem4Value13
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			bool r =  (Value == 11) && ((TheVariables.Fmt == 2));
			
			if(r)
			{
				
				TheVariables.PacketType = 7;
				Statistics.Increase("CplLkD");
				
			}
			
			
			return r;
		}
	}

public class Layer0Elem3Elem4 : Field	
{
    protected uint FieldData = 0;	

    public Layer0Elem3Elem4(Variables theVariables) : base(theVariables)
    {
		DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
    }

    protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
    {
		// TypeB receives the raw value, replacing the 255 that Layer0Elem3Elem3 stores.
		TheVariables.TypeB = FieldData;
    }
    
    protected override bool ExecuteConditions(int DataLeft)
    {
        bool r = true;
		// TypeA below 2 covers raw 0 and 1 of Layer0Elem3Elem3, the same values that make that
		// field invalid.
		r &= (TheVariables.TypeA < 2);
        return r;
    }
    
    protected override string ExecuteCheck(int DataLeft)
    {
        return "";
    }
    
    protected override UInt16 ExecuteValue(ref string Error, bool DisableCheck)
    {

        // The raw value and Fmt pairs tested below never overlap, so at most one Check succeeds
        // per call. Each successful call sets PacketType again and adds one to its counter. For
        // example, raw 10 with Fmt 2 fails Value1 to Value10, matches Value11, and gives ID 145
        // and PacketType 7.
        if(Layer0Elem3Elem4Value1.Check(FieldData, TheVariables))
		{
			return 135;
		}
        if(Layer0Elem3Elem4Value2.Check(FieldData, TheVariables))
		{
			return 136;
		}
        if(Layer0Elem3Elem4Value3.Check(FieldData, TheVariables))
		{
			return 137;
		}
        if(Layer0Elem3Elem4Value4.Check(FieldData, TheVariables))
		{
			return 138;
		}
        if(Layer0Elem3Elem4Value5.Check(FieldData, TheVariables))
		{
			return 139;
		}
        if(Layer0Elem3Elem4Value6.Check(FieldData, TheVariables))
		{
			return 140;
		}
        if(Layer0Elem3Elem4Value7.Check(FieldData, TheVariables))
		{
			return 141;
		}
        if(Layer0Elem3Elem4Value8.Check(FieldData, TheVariables))
		{
			return 142;
		}
        if(Layer0Elem3Elem4Value9.Check(FieldData, TheVariables))
		{
			return 143;
		}
        if(Layer0Elem3Elem4Value10.Check(FieldData, TheVariables))
		{
			return 144;
		}
        if(Layer0Elem3Elem4Value11.Check(FieldData, TheVariables))
		{
			return 145;
		}
        if(Layer0Elem3Elem4Value12.Check(FieldData, TheVariables))
		{
			return 146;
		}
        if(Layer0Elem3Elem4Value13.Check(FieldData, TheVariables))
		{
			return 147;
		}

        // Combinations outside the table end here, such as raw 1 with Fmt 2, or raw 3 with any
        // Fmt.
        if(!DisableCheck) 
            Error += "Invalid Value";
        return VALUEID_UNKNOWN_VALUE;
    }
    
    protected override int ExecuteLength(int DataLeft, int DataPtr)
    {
        // Five positions, giving raw values 0 to 31.
        return 0x05;
    }
    
    public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
    {
        return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
    }

    public override void Save(Stream packetWriter)
    {
        // Tag 134 precedes the IDs 135 to 147, continuing after Layer0Elem3Elem3's tag 129 and IDs
        // 130 to 133. Load passes the same tag.
        SaveGeneric(packetWriter, 134, FieldData, 1);
    }
    public override bool Load(Stream packetReader, ref Int16 type)
    {
        return LoadGeneric(packetReader, ref type, 134, ref FieldData, 1);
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
        // Value starts as the formatted raw number, and the switch below supplies the name for a
        // known ID.
        dt.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
        dt.ValueDescription = "";

            switch(ValueID)
            {
                case 135:
                    dt.ValueDescription = "Memory Read";
                    break;
                case 136:
                    dt.ValueDescription = "Memory Read - Locked";
                    break;
                case 137:
                    dt.ValueDescription = "Memory Write";
                    break;
                case 138:
                    dt.ValueDescription = "I/O Read";
                    break;
                case 139:
                    dt.ValueDescription = "I/O Write";
                    break;
                case 140:
                    dt.ValueDescription = "Config Read Type 0";
                    break;
                case 141:
                    dt.ValueDescription = "Config Write Type 0";
                    break;
                case 142:
                    dt.ValueDescription = "Config Read Type 1";
                    break;
                case 143:
                    dt.ValueDescription = "Config Write Type 1";
                    break;
                case 144:
                    dt.ValueDescription = "Completion";
                    break;
                case 145:
                    dt.ValueDescription = "Completion with data";
                    break;
                case 146:
                    dt.ValueDescription = "Completion for Locked Memory Read";
                    break;
                case 147:
                    dt.ValueDescription = "Completion for Locked Memory Read with Data";
                    break;
				
            }
            
            // Any non-zero mask byte keeps the number. With no mask and a known ID such as 138,
            // Value becomes I/O Read.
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
            // The description is cleared whether or not it was moved into Value.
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

            // A known ID with nothing masked returns its name. An unknown ID or any masked bit
            // falls through to the formatted number.
            if(Unmasked && ValueID != VALUEID_UNKNOWN_VALUE)
            {
                switch(ValueID)
                {

					case 135:
						return "Memory Read";

					case 136:
						return "Memory Read - Locked";

					case 137:
						return "Memory Write";

					case 138:
						return "I/O Read";

					case 139:
						return "I/O Write";

					case 140:
						return "Config Read Type 0";

					case 141:
						return "Config Write Type 0";

					case 142:
						return "Config Read Type 1";

					case 143:
						return "Config Write Type 1";

					case 144:
						return "Completion";

					case 145:
						return "Completion with data";

					case 146:
						return "Completion for Locked Memory Read";

					case 147:
						return "Completion for Locked Memory Read with Data";

			
                }
            }
            
            return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
        }
        return null;
    }

    public override string GetValue(ProtocolInterface.DisplayTypes dt)
    {
        // Returns the raw number in the requested format, never the name.
        if(DataValid)
            return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
        return null;
    }
    
    public override ProtocolInterface.FieldInformation GetFieldType()
    {
        ProtocolInterface.FieldInformation fieldInf = new ProtocolInterface.FieldInformation();
        fieldInf.FieldType = ProtocolInterface.FieldTypes.Unsigned;
		fieldInf.Variability = ProtocolInterface.FieldVariability.Constant;
        // Length can be longer than the nominal five bits after Load, but it is never reported
        // as shorter.
        fieldInf.Length = Math.Max(Length, 0x05);
        {
            fieldInf.MinValue = 0;
            // 2 to the fifth minus 1 gives a maximum of 31.
            fieldInf.MaxValue = (ulong)(Math.Pow(2, 5) - 1);
        }
        fieldInf.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[13];
		// Entries 0 and 2 share raw 0, entries 3 and 4 share raw 2, and so on in pairs. Fmt
		// decides between each pair in ExecuteValue, not the raw value.
		fieldInf.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("Memory Read", 0x00, 135, fieldInf.Length);
		fieldInf.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("Memory Read - Locked", 0x01, 136, fieldInf.Length);
		fieldInf.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("Memory Write", 0x00, 137, fieldInf.Length);
		fieldInf.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("I/O Read", 0x02, 138, fieldInf.Length);
		fieldInf.KnownValues[4] = new ProtocolInterface.FieldInformation.KnownValueType("I/O Write", 0x02, 139, fieldInf.Length);
		fieldInf.KnownValues[5] = new ProtocolInterface.FieldInformation.KnownValueType("Config Read Type 0", 0x04, 140, fieldInf.Length);
		fieldInf.KnownValues[6] = new ProtocolInterface.FieldInformation.KnownValueType("Config Write Type 0", 0x04, 141, fieldInf.Length);
		fieldInf.KnownValues[7] = new ProtocolInterface.FieldInformation.KnownValueType("Config Read Type 1", 0x05, 142, fieldInf.Length);
		fieldInf.KnownValues[8] = new ProtocolInterface.FieldInformation.KnownValueType("Config Write Type 1", 0x05, 143, fieldInf.Length);
		fieldInf.KnownValues[9] = new ProtocolInterface.FieldInformation.KnownValueType("Completion", 0x0a, 144, fieldInf.Length);
		fieldInf.KnownValues[10] = new ProtocolInterface.FieldInformation.KnownValueType("Completion with data", 0x0a, 145, fieldInf.Length);
		fieldInf.KnownValues[11] = new ProtocolInterface.FieldInformation.KnownValueType("Completion for Locked Memory Read", 0x0b, 146, fieldInf.Length);
		fieldInf.KnownValues[12] = new ProtocolInterface.FieldInformation.KnownValueType("Completion for Locked Memory Read with Data", 0x0b, 147, fieldInf.Length);
		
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
                    // An ID in the condition makes Equal compare IDs. When the IDs differ, the
                    // method returns false without testing the raw value.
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
                // The field is on the right of the comparison, the same as in the two-bit field:
                // GreaterEqual is true when the search value is at least FieldData.
                if((long)FieldData <= value)
                    return true;
                break;
            }
            case ProtocolInterface.SearchType.Greater:
            {
                // Greater holds when the search value is above FieldData, so FieldData 10 matches
                // 11 but not 10.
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
                // Less holds when the search value is below FieldData, so FieldData 10 matches 9
                // but not 10.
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
            // Most significant bit first, one byte per bit. FieldData 10, binary 01010, with
            // Length 5 gives {0, 1, 0, 1, 0}.
            Result[Pos] = (byte)((FieldData >> (((ushort)Length) - Pos - 1)) & 0x01);
        }

        return Result;
    }

    public override byte[] GetMask(byte[] payloadMask)
    {
        if(!this.DataValid)
            return new byte[0];

        // A null mask is reported as Length zero bytes; otherwise the stored array itself is
        // returned.
        if(Mask == null)
			return new byte[(ushort)Length];
        return Mask;
    }
    
    
    public override void SetValue(byte[] Data, byte[] mask)
    {
        if(this.DataValid == false)
            return;

        // Cleared before the loop so that positions past the end of Data count as 0. Data {1, 0,
        // 1} with Length 5 gives 10100, which is 20.
        FieldData = 0;
        int i;
        for(i = 0; i < Length && i < Data.Length; i++)
        {
            FieldData = FieldData | (uint)((Data[i] & 0x01) << (((ushort)Length) - i - 1));
        }
        // The loop stops at Length, so i never exceeds it and the mask gets Length bytes when
        // Length is positive.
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
