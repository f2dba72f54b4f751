/*
 * Decodes and holds the compound "Completer ID" field, built from three child elements, and makes
 * it available for saving, loading, display and search. Execute runs the children in order over
 * the shared data buffer. If the data pointer moved, the group takes its 32-bit value from
 * TheVariables.CompID, into which the third child ORs its own bits. Save and Load write and read a
 * tagged record (tag 0xEF, negated when an error string follows) holding that value, then pass to
 * the three children in the same order. DataValid controls whether saving, display, search and
 * GetValue produce anything.
 */
using System;
using System.IO;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{

    public class Layer0Elem3Elem19Elem0 : Group
    {
        /// <summary>
        /// Error text stored with the record; when it is non-empty, Save writes a negated tag and
        /// the string before the value.
        /// </summary>
        private string Error;
        /// <summary>
        /// Group value, copied from TheVariables.CompID after Execute and then shown and searched
        /// as a whole.
        /// </summary>
        private UInt32 FieldData = 0;
        bool DataValid = false;
        ProtocolInterface.DisplayTypes displayType = ProtocolInterface.DisplayTypes.Binary;

        public Layer0Elem3Elem19Elem0(Variables theVariables)
            : base(theVariables)
        {
            Typ = 0x75972845000300EDUL;

            DataValid = false;
            displayType = ProtocolInterface.DisplayTypes.Binary;

            Error = "";
            // The children are stored in wire order, and Execute, Save, Load and GetVisual all
            // walk them by index 0, 1, 2.
            Elems = new Element[3];
            Elems[0] = new Layer0Elem3Elem19Elem0Elem0(theVariables);
            Elems[1] = new Layer0Elem3Elem19Elem0Elem1(theVariables);
            Elems[2] = new Layer0Elem3Elem19Elem0Elem2(theVariables);
        }


        // return next ID. ID = maxvalue on first call.
        public override ulong GetNextID(ref ulong ID)
        {
            //first call
            if (ID == ulong.MaxValue)
            {
                //if valid, return own ID
                if (DataValid == true)
                    return this.ID;
            }
            else if (ID == this.ID)
            {
                //first time after own ID, return first element's ID 
                ID = ulong.MaxValue;
            }
            //return first larger ID (ID != maxvalue), or maxvalue
            ulong nextID = ulong.MaxValue;
            // Example: a call with ID equal to this.ID turns ID into MaxValue, so the first child
            // answers with its first ID. Any other ID is offered to each child in turn until one
            // returns something other than MaxValue.
            foreach (Element el in this.Elems)
            {
                nextID = el.GetNextID(ref ID);
                if (nextID != ulong.MaxValue) break;
            }
            return nextID;
        }


        public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
        {
            // Kept so the group can tell afterwards whether its children consumed any data.
            int oldDataPtr = DataPtr;
            bool Success;

            // execute all and store
            foreach (Element el in this.Elems)
            {
                // Each child moves DataPtr past what it consumes, so the next child starts where
                // the previous one stopped.
                Success = el.Execute(Data, mask, ref DataPtr, ignoreBufferUnderrun);
                //if error testing sub elements -> fail
                if (Success == true)
                {
                    // A true result from a child ends the loop at once and is passed up, leaving
                    // DataValid, FieldData and Error as they were.
                    return Success;
                }
            }
            //if something was found, update own value
            if (oldDataPtr != DataPtr)
            {
                DataValid = true;
                // CompID is read only after all three children have run, so it includes the bits
                // the third child ORed in during its own execution.
                FieldData = TheVariables.CompID;
                this.Error = "";
            }
            else
            {
                DataValid = false;
                this.Error = "";
            }


            // After running every child, the group reports false for itself.
            return false; //no optional value
        }


        public override void Save(System.IO.Stream PacketWriter)
        {
            // Nothing is written for an invalid group, so its children are not saved either.
            if (DataValid == false) return;
            if (Error.Length > 0)
            {
                // BitConverter gives the four bytes of the int -239. Only the first two are
                // written, which on a little-endian machine is the Int16 -239 that Load reads back
                // as a negative type.
                PacketWriter.Write(BitConverter.GetBytes(-0xEF), 0, 2);
                byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(Error);
                // Only two bytes of the length are kept, matching the Int16 that Load reads.
                PacketWriter.Write(BitConverter.GetBytes(Buffer.Length), 0, 2);
                PacketWriter.Write(Buffer, 0, Buffer.Length);
            }
            else
                PacketWriter.Write(BitConverter.GetBytes((UInt16)0xEF), 0, 2);

            // Marshal.SizeOf of a UInt32 is 4, matching the four bytes Load reads back.
            PacketWriter.Write(BitConverter.GetBytes(FieldData), 0, System.Runtime.InteropServices.Marshal.SizeOf(FieldData));

            Elems[0].Save(PacketWriter);
            Elems[1].Save(PacketWriter);
            Elems[2].Save(PacketWriter);
        }


        public override void Reset()
        {
            base.Reset();
            // Cleared after base.Reset so the group counts as empty until the next Execute or
            // Load.
            DataValid = false;
        }


        public override bool Load(System.IO.Stream PacketReader, ref short Type)
        {
            // Math.Abs accepts both 0xEF and -0xEF; the sign then tells whether an error string
            // follows.
            if (Math.Abs(Type) != 0xEF) return false; //not our type
            byte[] Buffer;
            int Size;
            bool Result = false;
            if (Type < 0)
            {
                Buffer = new byte[2];
                PacketReader.Read(Buffer, 0, 2);
                // Size is the two-byte length written by Save, followed by that many ASCII bytes.
                Size = BitConverter.ToInt16(Buffer, 0);
                Buffer = new byte[Size];
                PacketReader.Read(Buffer, 0, Size);
                Error = System.Text.Encoding.ASCII.GetString(Buffer);
            }
            else
                Error = "";

            Buffer = new byte[4];
            PacketReader.Read(Buffer, 0, 4);
            FieldData = BitConverter.ToUInt32(Buffer, 0);
            // Reuses the four-byte buffer to read the next two-byte tag, which is handed to the
            // first child through Type.
            PacketReader.Read(Buffer, 0, 2);
            Type = BitConverter.ToInt16(Buffer, 0);
            
            // Type is passed by reference through all three loads in the order Save wrote them.
            Result |= Elems[0].Load(PacketReader, ref Type);
            Result |= Elems[1].Load(PacketReader, ref Type);
			Result |= Elems[2].Load(PacketReader, ref Type);

            // The group counts as valid if at least one child loaded.
            DataValid = Result;
            return Result;
        }


        public override DataTransport GetVisual()
        {
            DataTransport Result = new DataTransport();
            Result.ID = ID;
            Result.Name = "Completer ID";
            Result.Description = "";

            if (DataValid == false)
            {
                Result.TransportType = DataTransport.TransportTypes.Invalid;
                return Result;
            }
            Result.TransportType = DataTransport.TransportTypes.Group;
            // The group value is formatted with a fixed length argument of 16 and no mask, in the
            // current displayType.
            Result.Value = GlobalFunctions.StringFromField(FieldData, 16, null, displayType);
            Result.ValueDescription = null;
            Result.Error = "";
            Result.ChildElems = new System.Collections.ArrayList();
            Result.ChildElems.Add(Elems[0].GetVisual());
            Result.ChildElems.Add(Elems[1].GetVisual());
            Result.ChildElems.Add(Elems[2].GetVisual());

            return Result;
        }


        public override void FillElementList(ObjectHashTable ElementList)
        {
            ElementList.Add("Completer ID", this);
            base.FillElementList(ElementList);
        }


        public override bool Search(ProtocolInterface.SearchConditions cond)
        {

            if (DataValid == false) return false;
            // Only ulong search values are compared. FieldData is widened to UInt64, so, for
            // example, Greater with 0x100 matches a FieldData of 0x1234.
            if ((cond.Value is ulong) == false) return false;
            switch (cond.Type)
            {
                case ProtocolInterface.SearchType.Equal:
                    if (FieldData == (UInt64)cond.Value) return true;
                    break;
                case ProtocolInterface.SearchType.LessEqual:
                    if (FieldData <= (UInt64)cond.Value) return true;
                    break;
                case ProtocolInterface.SearchType.Less:
                    if (FieldData < (UInt64)cond.Value) return true;
                    break;
                case ProtocolInterface.SearchType.GreaterEqual:
                    if (FieldData >= (UInt64)cond.Value) return true;
                    break;
                case ProtocolInterface.SearchType.Greater:
                    if (FieldData > (UInt64)cond.Value) return true;
                    break;
            }

            return false;
        }


        public override string GetValue()
        {
            return DataValid ? GlobalFunctions.StringFromField(FieldData, 16, null, displayType) : null;
        }


        public override ProtocolInterface.FieldInformation GetFieldType()
        {
            ProtocolInterface.FieldInformation field = new ProtocolInterface.FieldInformation();
            field.FieldType = ProtocolInterface.FieldTypes.Compound;
            field.Variability = ProtocolInterface.FieldVariability.Variable;
            field.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { ProtocolInterface.DisplayTypes.Binary, ProtocolInterface.DisplayTypes.Decimal, ProtocolInterface.DisplayTypes.Hex };
            field.MinValue = 0;
            // The range spans a full 32-bit value, the width of FieldData.
            field.MaxValue = 0xFFFFFFFF;

            return field;
        }


        public override ProtocolInterface.DisplayTypes DisplayFormat
        {
            get { return displayType; }
            set { displayType = value; }
        }


        public override bool IsValid
        {
            get
            {
                return DataValid;
            }
        }
    }
}
