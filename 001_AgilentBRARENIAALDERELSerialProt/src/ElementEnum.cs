using System;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>Record tags of the elements that name theirs by enum rather than by number.</summary>
	public enum ElementEnum : short
	{
		Layer0Elem0 = 56,
		Layer0Elem1Elem0Elem0 = 65,
		Layer0Elem1Elem0Elem1 = 67,
		TrashField = 265
	}
}
