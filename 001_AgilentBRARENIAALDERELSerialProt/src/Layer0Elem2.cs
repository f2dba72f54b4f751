/*
 * Checks a packet's 16-bit CRC field and defines a group that runs five child elements in order.
 * The input holds one bit per byte. The CRC field packs the bits from TheVariables.CRCBegin up to
 * 16 positions before DataPtr into bytes. It passes them to CRC32.IGComputeCRC and stores the
 * result in TheVariables.CRC, which ExecuteCheck then compares with the 16 bits read. The same
 * field can turn its value back into a bit stream, take a new value from one, save and load
 * itself, and answer searches. The group runs its children only when TheVariables.isDLLP is set,
 * and stops at the first child whose Execute returns true.
 */
using System;
using System.IO;
using Agilent.BRARENIA.Serial_Protocol_Protocol_Classes;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	//CRC
        public class Layer0Elem2Elem4 : Field
        {
            /// <summary>
            /// FieldData holds the 16-bit CRC read from the packet. It is an Int32, so Save and
            /// Load move 4 bytes of it under tag 120.
            /// </summary>
            protected Int32 FieldData = 0;
            public Layer0Elem2Elem4(Variables theVariables) : base(theVariables)
            {
                DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
            }

            protected override void ExecuteActions(byte[] Data, ref Int32 DataPtr, Int32 DataLeft)
            {
                                            // Each Data entry carries one bit, so the range is
                                            // packed eight bits to a byte, rounding up: 20 bits
                                            // gives Math.Ceiling(20 / 8.0) = 3 bytes. CRCBegin
                                            // must not lie past DataPtr - 16, or the array length
                                            // goes negative.
                                            byte[] lCRC = new byte[Convert.ToInt32(Math.Ceiling((DataPtr - 16 - TheVariables.CRCBegin) / 8.0f))];
                int lCRCPtr = 0;
                int lBitInByte = 0;

                for (int i = TheVariables.CRCBegin; i < DataPtr - 16; i++)
                {
                    // Bits enter most significant first: the current byte shifts left and the next
                    // entry is added, which assumes each Data entry is 0 or 1. When the count is
                    // not a multiple of 8, the last byte keeps its bits right-aligned. For
                    // example, 20 bits leave 4 bits in the low half of lCRC[2].
                    lCRC[lCRCPtr] <<= 1;
                    lCRC[lCRCPtr] += Data[i];
                    lBitInByte++;
                    if (lBitInByte == 8)
                    {
                        lBitInByte = 0;
                        lCRCPtr++;
                    }
                }

                // The packed bytes and their count go to CRC32.IGComputeCRC with width 16 and the
                // constant 0x100B. The result is cut to ushort and kept in TheVariables.CRC for
                // ExecuteCheck.
                TheVariables.CRC = (ushort)CRC32.IGComputeCRC(16, 0x100B, Convert.ToUInt32(lCRC.Length), lCRC);
            }

            protected override bool ExecuteConditions(Int32 DataLeft)
            {
                return true;
            }

            protected override string ExecuteCheck(Int32 DataLeft)
            {
                string Error = "";
                                            // On a mismatch, one line is added naming the CRC read
                                            // first and the computed one second, both as four hex
                                            // digits. Equal values give an empty string.
                                            if (TheVariables.CRC != FieldData)
                {
                    Error = Error + "" + String.Format("Incorrect CRC: {0:X4}, expected {1:X4}", FieldData, TheVariables.CRC) + "\n";
                }

                return Error;
            }

            /// <summary>
            /// The CRC has no named values, so every decode reports VALUEID_UNKNOWN_VALUE.
            /// </summary>
            protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
            {
//Make any checks and create error messages.
//Return 0xffff on an error!
                return VALUEID_UNKNOWN_VALUE;
            }

            protected override Int32 ExecuteLength(Int32 DataLeft, Int32 DataPtr)
            {
                return 16;
            }

            public override bool Execute(byte[] Data, byte[] mask, ref Int32 DataPtr, bool ignoreBufferUnderrun)
            {
                return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
            }

            public override void Save(System.IO.Stream packetWriter)
            {
                SaveGeneric(packetWriter, 120, FieldData, 4);
            }

            public override bool Load(System.IO.Stream packetReader, ref short type)
            {
                return LoadGeneric(packetReader, ref type, 120, ref FieldData, 4);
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
                RetVal.Name = "CRC";
                RetVal.Description = "";
                RetVal.TransportType = DataTransport.TransportTypes.Field;
                RetVal.Error = Error;
                // Mask controls how StringFromField renders the value. The mask comes from
                // the decode or from SetValue.
                RetVal.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
                RetVal.ValueDescription = "";
                RetVal.ChildElems = null;
                return RetVal;
            }

            public override string GetValue()
            {
                // An undecoded field yields null rather than text.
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
                // The reported range is -32768 to 32767, from bounds of 2^15, and Length is never
                // reported below 16.
                return new ProtocolInterface.FieldInformation
                {
                    FieldType = ProtocolInterface.FieldTypes.Unsigned,
                    Variability = ProtocolInterface.FieldVariability.Constant,
                    Length = Math.Max((ushort)Length, (ushort)16),
                    MinValue = (Int64)(-Math.Pow(2, 16 - 0 - 1)),
                    MaxValue = (System.UInt64)(Math.Pow(2, 16 - 0 - 1) - 1),
                    SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Hex, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Binary }
                };
            }

            public override void FillElementList(ObjectHashTable ElementList)
            {
                ElementList.Add("CRC", this);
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

                // The search value arrives as an unsigned magnitude with a separate sign. For
                // example, Value 5 with Sign -1 becomes -5. A value that is not UInt64 has already
                // returned false.
                Int64 lCondValue = (System.Int64)(System.UInt64)cond.Value * cond.Sign;

                switch (cond.Type)
                {
                    case ProtocolInterface.SearchType.Equal:
                        // ValueID equal to VALUEID_UNKNOWN_VALUE means no named value was chosen, so the
                        // search falls back to comparing the raw number.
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

                // The output has one byte per bit, most significant first. FieldData 0x1234 with
                // Length 16 gives 0,0,0,1,0,0,1,0,0,0,1,1,0,1,0,0.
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
                    // With no Mask stored, an all-zero array of Length bytes is returned.
                    // Otherwise the stored array itself is returned.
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
                // Only the low bit of each input byte is used, and copying stops at the shorter of
                // Length and Data. Bits fill from the top: Data {1,0,1,1} with Length 16 gives
                // 0xB000, with the low 12 bits left at 0.
                for (; (i < Length) & (i < Data.Length); i++)
                {
                    FieldData |= ((Data[i] & 1) << (Length - i - 1));
                }

                // Here i never exceeds Length, so the new Mask has Length bytes before
                // SetValueGeneric is given the caller's mask and the copied count.
                Mask = new byte[Math.Max(i, Length)];
                SetValueGeneric(mask, i);
            }

            public override UInt64 ID
            {
                get
                {
                    return 8473285500738928759;
                }
            }
        }

        public class Layer0Elem2 : Group
        {
            public Layer0Elem2(Variables theVariables) : base(theVariables)
            {
                // Typ identifies the group. The order of Elems fixes the order Execute tries the
                // children in, with the CRC field last.
                Typ = 8473285500738928729;
		Elems = new Element[5];
Elems[0] = new Layer0Elem2Elem0(theVariables);
Elems[1] = new Layer0Elem2Elem1(theVariables);
Elems[2] = new Layer0Elem2Elem2(theVariables);
Elems[3] = new Layer0Elem2Elem3(theVariables);
Elems[4] = new Layer0Elem2Elem4(theVariables);
            }
	public override bool Execute(byte[] Data, byte[] mask, ref Int32 DataPtr, bool ignoreBufferUnderrun)
            {
            // When TheVariables.isDLLP is false, no child runs and DataPtr is not touched.
            if (TheVariables.isDLLP == false)
            {
             return false;
            }
              // The children share DataPtr by reference. The loop stops at the first child whose
              // Execute returns true, so the children after it are not run. If no child returns
              // true, the result is false.
              foreach (Element theElem in Elems)
              {
                  if (theElem.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun))
                  {
                      return true;
                  }
              }
            return false;
            }
        }
}
