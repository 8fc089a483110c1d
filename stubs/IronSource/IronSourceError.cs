// ironSource ads SDK (IronSourceError): plain stand-in; an error code and its description.
public class IronSourceError
{
	private readonly int m_code;
	private readonly string m_description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		m_code = errorCode;
		m_description = errorDescription;
	}

	public int getCode() => m_code;

	public override string ToString() => m_code + " : " + m_description;
}
