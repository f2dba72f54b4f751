/*
 * Decodes the one-bit "BCM" field and makes it available for display, search, saving and bit-level
 * editing. Execute passes FieldData to the shared ExecuteMain with this class's hooks: length 1,
 * no conditions, checks or actions, and no known values. Save and Load use tag 0xF8, and the field
 * reports the fixed ID 0x75972845000300F6.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{

    public class Layer0Elem3Elem19Elem2 : Field
    {
        /// <summary>
        /// Decoded value; GetFieldType declares 0 to 1 as its range.
        /// </summary>
        protected UInt32 FieldData = 0;

        public Layer0Elem3Elem19Elem2(Variables theVariables)
            : base(theVariables)
        {
            DisplayFormat = ProtocolInterface.DisplayTypes.Hex;
        }


        /// <summary>
        /// Writes nothing to shared variables.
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
            return VALUEID_UNKNOWN_VALUE;
        }

        protected override Int32 ExecuteLength(int DataLeft, int DataPtr)
        {
            // Fixed width of one bit.
            return 1;
        }


        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            return this.ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun);
        }


        public override void Save(System.IO.Stream packetWriter)
        {
            // Tag 0xF8 must be the same in Load.
            SaveGeneric(packetWriter, 0xF8, FieldData, 1);
        }

        public override bool Load(System.IO.Stream packetReader, ref short type)
        {

            return LoadGeneric(packetReader, ref type, 0xF8, ref FieldData, 1);

        }


        public override DataTransport GetVisual()
        {

            DataTransport Result = new DataTransport();

            // An invalid field returns an Invalid transport with no ID, name or value.
            if (DataValid == false)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
                return Result;
            }
            Result.ID = ID;
            Result.Name = "BCM";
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
                // VDesc stays empty, so only the formatted number is returned.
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
            // Reports a length of at least 1.
            field.Length = Math.Max((UInt16)Length, (UInt16)1);
            field.MinValue = 0;
            // 2^1 - 1 = 1, the largest one-bit value.
            field.MaxValue = (UInt64)(Math.Pow(2, 1) - 1);
            field.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Hex };

            return field;

        }


        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("BCM", this);
        }


        public override bool Search(ProtocolInterface.SearchConditions cond)
        {
            if (DataValid == false) return false;
            if (cond.Value is UInt64 == false) return false;
            // Multiplying by Sign allows negative targets: 1 with Sign -1 becomes -1, so Less
            // never matches and GreaterEqual always does.
            Int64 LocalValue = (Int64)(UInt64)cond.Value * cond.Sign;

            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                        // A condition with a known value ID compares IDs instead of the bit.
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
            // No mask yields Length zero bytes.
            if (Mask == null) return new byte[Length];
            return Mask;
        }


        public override void SetValue(byte[] Data, byte[] mask)
        {
            if (DataValid == false) return;


            FieldData = 0;
            int i;

            // Takes bit 0 of each byte and stops at Length, so with a length of 1 any bytes after
            // the first are ignored.
            for (i = 0; i < Length & i < Data.Length; i++)
                FieldData |= (UInt32)((Data[i]&1) << (Length - i - 1));

            // i is at most Length, so the mask has Length bytes.
            Mask = new byte[Math.Max(i, Length)];
            base.SetValueGeneric(mask, i);
        }


        public override UInt64 ID
        {
            get { return 0x75972845000300F6; }
        }
    }
}
