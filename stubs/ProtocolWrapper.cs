// Stand-in for the protocol analyzer's statistics node type, in which a decoder reports its
// packet counts; the analyzer itself can't be had here.
using System;

namespace Agilent.BRARENIA.ALDEREL
{
	public class ProtocolWrapper
	{
		/// <summary>A node of the statistics tree: a count, its children and the filter that selects its packets.</summary>
		public class StatisticStruct
		{
			public string Name;
			public int Val;
			public StatisticStruct[] Child;
			public ProtocolInterface.SearchConditions[] FilterCond;
		}
	}
}
