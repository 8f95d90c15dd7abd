namespace NETWORKLIST
{
	/// <summary>
	/// The event arguments. The sinks pass them on as the host sends them, so no member is
	/// declared.
	/// </summary>
	public enum NLM_CONNECTIVITY
	{
	}

	public enum NLM_NETWORK_PROPERTY_CHANGE
	{
	}

	public enum NLM_CONNECTION_PROPERTY_CHANGE
	{
	}
}
