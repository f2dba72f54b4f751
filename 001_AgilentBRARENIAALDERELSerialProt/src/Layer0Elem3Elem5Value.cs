using Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite;
namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// These value checks compare only the raw value and ignore TheVariables; unlike the Value
	/// classes of other fields, they set no PacketType and increase no counter.
	/// </summary>
	public class Layer0Elem3Elem5Value1
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Matches only raw value 0; the other classes match 1 through 5 in turn.
			return Value == 0;
		}
	}

	public class Layer0Elem3Elem5Value2
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return Value == 1;
		}
	}

	public class Layer0Elem3Elem5Value3
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return Value == 2;
		}
	}

	public class Layer0Elem3Elem5Value4
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return Value == 3;
		}
	}

	public class Layer0Elem3Elem5Value5
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return Value == 4;
		}
	}

	public class Layer0Elem3Elem5Value6
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return Value == 5;
		}
	}

}
