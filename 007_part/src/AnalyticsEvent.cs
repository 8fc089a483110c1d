/*
 * Holds an analytics event as a name plus a dictionary of named parameters for
 * AnalyticsManager.EmitEvent. Because it is a struct, copies share the same dictionary reference
 * once one exists.
 */
using System.Collections.Generic;
using System.Text;

public struct AnalyticsEvent
{
	private string m_name;

	private Dictionary<string, object> m_parameters;

	public string Name
	{
		get
		{
			return m_name;
		}
	}

	public Dictionary<string, object> Parameters
	{
		get
		{
			return m_parameters;
		}
		set
		{
			m_parameters = value;
		}
	}

	public AnalyticsEvent(string name)
	{
		m_name = name;
		m_parameters = new Dictionary<string, object>();
	}

	public AnalyticsEvent(string name, Dictionary<string, object> parameters)
	{
		m_name = name;
		m_parameters = parameters;
	}

	public void AddParameter(string parameterName, object value)
	{
		// Creates the dictionary on first use, so a default-constructed event can take parameters.
		// Adding an existing name overwrites its value.
		if (m_parameters == null)
		{
			m_parameters = new Dictionary<string, object>();
		}
		m_parameters[parameterName] = value;
	}

	public override string ToString()
	{
		StringBuilder builder = new StringBuilder();
		builder.Append(m_name);
		if (m_parameters != null)
		{
			foreach (KeyValuePair<string, object> parameter in m_parameters)
			{
				// Produces text such as "ads_error operation=show code=5", with parameters in
				// dictionary order.
				builder.Append(' ').Append(parameter.Key).Append('=').Append(parameter.Value);
			}
		}
		return builder.ToString();
	}
}
