/*
 * Decodes three header fields from input that holds one bit per byte: a 16-bit sequence number, a
 * 1-bit reserved flag and a 2-bit Fmt. Each field can read, check, save and load, display, search
 * and re-encode its value. The fields pass data to one another only through the shared Variables
 * object. The sequence number records LCRCBegin, and Fmt sets PacketType and Fmt. The Value
 * classes are static matchers. The Fmt matchers map raw values 0 to 3 to ValueIDs 125 to 128,
 * which the display and field-type members turn into header-format text. The Layer0Elem3Elem3
 * matchers test a raw value together with the Fmt stored earlier, and two of them increment
 * statistics counters when they match.
 */
using System;
using System.IO;
using Agilent.BRARENIA.Serial_Protocol_Protocol_Classes;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	//Sequence Number
        public class Layer0Elem3Elem0 : Field
        {
            /// <summary>
            /// FieldData is a uint holding the 16-bit number. Save and Load move 2 bytes of it
            /// under tag 122.
            /// </summary>
            protected uint FieldData = 0;
            public Layer0Elem3Elem0(Variables theVariables) : base(theVariables)
            {
                DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
            }

            protected override void ExecuteActions(byte[] Data, ref Int32 DataPtr, Int32 DataLeft)
            {
                                            // Records DataPtr - 16, an offset equal to this
                                            // field's 16-bit length, in TheVariables.LCRCBegin so
                                            // that a later field can read it.
                                            TheVariables.LCRCBegin = DataPtr - 16;
            }

            protected override bool ExecuteConditions(Int32 DataLeft)
            {
                return true;
            }

            protected override string ExecuteCheck(Int32 DataLeft)
            {
                // Every sequence value passes; this field adds no error text.
                return "";
            }

            protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
            {
//Make any checks and create error messages.
//Return 0xffff on an error!
                return VALUEID_UNKNOWN_VALUE;
            }

            protected override Int32 ExecuteLength(Int32 DataLeft, Int32 DataPtr)
            {
                // A fixed 16 bits is consumed whatever DataLeft holds.
                return 16;
            }

            public override bool Execute(byte[] Data, byte[] mask, ref Int32 DataPtr, bool ignoreBufferUnderrun)
            {
                // Reading, checking and naming are left to ExecuteMain, which receives FieldData
                // by reference so that the decoded bits land in this field.
                return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
            }

            public override void Save(System.IO.Stream packetWriter)
            {
                SaveGeneric(packetWriter, 122, FieldData, 2);
            }

            public override bool Load(System.IO.Stream packetReader, ref short type)
            {
                // Tag and byte count must match Save, or the stored value cannot be read back.
                return LoadGeneric(packetReader, ref type, 122, ref FieldData, 2);
            }

            public override DataTransport GetVisual()
            {
                // Undecoded data gives a transport marked Invalid with no other members set.
                // Otherwise the value is rendered in DisplayFormat, Hex by default, with an empty
                // description.
                DataTransport RetVal = new DataTransport();

                if (DataValid == false)
                {
                    RetVal.TransportType = DataTransport.TransportTypes.Invalid;
                    return RetVal;
                }

                RetVal.ID = ID;
                RetVal.Name = "Sequence Number";
                RetVal.Description = "";
                RetVal.TransportType = DataTransport.TransportTypes.Field;
                RetVal.Error = Error;
                RetVal.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
                RetVal.ValueDescription = "";
                RetVal.ChildElems = null;
                return RetVal;
            }

            public override string GetValue()
            {
                // Null, not an empty string, signals that nothing was decoded.
                if (DataValid == false)
                {
                    return null;
                }

                string ValueDescription = "";
                
                if (ValueDescription != "")
                {
                    return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + ValueDescription + ")";
                }

                return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
            }

            public override string GetValue(ProtocolInterface.DisplayTypes dt)
            {
                if (DataValid == false)
                {
                    return null;
                }

                // Renders in the caller's format instead of DisplayFormat, still passing Mask.
                return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
            }

            public override ProtocolInterface.FieldInformation GetFieldType()
            {
                // The range is reported as 0 to 65535 (2^16 - 1), unlike the CRC field's signed
                // bounds, and Length is reported as at least 16.
                return new ProtocolInterface.FieldInformation
                {
                    FieldType = ProtocolInterface.FieldTypes.Unsigned,
                    Variability = ProtocolInterface.FieldVariability.Constant,
                    Length = Math.Max((ushort)Length, (ushort)16),
                    MinValue = 0,
                    MaxValue = (System.UInt64)(Math.Pow(2, 16 - 0) - 1),
                    SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Binary }
                };
            }

            public override void FillElementList(ObjectHashTable ElementList)
            {
                // Registers this field under the name Sequence Number in the caller's element
                // table.
                ElementList.Add("Sequence Number", this);
            }

            public override bool Search(ProtocolInterface.SearchConditions cond)
            {
                if (DataValid == false)
                {
                    return false;
                }

                // Only a UInt64 condition value can match. Any other type returns false before any
                // comparison.
                if ((cond.Value is UInt64) == false)
                {
                    return false;
                }


                // The search value arrives unsigned with a separate sign, as in the other fields.
                long val = (long)(System.UInt64)cond.Value * cond.Sign;
                // Each comparison promotes the uint FieldData to long, so a negated value compares
                // as signed. Value 5 with Sign -1 gives -5, and FieldData 3 then matches Greater
                // and GreaterEqual but never Equal, Less or LessEqual.
                switch (cond.Type)
                {
                    case ProtocolInterface.SearchType.Equal:
                        // An Equal search with a named ValueID compares IDs only and ignores the
                        // number.
                        if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                        {
                            if (cond.ValueID == ValueID)
                            {
                                return true;
                            }
                        }
                        else
                        {
                                        if (FieldData == val)
                            {
                                return true;
                            }
                        }
                        break;
                    case ProtocolInterface.SearchType.LessEqual:
                                        if (FieldData <= val)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.Less:
                                        if (FieldData < val)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.GreaterEqual:
                                        if (FieldData >= val)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.Greater:
                                        if (FieldData > val)
                        {
                            return true;
                        }
                        break;
                }

                return false;
            }
            public override byte[] CreateBitStream(byte[] payload)
            {
                if (DataValid == false)
                {
                    return new byte[0];
                }

                // The output is Length bytes, each 0 or 1, most significant first, so a sequence
                // value of 0x0005 ends with 0,1,0,1.
                byte[] Data = new byte[Length];
                for (int i = 0; i < Length; i++)
                {
                    Data[i] = Convert.ToByte((FieldData >> (Length - i - 1)) & (1));
                }
                return Data;
            }

            public override byte[] GetMask(byte[] payloadMask)
            {
                if (DataValid == false)
                {
                    return new byte[0];
                }

                // Without a stored Mask, the caller gets a new all-zero array of Length bytes.
                // With one, it gets the stored array itself.
                if (Mask == null)
                {
                    return new byte[Length];
                }
                else
                {
                    return Mask;
                }
            }

            public override void SetValue(byte[] Data, byte[] mask)
            {
                if (DataValid == false)
                {
                    return;
                }

                FieldData = 0;

                int i = 0;
                // The cast keeps the shift unsigned. A Data shorter than Length fills only the top
                // bits: {1,1} with Length 16 gives 0xC000.
                for (; (i < Length) & (i < Data.Length); i++)
                {
                    FieldData |= ((uint)(Data[i] & 1) << (Length - i - 1));
                }

                // Because i stops at Length, the new Mask always has Length bytes.
                Mask = new byte[Math.Max(i, Length)];
                SetValueGeneric(mask, i);
            }

            public override UInt64 ID
            {
                get
                {
                    return 8473285500738928761;
                }
            }
        }

        //Reserved
        public class Layer0Elem3Elem1 : Field
        {
            /// <summary>
            /// FieldData holds the single reserved bit. Save and Load keep it in one byte.
            /// </summary>
            protected uint FieldData = 0;
            public Layer0Elem3Elem1(Variables theVariables) : base(theVariables)
            {
                DisplayFormat = ProtocolInterface.DisplayTypes.Binary;
            }

            /// <summary>
            /// The reserved bit sets no shared state.
            /// </summary>
            protected override void ExecuteActions(byte[] Data, ref Int32 DataPtr, Int32 DataLeft)
            {
            }

            protected override bool ExecuteConditions(Int32 DataLeft)
            {
                return true;
            }

            protected override string ExecuteCheck(Int32 DataLeft)
            {
                string Error = "";
                                // Any non-zero value, which for one bit means 1, adds the error
                                // line. The field is still decoded and shown.
                                if (FieldData != 0)
                {
                    Error += "Reserved not 0\n";
                }

                return Error;
            }

            protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
            {
//Make any checks and create error messages.
//Return 0xffff on an error!
                return VALUEID_UNKNOWN_VALUE;
            }

            protected override Int32 ExecuteLength(Int32 DataLeft, Int32 DataPtr)
            {
                // A single bit is consumed.
                return 1;
            }

            public override bool Execute(byte[] Data, byte[] mask, ref Int32 DataPtr, bool ignoreBufferUnderrun)
            {
                return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
            }

            public override void Save(System.IO.Stream packetWriter)
            {
                // Tag 123; the value takes one byte.
                SaveGeneric(packetWriter, 123, FieldData, 1);
            }

            public override bool Load(System.IO.Stream packetReader, ref short type)
            {
                // Loading under tag 123 must mirror the Save above.
                return LoadGeneric(packetReader, ref type, 123, ref FieldData, 1);
            }

            public override DataTransport GetVisual()
            {
                // Shown in Binary by default, so a set bit appears as 1 together with the error
                // text.
                DataTransport RetVal = new DataTransport();

                if (DataValid == false)
                {
                    RetVal.TransportType = DataTransport.TransportTypes.Invalid;
                    return RetVal;
                }

                RetVal.ID = ID;
                RetVal.Name = "Reserved";
                RetVal.Description = "";
                RetVal.TransportType = DataTransport.TransportTypes.Field;
                RetVal.Error = Error;
                RetVal.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
                RetVal.ValueDescription = "";
                RetVal.ChildElems = null;
                return RetVal;
            }

            public override string GetValue()
            {
                if (DataValid == false)
                {
                    return null;
                }

                string ValueDescription = "";
                
                if (ValueDescription != "")
                {
                    return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + ValueDescription + ")";
                }

                return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
            }

            public override string GetValue(ProtocolInterface.DisplayTypes dt)
            {
                if (DataValid == false)
                {
                    return null;
                }

                return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
            }

            public override ProtocolInterface.FieldInformation GetFieldType()
            {
                // The range is reported as 0 to 1, and Length as at least 1.
                return new ProtocolInterface.FieldInformation
                {
                    FieldType = ProtocolInterface.FieldTypes.Unsigned,
                    Variability = ProtocolInterface.FieldVariability.Constant,
                    Length = Math.Max((ushort)Length, (ushort)1),
                    MinValue = 0,
                    MaxValue = (System.UInt64)(Math.Pow(2, 1 - 0) - 1),
                    SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Binary }
                };
            }

            public override void FillElementList(ObjectHashTable ElementList)
            {
                // Registers this field under the name Reserved in the caller's element table.
                ElementList.Add("Reserved", this);
            }

            public override bool Search(ProtocolInterface.SearchConditions cond)
            {
                if (DataValid == false)
                {
                    return false;
                }

                if ((cond.Value is UInt64) == false)
                {
                    return false;
                }

                // Same sign rule as the other fields. Value 1 with Sign 1 and FieldData 1 matches
                // Equal, LessEqual and GreaterEqual.
                Int64 lCondValue = (System.Int64)(System.UInt64)cond.Value * cond.Sign;

                switch (cond.Type)
                {
                    case ProtocolInterface.SearchType.Equal:
                        if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                        {
                            if (cond.ValueID == ValueID)
                            {
                                return true;
                            }
                        }
                        else
                        {
                                        if (FieldData == lCondValue)
                            {
                                return true;
                            }
                        }
                        break;
                    case ProtocolInterface.SearchType.LessEqual:
                                        if (FieldData <= lCondValue)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.Less:
                                        if (FieldData < lCondValue)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.GreaterEqual:
                                        if (FieldData >= lCondValue)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.Greater:
                                        if (FieldData > lCondValue)
                        {
                            return true;
                        }
                        break;
                }

                return false;
            }
            public override byte[] CreateBitStream(byte[] payload)
            {
                if (DataValid == false)
                {
                    return new byte[0];
                }

                // With Length 1, the stream is a single byte holding the bit.
                byte[] Data = new byte[Length];
                for (int i = 0; i < Length; i++)
                {
                    Data[i] = Convert.ToByte((FieldData >> (Length - i - 1)) & (1));
                }
                return Data;
            }

            public override byte[] GetMask(byte[] payloadMask)
            {
                if (DataValid == false)
                {
                    return new byte[0];
                }

                if (Mask == null)
                {
                    return new byte[Length];
                }
                else
                {
                    return Mask;
                }
            }

            public override void SetValue(byte[] Data, byte[] mask)
            {
                if (DataValid == false)
                {
                    return;
                }

                FieldData = 0;

                int i = 0;
                // With Length 1, only the low bit of Data[0] counts. An empty Data leaves
                // FieldData at 0 and i at 0, and the Mask still gets one byte.
                for (; (i < Length) & (i < Data.Length); i++)
                {
                    FieldData |= ((uint)(Data[i] & 1) << (Length - i - 1));
                }

                Mask = new byte[Math.Max(i, Length)];
                SetValueGeneric(mask, i);
            }

            public override UInt64 ID
            {
                get
                {
                    return 8473285500738928762;
                }
            }
        }

        //Value1
        public class Layer0Elem3Elem2Value1
        {
            /// <summary>
            /// Matches only raw value 0, which Layer0Elem3Elem2.ExecuteValue maps to ValueID 125.
            /// </summary>
            public static bool Check(uint Value, Variables TheVariables)
            {
                return Value == 0;
            }
        }

        //Value2
        public class Layer0Elem3Elem2Value2
        {
            /// <summary>
            /// Matches only raw value 1, mapped to ValueID 126.
            /// </summary>
            public static bool Check(uint Value, Variables TheVariables)
            {
                return Value == 1;
            }
        }

        //Value3
        public class Layer0Elem3Elem2Value3
        {
            /// <summary>
            /// Matches only raw value 2, mapped to ValueID 127.
            /// </summary>
            public static bool Check(uint Value, Variables TheVariables)
            {
                return Value == 2;
            }
        }

        //Value4
        public class Layer0Elem3Elem2Value4
        {
            /// <summary>
            /// Matches only raw value 3, mapped to ValueID 128.
            /// </summary>
            public static bool Check(uint Value, Variables TheVariables)
            {
                return Value == 3;
            }
        }

        //Fmt
        public class Layer0Elem3Elem2 : Field
        {
            /// <summary>
            /// FieldData holds the 2-bit Fmt value. Its ValueID comes from the four matchers above.
            /// </summary>
            protected uint FieldData = 0;
            public Layer0Elem3Elem2(Variables theVariables) : base(theVariables)
            {
                DisplayFormat = ProtocolInterface.DisplayTypes.Binary;
            }

            protected override void ExecuteActions(byte[] Data, ref Int32 DataPtr, Int32 DataLeft)
            {
                                            // Every decoded Fmt sets TheVariables.PacketType to 8
                                            // and publishes its raw value as TheVariables.Fmt. The
                                            // Layer0Elem3Elem3 matchers read whatever Fmt holds
                                            // when they run, so this field must be decoded before
                                            // them.
                                            TheVariables.PacketType = 8;
                            TheVariables.Fmt = FieldData;
            }

            protected override bool ExecuteConditions(Int32 DataLeft)
            {
                return true;
            }

            protected override string ExecuteCheck(Int32 DataLeft)
            {
                return "";
            }

            /// <summary>
            /// The matchers are tried in order and the first match decides: 0 gives 125, 1 gives
            /// 126, 2 gives 127 and 3 gives 128. Two bits cover exactly 0 to 3, so "Invalid Value"
            /// can arise only for a larger value, such as one loaded from the stored byte. It is
            /// added only when DisableCheck is false, and the result is then VALUEID_UNKNOWN_VALUE.
            /// </summary>
            protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
            {
//Make any checks and create error messages.
//Return 0xffff on an error!
                if (Layer0Elem3Elem2Value1.Check(FieldData, TheVariables) == true)
                {
                    return 125;
                }
                if (Layer0Elem3Elem2Value2.Check(FieldData, TheVariables) == true)
                {
                    return 126;
                }
                if (Layer0Elem3Elem2Value3.Check(FieldData, TheVariables) == true)
                {
                    return 127;
                }
                if (Layer0Elem3Elem2Value4.Check(FieldData, TheVariables) == true)
                {
                    return 128;
                }
                
                if (DisableCheck == false)
                {
                    Error += "Invalid Value";
                }

                return VALUEID_UNKNOWN_VALUE;
            }

            protected override Int32 ExecuteLength(Int32 DataLeft, Int32 DataPtr)
            {
                // Two bits are consumed.
                return 2;
            }

            public override bool Execute(byte[] Data, byte[] mask, ref Int32 DataPtr, bool ignoreBufferUnderrun)
            {
                return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
            }

            public override void Save(System.IO.Stream packetWriter)
            {
                // Tag 124; the value takes one byte, which is enough for 2 bits.
                SaveGeneric(packetWriter, 124, FieldData, 1);
            }

            public override bool Load(System.IO.Stream packetReader, ref short type)
            {
                // Loads one byte under tag 124, matching Save. Nothing limits the loaded value to
                // 2 bits.
                return LoadGeneric(packetReader, ref type, 124, ref FieldData, 1);
            }

            public override DataTransport GetVisual()
            {
                DataTransport RetVal = new DataTransport();

                if (DataValid == false)
                {
                    RetVal.TransportType = DataTransport.TransportTypes.Invalid;
                    return RetVal;
                }

                RetVal.ID = ID;
                RetVal.Name = "Fmt";
                RetVal.Description = "";
                RetVal.TransportType = DataTransport.TransportTypes.Field;
                RetVal.Error = Error;
                RetVal.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
                RetVal.ValueDescription = "";

                // ValueID picks the header-format text. An unknown ID leaves ValueDescription
                // empty.
                switch (ValueID)
                        {
                            case 125:
                RetVal.ValueDescription = "3DW header, no data";
                break;                    
                		case 126:
                RetVal.ValueDescription = "4DW header, no data";
                break;                    
                		case 127:
                RetVal.ValueDescription = "3DW header, with data";
                break;                    
                		case 128:
                RetVal.ValueDescription = "4DW header, with data";
                break;                                }
                // Unmasked stays true only when Mask is null or every mask byte is 0. In that case
                // a known ValueID replaces the bit string with the text, so FieldData 2 shows "3DW
                // header, with data". Any non-zero mask byte keeps the raw bits.
                bool Unmasked = true;
                if (Mask != null)
                {
                    for (int i = 0; i < Mask.Length; i++)
                    {
                        Unmasked &= Mask[i] == 0;
                    }
                }

                if ((Unmasked == true) && (ValueID != VALUEID_UNKNOWN_VALUE))
                {
                    RetVal.Value = RetVal.ValueDescription;
                }
                    // ValueDescription is cleared in every case, so the text reaches the caller
                    // only through Value.
                    RetVal.ValueDescription = "";

                RetVal.ChildElems = null;
                return RetVal;
            }

            public override string GetValue()
            {
                if (DataValid == false)
                {
                    return null;
                }

                                // Uses the same mask rule as GetVisual: the text is returned when
                                // the field is unmasked and its ValueID is known. Otherwise the
                                // bit string is returned in DisplayFormat, Binary by default, so
                                // FieldData 1 under a mask gives its bits rather than "4DW header,
                                // no data".
                                bool Unmasked = true;
                if (Mask != null)
                {
                    for (int i = 0; i < Mask.Length; i++)
                    {
                        Unmasked &= Mask[i] == 0;
                    }
                }

                if ((Unmasked == true) && (ValueID != VALUEID_UNKNOWN_VALUE))
                {
                    switch (ValueID)
                        {
                            case 125:
                return "3DW header, no data";               
                		case 126:
                return "4DW header, no data";               
                		case 127:
                return "3DW header, with data";               
                		case 128:
                return "4DW header, with data";               }
                }
                
                return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
            }

            public override string GetValue(ProtocolInterface.DisplayTypes dt)
            {
                if (DataValid == false)
                {
                    return null;
                }

                // Always returns the formatted number, never the header text.
                return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
            }

            public override ProtocolInterface.FieldInformation GetFieldType()
            {
                // lLength is worked out once and passed to each KnownValueType. Each entry pairs a
                // text, a raw value and the ValueID that ExecuteValue gives for that value.
                ushort lLength = Math.Max((ushort)Length, (ushort)2);

                return new ProtocolInterface.FieldInformation
                {
                    FieldType = ProtocolInterface.FieldTypes.Unsigned,
                    Variability = ProtocolInterface.FieldVariability.Constant,
                    Length = lLength,
                    MinValue = 0,
                    MaxValue = (System.UInt64)(Math.Pow(2, 2 - 0) - 1),
                    KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[] { new ProtocolInterface.FieldInformation.KnownValueType("3DW header, no data", 0,125, lLength), new ProtocolInterface.FieldInformation.KnownValueType("4DW header, no data", 1,126, lLength), new ProtocolInterface.FieldInformation.KnownValueType("3DW header, with data", 2,127, lLength), new ProtocolInterface.FieldInformation.KnownValueType("4DW header, with data", 3,128, lLength) },
                    SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Hex , ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Binary }
                };
            }

            public override void FillElementList(ObjectHashTable ElementList)
            {
                // Registers this field under the name Fmt in the caller's element table.
                ElementList.Add("Fmt", this);
            }

            public override bool Search(ProtocolInterface.SearchConditions cond)
            {
                if (DataValid == false)
                {
                    return false;
                }

                if ((cond.Value is UInt64) == false)
                {
                    return false;
                }

                // Value 3 with Sign 1 matches Equal when FieldData is 3. A search for ValueID 128
                // compares IDs instead.
                Int64 lCondValue = (System.Int64)(System.UInt64)cond.Value * cond.Sign;

                switch (cond.Type)
                {
                    case ProtocolInterface.SearchType.Equal:
                        if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                        {
                            if (cond.ValueID == ValueID)
                            {
                                return true;
                            }
                        }
                        else
                        {
                                        if (FieldData == lCondValue)
                            {
                                return true;
                            }
                        }
                        break;
                    case ProtocolInterface.SearchType.LessEqual:
                                        if (FieldData <= lCondValue)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.Less:
                                        if (FieldData < lCondValue)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.GreaterEqual:
                                        if (FieldData >= lCondValue)
                        {
                            return true;
                        }
                        break;
                    case ProtocolInterface.SearchType.Greater:
                                        if (FieldData > lCondValue)
                        {
                            return true;
                        }
                        break;
                }

                return false;
            }
            public override byte[] CreateBitStream(byte[] payload)
            {
                if (DataValid == false)
                {
                    return new byte[0];
                }

                // FieldData 2 with Length 2 gives {1, 0}.
                byte[] Data = new byte[Length];
                for (int i = 0; i < Length; i++)
                {
                    Data[i] = Convert.ToByte((FieldData >> (Length - i - 1)) & (1));
                }
                return Data;
            }

            public override byte[] GetMask(byte[] payloadMask)
            {
                if (DataValid == false)
                {
                    return new byte[0];
                }

                // Without a stored Mask, a two-byte zero array is returned, which the display
                // rules treat as unmasked.
                if (Mask == null)
                {
                    return new byte[Length];
                }
                else
                {
                    return Mask;
                }
            }

            public override void SetValue(byte[] Data, byte[] mask)
            {
                if (DataValid == false)
                {
                    return;
                }

                FieldData = 0;

                int i = 0;
                // Data {1,1} gives FieldData 3. Data {1} gives 2, because the missing low bit
                // stays 0.
                for (; (i < Length) & (i < Data.Length); i++)
                {
                    FieldData |= ((uint)(Data[i] & 1) << (Length - i - 1));
                }

                Mask = new byte[Math.Max(i, Length)];
                // The caller's mask, set through SetValueGeneric, decides afterwards whether
                // GetValue and GetVisual show text or bits.
                SetValueGeneric(mask, i);
            }

            public override UInt64 ID
            {
                get
                {
                    return 8473285500738928763;
                }
            }
        }

        public class Layer0Elem3Elem3Value1
        {
            public static bool Check(uint Value, Variables TheVariables)
            {
                                // True only for raw value 2 while TheVariables.Fmt is 1. Each true
                                // result increments the "Msg" counter in Statistics, so every
                                // matching call adds one more count.
                                bool Result = ((Value == 2) && (TheVariables.Fmt == 1));
                if (Result == true) Statistics.Increase("Msg");
                return Result;
                            }
        }
        public class Layer0Elem3Elem3Value2
        {
            public static bool Check(uint Value, Variables TheVariables)
            {
                                // True only for raw value 2 while TheVariables.Fmt is 3. Each
                                // match increments the "MsgD" counter.
                                bool Result = ((Value == 2) && (TheVariables.Fmt == 3));
                if (Result == true) Statistics.Increase("MsgD");
                return Result;
                            }
        }
        public class Layer0Elem3Elem3Value3
        {
            public static bool Check(uint Value, Variables TheVariables)
            {
                // True only for raw value 3 while TheVariables.Fmt is 1. No counter is touched.
                return ((Value == 3) && (TheVariables.Fmt == 1));
            }
        }
        public class Layer0Elem3Elem3Value4
        {
            public static bool Check(uint Value, Variables TheVariables)
            {
                // True only for raw value 3 while TheVariables.Fmt is 3. No counter is touched.
                return ((Value == 3) && (TheVariables.Fmt == 3));
            }
        }
}
