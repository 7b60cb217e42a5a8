namespace Plugin.App.Models
{
	/// <summary>
	///   The Dejavoo settings.
	/// </summary>
	public class DejavooConfig
	{
		/// <summary>
		///   Gets or sets the Dejavoo server address.
		/// </summary>
		public string Server { get; set; }

		/// <summary>
		///   Gets or sets the terminals.
		/// </summary>
		public DejavooTerminal[] Terminals { get; set; }
	}
}
