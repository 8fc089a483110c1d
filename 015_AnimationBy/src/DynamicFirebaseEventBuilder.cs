using System.Collections;
using System.Collections.Generic;

namespace Firebase.Dynamic
{
	/// <summary>
	/// An analytics event: its name and the parameters added to it as to a collection.
	/// </summary>
	public class DynamicFirebaseEventBuilder : IEnumerable<KeyValuePair<string, object>>
	{
		private readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();

		public DynamicFirebaseEventBuilder(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public void Add(string name, object value)
		{
			m_parameters[name] = value;
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => m_parameters.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
