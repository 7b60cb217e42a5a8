namespace Plugin.App.Models
{
	/// <summary>
	///   A Dejavoo terminal of the settings.
	/// </summary>
	public class DejavooTerminal
	{
	}
}
