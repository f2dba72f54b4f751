using Agilent.BRARENIA.ALDEREL;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
public class Layer0Elem3Elem18Elem6Elem1Value1
{
	/// <summary>
	/// Matches only the raw vendor identifier 0x15B4. TheVariables is not consulted.
	/// </summary>
	public static bool Check(int Value, Variables TheVariables)
	{
		return Value == 0X15B4;
	}
}

} // namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
