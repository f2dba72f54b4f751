/*
 * Defines five fixed-length unsigned fields that share one pattern. Execute hands FieldData to
 * ExecuteMain, ExecuteConditions decides from the shared Variables whether the field applies, and
 * ExecuteActions may write the value back into Variables. The remaining methods format, search,
 * save and rebuild the bits. Layer0Elem3Elem5 is a three-bit field that needs TypeA 2, stores its
 * value as RoutingType and names raw values 0 to 5. Layer0Elem3Elem6 and Layer0Elem3Elem7 need
 * TypeA 3 with Fmt 1 or Fmt 3, Layer0Elem3Elem8 is a one-bit field flagged when not 0, and
 * Layer0Elem3Elem9 has no condition; these four carry no known values.
 */
using System;
using System.IO;
using System.ComponentModel;



namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
    public class Layer0Elem3Elem5 : Field
    {
        /// <summary>
        /// Raw value of the three bits, 0 to 7. It is written by ExecuteMain through a ref, by Load
        /// and by SetValue.
        /// </summary>
        protected uint FieldData = 0;

        public Layer0Elem3Elem5(Variables theVariables) :
            base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
        }

        protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
        {
            // RoutingType receives the raw value each time this field's actions run.
            TheVariables.RoutingType = FieldData;
        }

        protected override bool ExecuteConditions(int DataLeft)
        {
            Boolean ret = true;
            // TypeA comes from Layer0Elem3Elem3, and only the value 2 lets this field apply.
            // Layer0Elem3Elem4 needs 0 or 1, so the two conditions never hold together.
            ret &= (TheVariables.TypeA == 2);
            return ret;
        }

        protected override string ExecuteCheck(int DataLeft)
        {
            return "";
        }

        protected override ushort ExecuteValue(ref string Error, Boolean DisableCheck)
        {
            // Each Check compares the raw value alone, so raw 0 to 5 give IDs 149 to 154 in order.
            // For example, raw 3 gives 152.
            if (Layer0Elem3Elem5Value1.Check(FieldData, TheVariables))
            {
                return 149;
            }
            if (Layer0Elem3Elem5Value2.Check(FieldData, TheVariables))
            {
                return 150;
            }
            if (Layer0Elem3Elem5Value3.Check(FieldData, TheVariables))
            {
                return 151;
            }
            if (Layer0Elem3Elem5Value4.Check(FieldData, TheVariables))
            {
                return 152;
            }
            if (Layer0Elem3Elem5Value5.Check(FieldData, TheVariables))
            {
                return 153;
            }
            if (Layer0Elem3Elem5Value6.Check(FieldData, TheVariables))
            {
                return 154;
            }

            // Raw 6 and 7 end here. Unlike Layer0Elem3Elem3 and Layer0Elem3Elem4, no Invalid Value
            // text is added to Error, whatever DisableCheck says.
            return VALUEID_UNKNOWN_VALUE;
        }

        protected override int ExecuteLength(int DataLeft, int DataPtr)
        {
            // Three positions, matching the MaxValue of 7 in GetFieldType.
            return 3;
        }

        public override Boolean Execute(byte[] Data, byte[] mask, ref int DataPtr, Boolean ignoreBufferUnderrun)
        {
            return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
        }

        public override void Save(Stream packetWriter)
        {
            // Tag 148 comes right after Layer0Elem3Elem4's last ID, 147, and before this field's
            // IDs 149 to 154. Load passes the same tag.
            SaveGeneric(packetWriter, 148, FieldData, 1);
        }

        public override Boolean Load(Stream packetReader, ref short type)
        {
            return LoadGeneric(packetReader, ref type, 148, ref FieldData, 1);
        }

        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();

            // A field that was skipped during decoding is reported only as an Invalid node. No name,
            // value or ID is filled in.
            if (! DataValid)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
            }
            else
            {
                Result.ID = ID;
                Result.Name = "Routing Mechanism";
                Result.Description = "";
                Result.TransportType = DataTransport.TransportTypes.Field;
                Result.Error = Error;
                // Here Value always stays the formatted number and the name goes into
                // ValueDescription. The mask plays no part, unlike in the two Type fields.
                Result.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                Result.ValueDescription = "";
                // An unknown ID, from raw 6 or 7, leaves ValueDescription empty.
                switch(ValueID)
                {
                    case 149:
                        Result.ValueDescription = "Routed to Root Complex";
                        break;
                    case 150:
                        Result.ValueDescription = "Routed by Address";
                        break;
                    case 151:
                        Result.ValueDescription = "Routed by ID";
                        break;
                    case 152:
                        Result.ValueDescription = "Broadcast from Root Complex";
                        break;
                    case 153:
                        Result.ValueDescription = "Local";
                        break;
                    case 154:
                        Result.ValueDescription = "Gathered and routed to Root Complex";
                        break;
                    default:
                        break;
                }
                Result.ChildElems = null;
            }

            return Result;
        }

        public override string GetValue()
        {
            if (DataValid)
            {
                // val stays empty for an unknown ID, which selects the plain number below.
                string val = "";
                switch(ValueID)
                {
                    case 149:
                        val = "Routed to Root Complex";
                        break;
                    case 150:
                        val = "Routed by Address";
                        break;
                    case 151:
                        val = "Routed by ID";
                        break;
                    case 152:
                        val = "Broadcast from Root Complex";
                        break;
                    case 153:
                        val = "Local";
                        break;
                    case 154:
                        val = "Gathered and routed to Root Complex";
                        break;
                    default:
                        break;
                }
                if(val=="")
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                }
                else
                {
                    // A known ID adds its name in parentheses straight after the number, for
                    // example the formatted 1 followed by (Routed by Address). The mask does not
                    // affect this choice.
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)+"("+val+")";
                }
            }
            return null;
        }

        public override string GetValue(ProtocolInterface.DisplayTypes dt)
        {
            if (DataValid)
            {
                // Formats only the raw number in the requested display type and leaves out
                // known-value names.
                return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
            }
            return null;
        }

        public override ProtocolInterface.FieldInformation GetFieldType()
        {
            ProtocolInterface.FieldInformation FieldInfo = new ProtocolInterface.FieldInformation();
            FieldInfo.FieldType = ProtocolInterface.FieldTypes.Unsigned;
            FieldInfo.Variability = ProtocolInterface.FieldVariability.Constant;

            // Length may be longer than three but is never reported as shorter.
            FieldInfo.Length = (ushort)Math.Max(Length,3);
            FieldInfo.MinValue= 0;
            // The cast binds before the subtraction, so (ulong)8 minus 1 gives 7.
            FieldInfo.MaxValue = (ulong)Math.Pow(2,3)-1;
            FieldInfo.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[6];
            // Each entry pairs a raw value with its known-value ID. Raw 0 goes with 149 and so on
            // up to raw 5 with ID 154, the same pairing ExecuteValue produces.
            FieldInfo.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("Routed to Root Complex",0,149,FieldInfo.Length);
            FieldInfo.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("Routed by Address",1,150,FieldInfo.Length);
            FieldInfo.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("Routed by ID",2,151,FieldInfo.Length);
            FieldInfo.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("Broadcast from Root Complex",3,152,FieldInfo.Length);
            FieldInfo.KnownValues[4] = new ProtocolInterface.FieldInformation.KnownValueType("Local",4,153,FieldInfo.Length);
            FieldInfo.KnownValues[5] = new ProtocolInterface.FieldInformation.KnownValueType("Gathered and routed to Root Complex",5,154,FieldInfo.Length);
            FieldInfo.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Decimal};

 
            return FieldInfo;
        }

        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Routing Mechanism",this);
        }

        public override Boolean Search(ProtocolInterface.SearchConditions cond)
        {
            if (!DataValid)
            {
                return false;
            }
            // Only a boxed ulong is compared; any other type of search value returns false at
            // once.
            if (!(cond.Value is ulong))
            {
                return false;
            }

            // The condition's magnitude is multiplied by its sign to give a signed value. For
            // example, Value 3 with Sign -1 gives -3. Because a 3-bit field is never negative, a
            // negative Equal target never matches.
            Int64 ValueToCompare = (Int64)((ulong)cond.Value) * cond.Sign;
            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                    // When the condition names a known-value ID, Equal compares IDs and ignores
                    // the raw value. A mismatch then fails without falling back to the raw
                    // comparison.
                    if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                    {
                        if (cond.ValueID == ValueID)
                        {
                            return true;
                        }
                        break;
                    }
                    if (FieldData == ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.GreaterEqual:
                    // FieldData is promoted to long, so a negative ValueToCompare stays negative.
                    // GreaterEqual holds when the search value is at least FieldData: FieldData 4
                    // matches 4 and 5, but not 3 or -3.
                    if (FieldData <= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Greater:
                    // Greater needs the search value strictly above FieldData. Of 3, 4 and 5,
                    // FieldData 4 matches only 5.
                    if (FieldData < ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.LessEqual:
                    // LessEqual holds when the search value is at most FieldData, so any negative
                    // search value matches a valid field.
                    if (FieldData >= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Less:
                    // Less needs the search value strictly below FieldData, so FieldData 0 matches
                    // no search value of 0 or above.
                    if (FieldData > ValueToCompare)
                    {
                        return true;
                    }
                    break;
            }
            // Search types not listed in the switch, and every failed comparison, give false.
            return false;
        }

        public override byte[] CreateBitStream(byte[] payload)
        {
            if (!DataValid)
            {
                return new byte[0];
            }
            else
            {
                // One byte per position, each 0 or 1, most significant bit first. FieldData 5
                // gives {1, 0, 1}.
                byte[] Result = new byte[Length];
                for(int i = 0;i<Length;i++)
                {
                    Result[i] = (byte)((((FieldData>>(ushort)(Length-i-1))&1)));
                }
                return Result;
            }
        }

        public override byte[] GetMask(byte[] payloadMask)
        {
            if(!DataValid)
            {
                return new byte[0];
            }
            // With no mask set, a zeroed array of Length bytes is returned. Otherwise the stored
            // Mask array itself is returned.
            if(Mask==null)
            {
               return new byte[Length];
            }
            return Mask;
        }

        public override void SetValue(byte[] Data, byte[] mask)
        {
            if(!DataValid)
            {
                return;
            }
            // The value is built in a local and assigned once, so positions missing from a short
            // Data array count as 0. Data {1, 1} with Length 3 gives 110, which is 6.
            uint FieldDataTemp = 0;
            int i;
            // The loop reads at most Length entries and uses only bit 0 of each, so a Data byte of
            // 3 counts as 1.
            for(i = 0;((i<Length) & (i<Data.Length));i++)
            {
                FieldDataTemp |= (uint)((Data[i]&1)<<(Length-i-1));
            }
            FieldData = FieldDataTemp;
            // For a positive Length, i is at most Length, so the mask has Length bytes.
            // SetValueGeneric then receives the caller's mask and the count read.
            Mask = new byte[Math.Max(i,Length)];
            SetValueGeneric(mask,i);
        }

        /// <summary>
        /// A fixed identifier for this field type, also copied into the display record.
        /// </summary>
        public override ulong ID
        {
            get
            {
                return 8473285500738928786ul;
            }
        }
    }
    public class Layer0Elem3Elem6 : Field
    {
        protected uint FieldData = 0;

        public Layer0Elem3Elem6(Variables theVariables) :
            base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
        }

        /// <summary>
        /// Nothing is written to Variables; the decoded value stays in FieldData.
        /// </summary>
        protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
        {
        }

        protected override bool ExecuteConditions(int DataLeft)
        {
            Boolean ret = true;
            // Both tests must hold, Fmt 1 and TypeA 3. Layer0Elem3Elem7 differs only in needing
            // Fmt 3, so the two never apply together.
            ret &= (TheVariables.Fmt == 1);
            ret &= (TheVariables.TypeA == 3);
            return ret;
        }

        protected override string ExecuteCheck(int DataLeft)
        {
            return "";
        }

        /// <summary>
        /// There are no known values, so the ID is always 65535. An Equal search then falls through
        /// to the raw comparison unless the condition names a specific ID.
        /// </summary>
        protected override ushort ExecuteValue(ref string Error, Boolean DisableCheck)
        {

            return VALUEID_UNKNOWN_VALUE;
        }

        protected override int ExecuteLength(int DataLeft, int DataPtr)
        {
            // Three positions, so raw values run from 0 to 7.
            return 3;
        }

        public override Boolean Execute(byte[] Data, byte[] mask, ref int DataPtr, Boolean ignoreBufferUnderrun)
        {
            return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
        }

        public override void Save(Stream packetWriter)
        {
            // Tag 155 follows Layer0Elem3Elem5's last ID, 154. Load passes the same tag.
            SaveGeneric(packetWriter, 155, FieldData, 1);
        }

        public override Boolean Load(Stream packetReader, ref short type)
        {
            return LoadGeneric(packetReader, ref type, 155, ref FieldData, 1);
        }

        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();

            if (! DataValid)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
            }
            else
            {
                Result.ID = ID;
                Result.Name = "Signaling Packet Messages";
                Result.Description = "";
                Result.TransportType = DataTransport.TransportTypes.Field;
                Result.Error = Error;
                Result.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                // ValueDescription stays empty because this field has no known values.
                Result.ValueDescription = "";
                Result.ChildElems = null;
            }

            return Result;
        }

        public override string GetValue()
        {
            if (DataValid)
            {
                string val = "";
                // The switch has only a default, so val stays empty and the method returns the
                // plain formatted number.
                switch(ValueID)
                {
                    default:
                        break;
                }
                if(val=="")
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                }
                else
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)+"("+val+")";
                }
            }
            return null;
        }

        public override string GetValue(ProtocolInterface.DisplayTypes dt)
        {
            if (DataValid)
            {
                // Same number as GetValue, but in the display type the caller names instead of
                // DisplayFormat.
                return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
            }
            return null;
        }

        public override ProtocolInterface.FieldInformation GetFieldType()
        {
            ProtocolInterface.FieldInformation FieldInfo = new ProtocolInterface.FieldInformation();
            FieldInfo.FieldType = ProtocolInterface.FieldTypes.Unsigned;
            FieldInfo.Variability = ProtocolInterface.FieldVariability.Constant;

            FieldInfo.Length = (ushort)Math.Max(Length,3);
            FieldInfo.MinValue= 0;
            FieldInfo.MaxValue = (ulong)Math.Pow(2,3)-1;
            // KnownValues is not assigned here, unlike in Layer0Elem3Elem5.
            FieldInfo.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Decimal};

 
            return FieldInfo;
        }

        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Signaling Packet Messages",this);
        }

        public override Boolean Search(ProtocolInterface.SearchConditions cond)
        {
            if (!DataValid)
            {
                return false;
            }
            if (!(cond.Value is ulong))
            {
                return false;
            }

            // Value 6 with Sign -1 compares as -6, so only LessEqual and Less can match it.
            Int64 ValueToCompare = (Int64)((ulong)cond.Value) * cond.Sign;
            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                    if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                    {
                        if (cond.ValueID == ValueID)
                        {
                            return true;
                        }
                        break;
                    }
                    // Raw Equal compares the uint FieldData with the long target after promotion.
                    // FieldData 6 matches Value 6 with Sign 1.
                    if (FieldData == ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.GreaterEqual:
                    if (FieldData <= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Greater:
                    if (FieldData < ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.LessEqual:
                    if (FieldData >= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Less:
                    if (FieldData > ValueToCompare)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override byte[] CreateBitStream(byte[] payload)
        {
            if (!DataValid)
            {
                return new byte[0];
            }
            else
            {
                byte[] Result = new byte[Length];
                for(int i = 0;i<Length;i++)
                {
                    // FieldData 3 with Length 3 gives {0, 1, 1}.
                    Result[i] = (byte)((((FieldData>>(ushort)(Length-i-1))&1)));
                }
                return Result;
            }
        }

        public override byte[] GetMask(byte[] payloadMask)
        {
            if(!DataValid)
            {
                return new byte[0];
            }
            if(Mask==null)
            {
               // A new zeroed array is created on each call while Mask is null.
               return new byte[Length];
            }
            return Mask;
        }

        public override void SetValue(byte[] Data, byte[] mask)
        {
            if(!DataValid)
            {
                return;
            }
            uint FieldDataTemp = 0;
            int i;
            // Data longer than Length is cut off after Length entries.
            for(i = 0;((i<Length) & (i<Data.Length));i++)
            {
                FieldDataTemp |= (uint)((Data[i]&1)<<(Length-i-1));
            }
            FieldData = FieldDataTemp;
            Mask = new byte[Math.Max(i,Length)];
            SetValueGeneric(mask,i);
        }

        public override ulong ID
        {
            get
            {
                return 8473285500738928793ul;
            }
        }
    }
    public class Layer0Elem3Elem7 : Field
    {
        protected uint FieldData = 0;

        public Layer0Elem3Elem7(Variables theVariables) :
            base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
        }

        /// <summary>
        /// No actions run; unlike Layer0Elem3Elem5, this field leaves Variables unchanged.
        /// </summary>
        protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
        {
        }

        protected override bool ExecuteConditions(int DataLeft)
        {
            Boolean ret = true;
            // Applies only when Fmt and TypeA are both 3. With TypeA 3 and Fmt 1, Layer0Elem3Elem6
            // applies instead, and with Fmt 0 or 2 neither does.
            ret &= (TheVariables.Fmt == 3);
            ret &= (TheVariables.TypeA == 3);
            return ret;
        }

        protected override string ExecuteCheck(int DataLeft)
        {
            return "";
        }

        protected override ushort ExecuteValue(ref string Error, Boolean DisableCheck)
        {

            // With no known values, every raw value from 0 to 7 yields the unknown ID and no error
            // text.
            return VALUEID_UNKNOWN_VALUE;
        }

        protected override int ExecuteLength(int DataLeft, int DataPtr)
        {
            return 3;
        }

        public override Boolean Execute(byte[] Data, byte[] mask, ref int DataPtr, Boolean ignoreBufferUnderrun)
        {
            return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
        }

        public override void Save(Stream packetWriter)
        {
            // Tag 156 is one above Layer0Elem3Elem6's 155, and Load passes the same tag.
            SaveGeneric(packetWriter, 156, FieldData, 1);
        }

        public override Boolean Load(Stream packetReader, ref short type)
        {
            return LoadGeneric(packetReader, ref type, 156, ref FieldData, 1);
        }

        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();

            if (! DataValid)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
            }
            else
            {
                Result.ID = ID;
                Result.Name = "Data Packet Messages";
                Result.Description = "";
                Result.TransportType = DataTransport.TransportTypes.Field;
                Result.Error = Error;
                // Only the formatted number is shown; there is no name to swap in.
                Result.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                Result.ValueDescription = "";
                Result.ChildElems = null;
            }

            return Result;
        }

        public override string GetValue()
        {
            if (DataValid)
            {
                string val = "";
                switch(ValueID)
                {
                    default:
                        break;
                }
                // val is never set, so this branch returns the bare formatted number every time.
                if(val=="")
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                }
                else
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)+"("+val+")";
                }
            }
            return null;
        }

        public override string GetValue(ProtocolInterface.DisplayTypes dt)
        {
            if (DataValid)
            {
                return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
            }
            return null;
        }

        public override ProtocolInterface.FieldInformation GetFieldType()
        {
            ProtocolInterface.FieldInformation FieldInfo = new ProtocolInterface.FieldInformation();
            FieldInfo.FieldType = ProtocolInterface.FieldTypes.Unsigned;
            FieldInfo.Variability = ProtocolInterface.FieldVariability.Constant;

            FieldInfo.Length = (ushort)Math.Max(Length,3);
            FieldInfo.MinValue= 0;
            FieldInfo.MaxValue = (ulong)Math.Pow(2,3)-1;
            FieldInfo.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Decimal};

 
            return FieldInfo;
        }

        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Data Packet Messages",this);
        }

        public override Boolean Search(ProtocolInterface.SearchConditions cond)
        {
            if (!DataValid)
            {
                return false;
            }
            if (!(cond.Value is ulong))
            {
                return false;
            }

            // Sign multiplies the magnitude, so Value 2 with Sign -1 compares against -2, and
            // LessEqual then matches every valid FieldData.
            Int64 ValueToCompare = (Int64)((ulong)cond.Value) * cond.Sign;
            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                    if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                    {
                        if (cond.ValueID == ValueID)
                        {
                            return true;
                        }
                        break;
                    }
                    if (FieldData == ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.GreaterEqual:
                    if (FieldData <= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Greater:
                    if (FieldData < ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.LessEqual:
                    if (FieldData >= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Less:
                    if (FieldData > ValueToCompare)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override byte[] CreateBitStream(byte[] payload)
        {
            if (!DataValid)
            {
                return new byte[0];
            }
            else
            {
                byte[] Result = new byte[Length];
                for(int i = 0;i<Length;i++)
                {
                    // Shifting right by Length-i-1 puts the top bit at index 0. FieldData 6 gives
                    // {1, 1, 0}.
                    Result[i] = (byte)((((FieldData>>(ushort)(Length-i-1))&1)));
                }
                return Result;
            }
        }

        public override byte[] GetMask(byte[] payloadMask)
        {
            if(!DataValid)
            {
                return new byte[0];
            }
            if(Mask==null)
            {
               return new byte[Length];
            }
            return Mask;
        }

        public override void SetValue(byte[] Data, byte[] mask)
        {
            if(!DataValid)
            {
                return;
            }
            uint FieldDataTemp = 0;
            int i;
            // Data longer than Length is cut off. Data {0, 1, 1, 1} with Length 3 gives 011, which
            // is 3.
            for(i = 0;((i<Length) & (i<Data.Length));i++)
            {
                FieldDataTemp |= (uint)((Data[i]&1)<<(Length-i-1));
            }
            FieldData = FieldDataTemp;
            Mask = new byte[Math.Max(i,Length)];
            SetValueGeneric(mask,i);
        }

        public override ulong ID
        {
            get
            {
                return 8473285500738928794ul;
            }
        }
    }
    /// <summary>
    /// One-bit field with no condition and no actions. Its only check is that the bit is 0.
    /// </summary>
    public class Layer0Elem3Elem8 : Field
    {
        protected uint FieldData = 0;

        public Layer0Elem3Elem8(Variables theVariables) :
            base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
        }

        protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
        {
        }

        protected override bool ExecuteConditions(int DataLeft)
        {
            return true;
        }

        protected override string ExecuteCheck(int DataLeft)
        {
            string Error = "";
            // Raw 1 gives the text Reserved not 0 followed by a newline; raw 0 gives an empty
            // string.
            if (FieldData != 0) Error += "Reserved not 0\n";
            return Error;
        }

        protected override ushort ExecuteValue(ref string Error, Boolean DisableCheck)
        {

            return VALUEID_UNKNOWN_VALUE;
        }

        protected override int ExecuteLength(int DataLeft, int DataPtr)
        {
            // One position, so FieldData is 0 or 1, matching the MaxValue of 1 in GetFieldType.
            return 1;
        }

        public override Boolean Execute(byte[] Data, byte[] mask, ref int DataPtr, Boolean ignoreBufferUnderrun)
        {
            return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
        }

        public override void Save(Stream packetWriter)
        {
            // Tag 157 continues after Layer0Elem3Elem7's 156, and Load passes the same tag.
            SaveGeneric(packetWriter, 157, FieldData, 1);
        }

        public override Boolean Load(Stream packetReader, ref short type)
        {
            return LoadGeneric(packetReader, ref type, 157, ref FieldData, 1);
        }

        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();

            if (! DataValid)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
            }
            else
            {
                Result.ID = ID;
                Result.Name = "Reserved";
                Result.Description = "";
                Result.TransportType = DataTransport.TransportTypes.Field;
                Result.Error = Error;
                Result.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                Result.ValueDescription = "";
                Result.ChildElems = null;
            }

            return Result;
        }

        public override string GetValue()
        {
            if (DataValid)
            {
                string val = "";
                switch(ValueID)
                {
                    default:
                        break;
                }
                if(val=="")
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                }
                else
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)+"("+val+")";
                }
            }
            return null;
        }

        public override string GetValue(ProtocolInterface.DisplayTypes dt)
        {
            if (DataValid)
            {
                return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
            }
            return null;
        }

        public override ProtocolInterface.FieldInformation GetFieldType()
        {
            ProtocolInterface.FieldInformation FieldInfo = new ProtocolInterface.FieldInformation();
            FieldInfo.FieldType = ProtocolInterface.FieldTypes.Unsigned;
            FieldInfo.Variability = ProtocolInterface.FieldVariability.Constant;

            FieldInfo.Length = (ushort)Math.Max(Length,1);
            FieldInfo.MinValue= 0;
            // 2 to the first minus 1 gives a maximum of 1.
            FieldInfo.MaxValue = (ulong)Math.Pow(2,1)-1;
            FieldInfo.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Decimal};

 
            return FieldInfo;
        }

        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Reserved",this);
        }

        public override Boolean Search(ProtocolInterface.SearchConditions cond)
        {
            if (!DataValid)
            {
                return false;
            }
            if (!(cond.Value is ulong))
            {
                return false;
            }

            // For this one-bit field, GreaterEqual with search value 1 matches both 0 and 1, while
            // Greater with 1 matches only 0.
            Int64 ValueToCompare = (Int64)((ulong)cond.Value) * cond.Sign;
            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                    if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                    {
                        if (cond.ValueID == ValueID)
                        {
                            return true;
                        }
                        break;
                    }
                    if (FieldData == ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.GreaterEqual:
                    if (FieldData <= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Greater:
                    if (FieldData < ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.LessEqual:
                    if (FieldData >= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Less:
                    if (FieldData > ValueToCompare)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override byte[] CreateBitStream(byte[] payload)
        {
            if (!DataValid)
            {
                return new byte[0];
            }
            else
            {
                byte[] Result = new byte[Length];
                for(int i = 0;i<Length;i++)
                {
                    // With Length 1, the result is a single byte equal to FieldData.
                    Result[i] = (byte)((((FieldData>>(ushort)(Length-i-1))&1)));
                }
                return Result;
            }
        }

        public override byte[] GetMask(byte[] payloadMask)
        {
            if(!DataValid)
            {
                return new byte[0];
            }
            if(Mask==null)
            {
               return new byte[Length];
            }
            return Mask;
        }

        public override void SetValue(byte[] Data, byte[] mask)
        {
            if(!DataValid)
            {
                return;
            }
            uint FieldDataTemp = 0;
            int i;
            // With Length 1 only Data[0] is read. An empty Data array leaves FieldData 0 and i 0.
            for(i = 0;((i<Length) & (i<Data.Length));i++)
            {
                FieldDataTemp |= (uint)((Data[i]&1)<<(Length-i-1));
            }
            FieldData = FieldDataTemp;
            Mask = new byte[Math.Max(i,Length)];
            SetValueGeneric(mask,i);
        }

        public override ulong ID
        {
            get
            {
                return 8473285500738928795ul;
            }
        }
    }
    /// <summary>
    /// Three-bit field with no condition, no actions, no checks and no known values.
    /// </summary>
    public class Layer0Elem3Elem9 : Field
    {
        protected uint FieldData = 0;

        public Layer0Elem3Elem9(Variables theVariables) :
            base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
        }

        protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
        {
        }

        protected override bool ExecuteConditions(int DataLeft)
        {
            // No condition, so the field applies whatever TypeA and Fmt hold.
            return true;
        }

        protected override string ExecuteCheck(int DataLeft)
        {
            return "";
        }

        protected override ushort ExecuteValue(ref string Error, Boolean DisableCheck)
        {

            return VALUEID_UNKNOWN_VALUE;
        }

        protected override int ExecuteLength(int DataLeft, int DataPtr)
        {
            // Three positions, so raw values run from 0 to 7.
            return 3;
        }

        public override Boolean Execute(byte[] Data, byte[] mask, ref int DataPtr, Boolean ignoreBufferUnderrun)
        {
            return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
        }

        public override void Save(Stream packetWriter)
        {
            // Tag 158 is the highest in the run that starts at 129 in Layer0Elem3Elem3. Load
            // passes the same tag.
            SaveGeneric(packetWriter, 158, FieldData, 1);
        }

        public override Boolean Load(Stream packetReader, ref short type)
        {
            return LoadGeneric(packetReader, ref type, 158, ref FieldData, 1);
        }

        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();

            if (! DataValid)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
            }
            else
            {
                Result.ID = ID;
                Result.Name = "Traffic Class";
                Result.Description = "";
                Result.TransportType = DataTransport.TransportTypes.Field;
                Result.Error = Error;
                Result.Value = GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                Result.ValueDescription = "";
                Result.ChildElems = null;
            }

            return Result;
        }

        public override string GetValue()
        {
            if (DataValid)
            {
                string val = "";
                switch(ValueID)
                {
                    default:
                        break;
                }
                // As in the other fields without known values, val is never set and the number is
                // returned as is.
                if(val=="")
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat);
                }
                else
                {
                    return GlobalFunctions.StringFromField(FieldData,Length,Mask,DisplayFormat)+"("+val+")";
                }
            }
            return null;
        }

        public override string GetValue(ProtocolInterface.DisplayTypes dt)
        {
            if (DataValid)
            {
                return GlobalFunctions.StringFromField(FieldData,Length,Mask,dt);
            }
            return null;
        }

        public override ProtocolInterface.FieldInformation GetFieldType()
        {
            ProtocolInterface.FieldInformation FieldInfo = new ProtocolInterface.FieldInformation();
            FieldInfo.FieldType = ProtocolInterface.FieldTypes.Unsigned;
            FieldInfo.Variability = ProtocolInterface.FieldVariability.Constant;

            FieldInfo.Length = (ushort)Math.Max(Length,3);
            FieldInfo.MinValue= 0;
            FieldInfo.MaxValue = (ulong)Math.Pow(2,3)-1;
            FieldInfo.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] {ProtocolInterface.DisplayTypes.Binary,ProtocolInterface.DisplayTypes.Hex,ProtocolInterface.DisplayTypes.Decimal};

 
            return FieldInfo;
        }

        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Traffic Class",this);
        }

        public override Boolean Search(ProtocolInterface.SearchConditions cond)
        {
            if (!DataValid)
            {
                return false;
            }
            if (!(cond.Value is ulong))
            {
                return false;
            }

            // For FieldData 7 with search value 7, Equal, GreaterEqual and LessEqual match, while
            // Greater and Less do not.
            Int64 ValueToCompare = (Int64)((ulong)cond.Value) * cond.Sign;
            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                    if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                    {
                        if (cond.ValueID == ValueID)
                        {
                            return true;
                        }
                        break;
                    }
                    if (FieldData == ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.GreaterEqual:
                    if (FieldData <= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Greater:
                    if (FieldData < ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.LessEqual:
                    if (FieldData >= ValueToCompare)
                    {
                        return true;
                    }
                    break;
                case ProtocolInterface.SearchType.Less:
                    if (FieldData > ValueToCompare)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override byte[] CreateBitStream(byte[] payload)
        {
            if (!DataValid)
            {
                return new byte[0];
            }
            else
            {
                byte[] Result = new byte[Length];
                for(int i = 0;i<Length;i++)
                {
                    // FieldData 4 gives {1, 0, 0}.
                    Result[i] = (byte)((((FieldData>>(ushort)(Length-i-1))&1)));
                }
                return Result;
            }
        }

        public override byte[] GetMask(byte[] payloadMask)
        {
            if(!DataValid)
            {
                return new byte[0];
            }
            if(Mask==null)
            {
               return new byte[Length];
            }
            return Mask;
        }

        public override void SetValue(byte[] Data, byte[] mask)
        {
            if(!DataValid)
            {
                return;
            }
            uint FieldDataTemp = 0;
            int i;
            for(i = 0;((i<Length) & (i<Data.Length));i++)
            {
                FieldDataTemp |= (uint)((Data[i]&1)<<(Length-i-1));
            }
            FieldData = FieldDataTemp;
            // A new mask array is made on each call, so an earlier Mask array is replaced rather
            // than changed.
            Mask = new byte[Math.Max(i,Length)];
            SetValueGeneric(mask,i);
        }

        public override ulong ID
        {
            get
            {
                return 8473285500738928796ul;
            }
        }
    }
}
