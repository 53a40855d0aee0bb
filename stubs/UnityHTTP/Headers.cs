// Stand-in for UnityHTTP's HTTP.Headers (the UnityHTTP library): header names (case-insensitive)
// with their values, for a request or a response.
using System;
using System.Collections.Generic;

namespace HTTP
{
	public class Headers
	{
		private readonly Dictionary<string, List<string>> values = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

		public ICollection<string> Keys { get { return values.Keys; } }

		public void Set(string name, string value)
		{
			values[name] = new List<string> { value };
		}

		// Several values of one header come back joined by ", ".
		public string Get(string name)
		{
			List<string> list;
			return values.TryGetValue(name, out list) ? string.Join(", ", list) : null;
		}

		internal void Add(string name, string value)
		{
			List<string> list;
			if (!values.TryGetValue(name, out list))
			{
				list = new List<string>();
				values[name] = list;
			}
			list.Add(value);
		}
	}
}
