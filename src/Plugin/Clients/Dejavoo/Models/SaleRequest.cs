namespace Plugin.App.Clients.Dejavoo.Models
{
	/// <summary>
	///   The Dejavoo sale request.
	/// </summary>
	public class SaleRequest
	{
		/// <summary>
		///   Gets or sets the terminal profile number.
		/// </summary>
		public string Tpn { get; set; }
	}
}
