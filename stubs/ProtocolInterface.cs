// Stand-in for the protocol analyzer's interface type that every decoder plug-in derives from;
// the analyzer itself can't be had here. It holds only what the decoder and its example use.
using System;

namespace Agilent.BRARENIA.ALDEREL
{
	/// <summary>What the analyzer asks of a protocol decoder.</summary>
	public abstract class ProtocolInterface
	{
		/// <summary>Formats a value can be shown in.</summary>
		public enum DisplayTypes
		{
			Automatic = 0,
			Hex = 1,
			Binary = 2,
			Decimal = 3,
			SignedDecimal = 4,
			Enumerated = 5,
			String = 6
		}

		/// <summary>Comparisons of a search.</summary>
		public enum SearchType
		{
			Equal = 0,
			LessEqual = 1,
			Less = 2,
			GreaterEqual = 3,
			Greater = 4,
			BeginsWith = 5,
			EndsWith = 6,
			Contains = 7
		}

		/// <summary>Kinds of field.</summary>
		public enum FieldTypes
		{
			Unsigned = 0,
			Signed = 1,
			Enumerated = 2,
			Array = 3,
			Compound = 4,
			Time = 5
		}

		/// <summary>How a field's value varies.</summary>
		public enum FieldVariability
		{
			Constant = 0,
			Variable = 1,
			Dependent = 2,
			Unique = 3
		}

		/// <summary>One search: FieldName compared by Type with Value (a magnitude with its Sign, or a string), or with the known value ValueID.</summary>
		public class SearchConditions
		{
			public string FieldName;
			public SearchType Type;
			public object Value;
			public short Sign = 1;
			/// <summary>0xFFFF compares the raw value.</summary>
			public ushort ValueID = 0xFFFF;
			public bool Negate;
		}

		/// <summary>What a field is: its kind, width, range, known values and display types.</summary>
		public class FieldInformation
		{
			public FieldTypes FieldType;
			public FieldVariability Variability;
			public int Length;
			public object MinValue;
			public ulong MaxValue;
			public KnownValueType[] KnownValues;
			public DisplayTypes[] SupportedDisplayTypes;

			/// <summary>A named value of a field and the value ID the field gives it.</summary>
			public class KnownValueType
			{
				private string name;
				public object Number;
				public ushort ID;
				public long Length;

				public KnownValueType(string name, object number, ushort id, long length)
				{
					this.name = name;
					Number = number;
					ID = id;
					Length = length;
				}

				public override string ToString()
				{
					return name;
				}
			}
		}

		/// <summary>The information of the fields registered under fieldName, null if there is none.</summary>
		public abstract FieldInformation GetFieldType(string fieldName, int index);
	}
}
