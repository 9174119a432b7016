using System;
using System.Collections.Generic;

namespace Zalmera
{
	/// <summary>
	/// Our Class to Serialized.
	/// </summary>
	[Serializable]
	public sealed class Save
	{
		/// <summary>
		/// One dictionary per value type, so a key is looked up by its type, and the same key name
		/// may exist in each.
		/// </summary>
		public Dictionary<string, int>		intDictionary 	= new Dictionary<string, int>();
		public Dictionary<string, float>	floatDictionary	= new Dictionary<string, float>();
		public Dictionary<string, string>	stringDictionary	= new Dictionary<string, string>();
		public Dictionary<string, bool>		boolDictionary	= new Dictionary<string, bool>();

		/// <summary>
		/// Each dictionary starts with one placeholder entry, so a new Save never holds empty
		/// dictionaries.
		/// </summary>
		public Save()
		{	// Usually use in the case that there is no data to load. so it's default data.
			intDictionary.Add("intKey", 0);
			floatDictionary.Add("floatKey", 0.0f);
			stringDictionary.Add("stringKey", "empty");
			boolDictionary.Add("boolKey", false);
		}
	}
}
