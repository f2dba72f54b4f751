/*
 * Decodes the three-bit "Function Number (Completer)" field inside the Completer ID group. Execute
 * passes FieldData to the shared ExecuteMain together with this class's hooks: a fixed length of
 * 3, no conditions or checks, and no known values. Its action ORs the decoded bits into
 * TheVariables.CompID, from which the parent group takes its own value. The other members save and
 * load the field under tag 0xF2, format it for display and search, and convert it to and from one
 * byte per bit.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{

    public class Layer0Elem3Elem19Elem0Elem2 : Field
    {
        /// <summary>
        /// Holds the decoded bits, right-aligned.
        /// </summary>
        protected UInt32 FieldData = 0;

        public Layer0Elem3Elem19Elem0Elem2(Variables theVariables) : base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Binary;
        }


        protected override void ExecuteActions(byte[] Data, ref int DataPtr, Int32 DataLeft)
        {
            // ORs rather than assigns, so bits already set in CompID are kept; with FieldData 5, a
            // CompID of 0x100 becomes 0x105.
            TheVariables.CompID |= FieldData;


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
            return VALUEID_UNKNOWN_VALUE;
        }

        protected override Int32 ExecuteLength(int DataLeft, int DataPtr)
        {
            // Fixed width of three bits, whatever amount of data is left.
            return 3;
        }


        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            return this.ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun);
        }


        public override void Save(System.IO.Stream packetWriter)
        {
            // Tag 0xF2 identifies this field's record, and Load must use the same tag.
            SaveGeneric(packetWriter, 0xF2, FieldData, 1);
        }

        public override bool Load(System.IO.Stream packetReader, ref short type)
        {

            return LoadGeneric(packetReader, ref type, 0xF2, ref FieldData, 1);

        }


        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();

            // An invalid field yields only an Invalid transport, with no ID or name.
            if (DataValid == false)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
                return Result;
            }

            Result.ID = ID;
            Result.Name = "Function Number (Completer)";
            Result.Description = "";
            Result.TransportType = DataTransport.TransportTypes.Field;
            Result.Error = Error;
            Result.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
            Result.ValueDescription = "";
            Result.ChildElems = null;

            return Result;
        }


        public override string GetValue()
        {
            if (DataValid == true)
            {
                // VDesc stays empty here, so the plain formatted value is returned.
                string VDesc = "";

                if (VDesc != "")
                    return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + VDesc + ")";
                else
                    return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
            }
            return null;
        }


        public override string GetValue(ProtocolInterface.DisplayTypes dt)
        {
            if (DataValid == true)
                return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
            return null;
        }


        public override ProtocolInterface.FieldInformation GetFieldType()
        {

            ProtocolInterface.FieldInformation field = new ProtocolInterface.FieldInformation();

            field.FieldType = ProtocolInterface.FieldTypes.Unsigned;
            field.Variability = ProtocolInterface.FieldVariability.Constant;
            // Reports at least 3 bits even when Length is smaller.
            field.Length = Math.Max((UInt16)Length, (UInt16)3);
            field.MinValue = 0;
            // 2^3 - 1 = 7, the largest three-bit value.
            field.MaxValue = (UInt64)(Math.Pow(2, 3) - 1);
            field.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Hex };

            return field;

        }


        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Function Number (Completer)", this);
        }


        public override bool Search(ProtocolInterface.SearchConditions cond)
        {
            if (DataValid == false) return false;
            if (cond.Value is UInt64 == false) return false;
            // Sign turns the unsigned search value into a signed one. For example, 3 with Sign -1
            // becomes -3, and a Greater search then matches any FieldData.
            Int64 LocalValue = (Int64)(UInt64)cond.Value * cond.Sign;
            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                        // A known ValueID in the condition is compared by ID instead of by number.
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
            // Without a mask, an all-zero mask of Length bytes is returned.
            if (Mask == null) return new byte[Length];
            return Mask;
        }


        public override void SetValue(byte[] Data, byte[] mask)
        {
            if (DataValid == false) return;


            FieldData = 0;
            int i;

            // Reverses CreateBitStream. Only bit 0 of each byte is used and missing trailing bytes
            // stay zero, so {1} with Length 3 gives 4.
            for (i = 0; i < Length & i < Data.Length; i++)
                FieldData |= (UInt32)((Data[i]&1) << (Length - i - 1));

            // i never exceeds Length, so the mask is Length bytes long.
            Mask = new byte[Math.Max(i, Length)];
            base.SetValueGeneric(mask, i);
        }


        public override UInt64 ID
        {
            get { return 0x75972845000300F0; }
        }
    }
}
