using System;
using System.Collections.Generic;

namespace Agilent.BRARENIA.ALDEREL.Serial_Protocol_Suite
{
	/// <summary>Element names to elements; a name may stand for several elements.</summary>
	public class ObjectHashTable
	{
		private Dictionary<string, List<Element>> elements = new Dictionary<string, List<Element>>();

		public void Add(string name, Element element)
		{
			if (!elements.ContainsKey(name))
				elements[name] = new List<Element>();
			elements[name].Add(element);
		}

		/// <summary>The elements registered under name, in the order they were added.</summary>
		public List<Element> this[string name]
		{
			get { return elements.ContainsKey(name) ? elements[name] : new List<Element>(); }
		}
	}
}
