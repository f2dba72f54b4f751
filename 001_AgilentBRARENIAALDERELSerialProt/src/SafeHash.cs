using System;
using System.Collections;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>A Hashtable that answers a default value for a key it does not hold.</summary>
	public class SafeHash : Hashtable
	{
		private object defaultValue;

		public SafeHash(object defaultValue)
		{
			this.defaultValue = defaultValue;
		}

		public override object this[object key]
		{
			get { return ContainsKey(key) ? base[key] : defaultValue; }
			set { base[key] = value; }
		}
	}
}
