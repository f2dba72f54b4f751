/*
 * Handles a one-bit unsigned field named Reserved, shown in decimal by default. ExecuteMain parses
 * it into FieldData with no condition and a fixed width of 1. GetVisual, GetValue, Search,
 * CreateBitStream and GetMask give null, empty or Invalid results until DataValid is set. Save and
 * Load use type code 255, and SetValue rebuilds FieldData from the same one-entry-per-bit form
 * that CreateBitStream produces.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	// ******************************************
	// * REPRESENTATION OF Layer0Elem3Elem19Elem6 Field
	// ******************************************
	
	public class Layer0Elem3Elem19Elem6 : Field
	{
		// Vars:
		protected uint FieldData = 0;

		public Layer0Elem3Elem19Elem6(Variables theVariables) : base(theVariables)
		{
      // Decimal is the default for GetVisual and GetValue(); GetValue(dt) uses the caller's format
      // instead.
      DisplayFormat = ProtocolInterface.DisplayTypes.Decimal;
		}
		protected override void ExecuteActions(byte[] Data, ref int DataPtr, int DataLeft)
		{
		
		}
		protected override bool ExecuteConditions(int DataLeft)
		{
			// Imposes no condition on the shared Variables.
			return true;
		}
    protected override string ExecuteCheck(int DataLeft)
    {
      return "";
		}

		protected override ushort ExecuteValue(ref string Error, bool DisableCheck)
		{
			return VALUEID_UNKNOWN_VALUE;
		}

		protected override int ExecuteLength(int DataLeft, int DataPtr)
		{
			// The width is one bit regardless of DataLeft.
			return 1;
		}

		public override bool Execute(byte[] Data, byte[] mask, ref int DataPtr, bool ignoreBufferUnderrun)
		{
			return ExecuteMain(ref FieldData, Data, mask, ref DataPtr, ignoreBufferUnderrun, false);
		}

		// packetWriter
		public override void Save(System.IO.Stream packetWriter)
		{
			// Uses the same type code 255 and trailing 1 as Load, so the two calls must change
			// together.
			SaveGeneric(packetWriter, 255, FieldData, 1);
    }
		// packetReader
		public override bool Load(System.IO.Stream packetReader, ref short type)
		{
			return LoadGeneric(packetReader, ref type, 255, ref FieldData, 1);			
    }
    // GetVisual
		public override DataTransport GetVisual()
		{
			DataTransport tData = new DataTransport();
			if (!DataValid){
				tData.TransportType = DataTransport.TransportTypes.Invalid;
      } else {
				// This Element
				tData.ID = ID;
				tData.Name = "Reserved";
				tData.Description = "";

				// Transmission Values
				tData.TransportType = DataTransport.TransportTypes.Field;
				tData.Error = Error;
				tData.Value = GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
				tData.ValueDescription = "";

  			// Sub Elements
				tData.ChildElems = null;
			}
			return tData;
		}

		public override string GetValue()
		{
			if (DataValid)
      {
				string myDesc = "";


				if (myDesc != "") {
					return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat) + "(" + myDesc + ")";
        } else {
          return GlobalFunctions.StringFromField(FieldData, Length, Mask, DisplayFormat);
        }
      } else {
				return null;
      }
		}
    public override string GetValue(ProtocolInterface.DisplayTypes dt)
		{
			if (DataValid){
          return GlobalFunctions.StringFromField(FieldData, Length, Mask, dt);
      }else{
				return null;
      }
		}

		public override ProtocolInterface.FieldInformation GetFieldType()
		{
			ProtocolInterface.FieldInformation data = new ProtocolInterface.FieldInformation();

			data.FieldType = ProtocolInterface.FieldTypes.Unsigned;
			data.Variability = ProtocolInterface.FieldVariability.Constant;
			// Length is reported as at least 1, and MaxValue is 2^1-1 = 1, so only 0 and 1 fit.
			data.Length = (ushort)Math.Max(Length, 1);
			data.MinValue = 0;
			data.MaxValue = (ulong)Math.Pow(2,1)-1;
			data.SupportedDisplayTypes = new ProtocolInterface.DisplayTypes[] { 
			ProtocolInterface.DisplayTypes.Hex,
			ProtocolInterface.DisplayTypes.Binary,
			ProtocolInterface.DisplayTypes.Decimal
      };
      return data;
		}

    public override void FillElementList(ObjectHashTable ElementList)
    {
      ElementList.Add("Reserved", this);
    }

		public override bool Search(ProtocolInterface.SearchConditions cond)
		{
			if (!DataValid)
				return false;

			// Search values that are not ulong never match this field.
			if (!(cond.Value is ulong))
				return false;

			// Sign flips the target. For example, 1 with Sign -1 becomes -1, so GreaterEqual
			// matches both 0 and 1 while Equal by value matches neither.
			long Value = (long)(ulong)cond.Value;
			Value *= cond.Sign;

			switch (cond.Type)
			{
				case ProtocolInterface.SearchType.Equal: 
					// A condition with a ValueID compares only that ID and ignores the numeric
					// value.
					if (cond.ValueID != VALUEID_UNKNOWN_VALUE)
					{
						if (cond.ValueID == ValueID) return true;
					} else if ((long)FieldData == Value) return true;
					break;
				case ProtocolInterface.SearchType.LessEqual: 
          if ((long)FieldData <= Value) return true;
					break;
				case ProtocolInterface.SearchType.Less: 
          if ((long)FieldData < Value) return true;
					break;
				case ProtocolInterface.SearchType.GreaterEqual: 
          if ((long)FieldData >= Value) return true;
					break;
				case ProtocolInterface.SearchType.Greater: 
          if ((long)FieldData > Value) return true;
					break;
			}
			return false;
		}

		public override byte[] CreateBitStream(byte[] payload)
    {
			if (!DataValid)
				return new byte[0];
      // The output has one entry per bit, each 0 or 1; with Length 1 it holds just the low bit of
      // FieldData.
      byte[] bits = new byte[Length];

      for(int j=0;j<Length;j++){
        bits[j] = (byte)((FieldData >> (Length - j - 1)) & 1);
      }
			return bits;
		}

		public override byte[] GetMask(byte[] payloadMask)
    {
			if (!DataValid)
				return new byte[0];

      // A missing mask becomes an all-zero mask of Length entries instead of null.
      if (Mask == null) 
        return new byte[Length]; 
      return Mask;
		}

		public override void SetValue(byte[] Data, byte[] mask)
		{
			if (DataValid)
      {
				// decode value
				FieldData = 0;
				int i;
				// Takes bit 0 of each Data entry. For example, Data {3} with Length 1 sets
				// FieldData to 1, and an empty Data leaves it 0.
				for (i = 0; (i < Length) && (i < Data.Length); i++)
					FieldData |= (uint)((Data[i] & 1) << (Length - i - 1));
				
				// The mask gets Length entries because i never exceeds Length; mask and the count
				// of bits read are then passed to SetValueGeneric.
				Mask = new byte[Math.Max(i, Length)];
				SetValueGeneric(mask, i);
			}
		}
    public override ulong ID {get{ return 8473285500738928893;}}
	}
}
