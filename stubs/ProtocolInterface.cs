// Stand-in for the protocol analyzer's interface type that every decoder plug-in derives from;
// the analyzer itself can't be had here. It holds only what the decoder and its example use.
using System;

namespace Agilent.BRARENIA.ALDEREL
{
	/// <summary>What the analyzer asks of a protocol decoder.</summary>
	public abstract class ProtocolInterface
	{
		/// <summary>Formats a value can be shown in. Each meaning has one value; the other names are aliases.</summary>
		public enum DisplayTypes
		{
			Automatic = 0, AUTO = Automatic, Default = Automatic,
			HEX = 1, Hex = HEX, Hexadecimal = HEX, HexaDecimal = HEX, DISPLAY_HEX = HEX, DISPTYPE_HEX = HEX, DISPLAY_FORMAT_HEX = HEX, dtHex = HEX,
			Binary = 2, BINARY = Binary, BIN = Binary, Bin = Binary, DISPLAY_BINARY = Binary, DISPTYPE_BIN = Binary, DISPLAY_FORMAT_BIN = Binary, dtBin = Binary,
			Decimal = 3, DEC = Decimal, Dec = Decimal, DISPLAY_DEC = Decimal, DISPTYPE_DEC = Decimal, dtDec = Decimal, Unsigned = Decimal, UNSIGNED_DECIMAL = Decimal, UType = Decimal, ABSOLUTE = Decimal,
			DISPLAY_FORMAT_DEC_SIGNED = 4,
			Enumerated = 5,
			String = 6, ASCII = String, DISPLAY_TEXT = String
		}

		/// <summary>Comparisons of a search. Each meaning has one value; the other names are aliases.</summary>
		public enum SearchType
		{
			Equal = 0, EqualTo = Equal, ExactMatch = Equal, EQUAL = Equal, equal = Equal, eq = Equal, SAME = Equal, SEARCH_EQ = Equal, SEARCH_EQUAL = Equal, ST_EQUALS = Equal, LongEquals = Equal,
			LessEqual = 1, LessOrEqual = LessEqual, LessThanOrEqual = LessEqual, LessThanOrEqualTo = LessEqual, LessThenEqual = LessEqual, lessOrEqual = LessEqual, less_equal = LessEqual, le = LessEqual, LE = LessEqual, LTE = LessEqual, NOT_GREATER = LessEqual, SEARCH_LE = LessEqual, SEARCH_LESS_EQUAL = LessEqual, ST_LOWEREQUAL = LessEqual, LongEqualOrLess = LessEqual,
			Less = 2, less = Less, LESS = Less, LessThan = Less, LessThen = Less, lt = Less, LT = Less, SEARCH_LT = Less, SEARCH_LESS = Less, ST_LOWERTHAN = Less, LongLess = Less,
			GreaterEqual = 3, GreatEqual = GreaterEqual, GreaterOrEqual = GreaterEqual, greaterOrEqual = GreaterEqual, GreaterThanOrEqual = GreaterEqual, GreaterThanOrEqualTo = GreaterEqual, GreaterThenEqual = GreaterEqual, greater_equal = GreaterEqual, ge = GreaterEqual, GE = GreaterEqual, GTE = GreaterEqual, NOT_LESSER = GreaterEqual, SEARCH_GE = GreaterEqual, SEARCH_GREATER_EQUAL = GreaterEqual, ST_GREATEREQUAL = GreaterEqual, LongEqualOrGreater = GreaterEqual,
			Greater = 4, Great = Greater, greater = Greater, GREATER = Greater, GreaterThan = Greater, GreaterThen = Greater, GreatThan = Greater, gt = Greater, GT = Greater, SEARCH_GT = Greater, SEARCH_GREATER = Greater, ST_GREATERTHAN = Greater, LongGreater = Greater,
			BeginsWith = 5, starts_with = BeginsWith, startswith = BeginsWith, RegularExpressionBegin = BeginsWith, SEARCH_REGEX_BEGIN = BeginsWith,
			EndsWith = 6, ends_with = EndsWith, endswith = EndsWith, RegularExpressionEnd = EndsWith, SEARCH_REGEX_END = EndsWith,
			Contains = 7, contains = Contains, regularExpresssion = Contains, RegularExpressionPartial = Contains, SEARCH_REGEX = Contains
		}

		/// <summary>Kinds of field. Each meaning has one value; the other names are aliases.</summary>
		public enum FieldTypes
		{
			Unsigned = 0, UNSIGNED = Unsigned, UnsignedInteger = Unsigned, UInt = Unsigned, FT_UINT = Unsigned, UNSIGNED_INT_FIELD = Unsigned, NUM = Unsigned, Numeric = Unsigned, Integer = Unsigned, INTEGER = Unsigned, FDT_SIMPLE = Unsigned, ftNumber = Unsigned, ftValue = Unsigned, FIELD_TYPE_BIT = Unsigned, BigUnsigned = Unsigned, Counter = Unsigned, Address = Unsigned, Mask = Unsigned, HexString = Unsigned, CONSTANT = Unsigned, DEFAULT = Unsigned, Reserved = Unsigned, Raw = Unsigned, Checksum = Unsigned, Data = Unsigned, Unknown = Unsigned,
			SIGNED_INT_FIELD = 1, FT_INT = SIGNED_INT_FIELD,
			Enumerated = 2, PartiallyEnumerated = Enumerated,
			Array = 3, FIELD_TYPE_BYTESTREAM = Array, Bits = Array,
			Compound = 4, FDT_COMPLEX = Compound, FT_MGROUP = Compound, ftElement = Compound,
			Time = 5
		}

		/// <summary>How a field's value varies. Each meaning has one value; the other names are aliases.</summary>
		public enum FieldVariability
		{
			Constant = 0, CONST = Constant, CONSTANT_FIELD = Constant, FV_CONSTANT = Constant, fvConstant = Constant, FixedValue = Constant, Fixed = Constant, FixedSize = Constant, FIELD_IS_FIXED = Constant, Static = Constant, EXPECTED = Constant,
			Variable = 1, FV_VARIABLE = Variable, FIELD_IS_VARIABLE = Variable, WRITEABLE = Variable, Configurable = Variable, SenderSpecified = Variable, Independent = Variable, fvRange = Variable, RESTRICTED_FIELD = Variable,
			Dependent = 2, Deduced = Dependent,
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
