/*
 * Each class answers whether a message code equals its one constant, so a decoder can try them in
 * turn and stop at the first match. A match by one class does not depend on any other, and the
 * constants do not ascend with the class numbers. Value18 and Value19 differ from the rest: on a
 * match they set the shared VendorMsg flag, and on a miss they leave it as it was. No Check here
 * ever sets VendorMsg back to false. The other classes never read or write their Variables
 * argument.
 */
using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>
	/// Message codes of Layer0Elem3Elem18Elem2, in the order of its KnownValues table. The two
	/// vendor-defined codes set VendorMsg, which the later vendor groups read.
	/// </summary>
	public class Layer0Elem3Elem18Elem2Value1
	{
		/// <summary>
		/// TheVariables is not touched here, so null is accepted for this code and for every class
		/// that only compares.
		/// </summary>
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Exact equality on the unsigned code: 32 matches, and 31, 33 or any other value gives
			// false.
			return (Value == 32);
		}
	}

	public class Layer0Elem3Elem18Elem2Value2
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 33);
		}
	}

	public class Layer0Elem3Elem18Elem2Value3
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 34);
		}
	}

	public class Layer0Elem3Elem18Elem2Value4
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 35);
		}
	}

	public class Layer0Elem3Elem18Elem2Value5
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 36);
		}
	}

	public class Layer0Elem3Elem18Elem2Value6
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 37);
		}
	}

	public class Layer0Elem3Elem18Elem2Value7
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 38);
		}
	}

	public class Layer0Elem3Elem18Elem2Value8
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 39);
		}
	}

	public class Layer0Elem3Elem18Elem2Value9
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// The numbering does not follow the codes: after 39 in Value8 comes 20 here, then 24,
			// 25 and 27.
			return (Value == 20);
		}
	}

	public class Layer0Elem3Elem18Elem2Value10
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 24);
		}
	}

	public class Layer0Elem3Elem18Elem2Value11
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 25);
		}
	}

	public class Layer0Elem3Elem18Elem2Value12
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 27);
		}
	}

	public class Layer0Elem3Elem18Elem2Value13
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 48);
		}
	}

	public class Layer0Elem3Elem18Elem2Value14
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 49);
		}
	}

	public class Layer0Elem3Elem18Elem2Value15
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 51);
		}
	}

	public class Layer0Elem3Elem18Elem2Value16
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Zero is a valid code of its own, so a zero value is a match here and not a missing
			// code.
			return (Value == 0);
		}
	}

	public class Layer0Elem3Elem18Elem2Value17
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 80);
		}
	}

	public class Layer0Elem3Elem18Elem2Value18
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// The flag is written only when the code matches, so 126 sets VendorMsg and 125 leaves
			// it unchanged; a null TheVariables fails only on a match.
			bool r = (Value == 126);
			if (r) TheVariables.VendorMsg = true;
			return r;
		}
	}

	public class Layer0Elem3Elem18Elem2Value19
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			// Same as Value18 but for 127, so either vendor code leaves VendorMsg true.
			bool r = (Value == 127);
			if (r) TheVariables.VendorMsg = true;
			return r;
		}
	}

	public class Layer0Elem3Elem18Elem2Value20
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 65);
		}
	}

	public class Layer0Elem3Elem18Elem2Value21
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 67);
		}
	}

	public class Layer0Elem3Elem18Elem2Value22
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 64);
		}
	}

	public class Layer0Elem3Elem18Elem2Value23
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 69);
		}
	}

	public class Layer0Elem3Elem18Elem2Value24
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 71);
		}
	}

	public class Layer0Elem3Elem18Elem2Value25
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 68);
		}
	}

	public class Layer0Elem3Elem18Elem2Value26
	{
		public static bool Check(uint Value, Variables TheVariables)
		{
			return (Value == 72);
		}
	}
}
