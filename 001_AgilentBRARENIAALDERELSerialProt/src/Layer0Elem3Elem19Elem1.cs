/*
 * Decodes the three-bit "Completion Status" field and names its known values. Execute hands
 * FieldData to the shared ExecuteMain. ExecuteValue tests the value against the four Check classes
 * in order, and each of them also counts a match in Statistics. A match maps to a value ID from
 * 244 to 247, and those IDs drive the text in GetVisual and GetValue, which show the status name
 * in place of the number when the mask is empty. Saving and loading use tag 0xF3.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{

    public class Layer0Elem3Elem19Elem1 : Field
    {
        /// <summary>
        /// Holds the decoded status bits, right-aligned.
        /// </summary>
        protected UInt32 FieldData = 0;

        public Layer0Elem3Elem19Elem1(Variables theVariables)
            : base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
        }


        /// <summary>
        /// Changes no shared variables; counting happens in ExecuteValue through the Check classes.
        /// </summary>
        protected override void ExecuteActions(byte[] Data, ref int DataPtr, Int32 DataLeft)
        {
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
            UInt16 Result = VALUEID_UNKNOWN_VALUE;
            // The checks run in order and stop at the first match, so each decoded value
            // increments at most one statistics counter.
            if (Layer0Elem3Elem19Elem1Value1.Check(FieldData, TheVariables) == true)
                return 244;
            if (Layer0Elem3Elem19Elem1Value2.Check(FieldData, TheVariables) == true)
                return 245;
            if (Layer0Elem3Elem19Elem1Value3.Check(FieldData, TheVariables) == true)
                return 246;
            if (Layer0Elem3Elem19Elem1Value4.Check(FieldData, TheVariables) == true)
                return 247;

            // An unmatched value such as 3 keeps the unknown ID and, unless checks are disabled,
            // appends "Invalid Value" to the error text.
            if (DisableCheck == false)
                Error += "Invalid Value";
            return Result;
        }

        protected override Int32 ExecuteLength(int DataLeft, int DataPtr)
        {
            // Fixed width of three bits.
            return 3;
        }


        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            return this.ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun);
        }


        public override void Save(System.IO.Stream packetWriter)
        {
            // Tag 0xF3 must match the one Load expects.
            SaveGeneric(packetWriter, 0xF3, FieldData, 1);
        }

        public override bool Load(System.IO.Stream packetReader, ref short type)
        {

            return LoadGeneric(packetReader, ref type, 0xF3, ref FieldData, 1);

        }


        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();

            if (DataValid == false)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
                return Result;
            }

            Result.ID = ID;
            Result.Name = "Completion Status";
            Result.Description = "";
            Result.TransportType = DataTransport.TransportTypes.Field;
            Result.Error = Error;
            Result.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
            Result.ValueDescription = "";

            // Picks the name from ValueID; an unknown ID leaves the description empty.
            switch (ValueID)
            {
                case 244: Result.ValueDescription = "SC (Successful Completion)"; break;
                case 245: Result.ValueDescription = "UR (Unsupported Request)"; break;
                case 246: Result.ValueDescription = "CRS (Configuration Request Retry Status)"; break;
                case 247: Result.ValueDescription = "CA (Completer Abort)"; break;
            }

            //check if mask completly empty
            bool allempty = true;
            // A null mask counts as empty; otherwise every byte must be zero.
            if (Mask != null)
            {
                for (int i = 0; i < Mask.Length; i++)
                    allempty &= Mask[i] == 0;
            }
            // When nothing is masked and the value is known, the name replaces the number, so
            // ValueID 246 shows as the CRS text.
            if (allempty && ValueID != VALUEID_UNKNOWN_VALUE)
            {
                Result.Value = Result.ValueDescription;

            }
            // The description is cleared in every case, so callers see the name only through
            // Value.
            Result.ValueDescription = "";
            Result.ChildElems = null;

            return Result;
        }


        public override string GetValue()
        {
            if (DataValid == true)
            {
                //check if mask completly empty
                bool allempty = true;
                if (Mask != null)
                {
                    for (int i = 0; i < Mask.Length; i++)
                        allempty &= Mask[i] == 0;
                }
                // Follows the same rule as GetVisual: only an unmasked known value comes back as
                // its name, and anything else falls through to the number.
                if (allempty && ValueID != VALUEID_UNKNOWN_VALUE)
                {
                    switch (ValueID)
                    {
                        case 244: return "SC (Successful Completion)"; 
                        case 245: return "UR (Unsupported Request)"; 
                        case 246: return "CRS (Configuration Request Retry Status)"; 
                        case 247: return "CA (Completer Abort)"; 
                    }
                }
                
                return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);            
            }
            return null;
        }


        public override string GetValue(ProtocolInterface.DisplayTypes dt)
        {
            // This overload returns the number in the given display type, never the name.
            if (DataValid == true)
                return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
            return null;
        }


        public override ProtocolInterface.FieldInformation GetFieldType()
        {

            ProtocolInterface.FieldInformation field = new ProtocolInterface.FieldInformation();

            field.FieldType = ProtocolInterface.FieldTypes.Unsigned;
            field.Variability = ProtocolInterface.FieldVariability.Constant;
            field.Length = Math.Max((UInt16)Length, (UInt16)3);
            field.MinValue = 0;
            field.MaxValue = (UInt64)(Math.Pow(2, 3) - 1);
            // Four known values are listed, and 3, 5, 6 and 7 have no entry, matching the four
            // Check classes that test 0, 1, 2 and 4.
            field.KnownValues = new ProtocolInterface.FieldInformation.KnownValueType[4];
            field.KnownValues[0] = new ProtocolInterface.FieldInformation.KnownValueType("SC (Successful Completion)", 0, 244, field.Length);
            field.KnownValues[1] = new ProtocolInterface.FieldInformation.KnownValueType("UR (Unsupported Request)", 1, 245, field.Length);
            field.KnownValues[2] = new ProtocolInterface.FieldInformation.KnownValueType("CRS (Configuration Request Retry Status)", 2, 246, field.Length);
            field.KnownValues[3] = new ProtocolInterface.FieldInformation.KnownValueType("CA (Completer Abort)", 4, 247, field.Length);
            field.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Hex };

            return field;

        }


        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Completion Status", this);
        }


        public override bool Search(ProtocolInterface.SearchConditions cond)
        {
            if (DataValid == false) return false;
            if (cond.Value is UInt64 == false) return false;
            // Sign turns the search value into a signed one, so a negative target makes Greater
            // and GreaterEqual match every status.
            Int64 LocalValue = (Int64)(UInt64)cond.Value * cond.Sign;

            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                        // A condition carrying a value ID such as 245 matches by ID, not by the
                        // raw bits.
                        if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
                        {
                            if (cond.ValueID == ValueID) return true;
                        }
                        else                        
                            if (FieldData == LocalValue) return true;                
                    break;
                case ProtocolInterface.SearchType.LessEqual:
                    if (FieldData <= LocalValue) return true;
                    break;
                case ProtocolInterface.SearchType.Less:
                    if (FieldData < LocalValue) return true;
                    break;
                case ProtocolInterface.SearchType.GreaterEqual:
                    if (FieldData >= LocalValue) return true;
                    break;
                case ProtocolInterface.SearchType.Greater:
                    if (FieldData > LocalValue) return true;
                    break;
            }
            return false;
        }


        public override byte[] CreateBitStream(byte[] payload)
        {
            if (DataValid == false) return new byte[] { };
            byte[] tmp = new byte[Length];
            for (int i = 0; i < Length; i++)
                tmp[i] = (byte)((FieldData >> (Length - i - 1))&1);
            return tmp;
        }


        public override byte[] GetMask(byte[] payloadMask)
        {
            if (DataValid == false) return new byte[] { };
            // An absent mask is returned as Length zero bytes.
            if (Mask == null) return new byte[Length];
            return Mask;
        }


        public override void SetValue(byte[] Data, byte[] mask)
        {
            if (DataValid == false) return;


            FieldData = 0;
            int i;

            // Only bit 0 of each input byte counts; {0, 1, 0} sets FieldData to 2.
            for (i = 0; i < Length & i < Data.Length; i++)
                FieldData |= (UInt32)((Data[i]&1) << (Length - i - 1));

            // Sized to Length, since i stops at Length.
            Mask = new byte[Math.Max(i, Length)];
            base.SetValueGeneric(mask, i);
        }


        public override UInt64 ID
        {
            get { return 0x75972845000300F1; }
        }
    }
}
