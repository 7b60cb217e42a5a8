namespace Plugin.App.Clients.Dejavoo.Models
{
	/// <summary>
	///   The amounts of a Dejavoo response.
	/// </summary>
	public class Amounts
	{
		/// <summary>
		///   Gets or sets the tip amount.
		/// </summary>
		public decimal TipAmount { get; set; }

		/// <summary>
		///   Gets or sets the fee amount.
		/// </summary>
		public decimal FeeAmount { get; set; }

		/// <summary>
		///   Gets or sets the amount.
		/// </summary>
		public decimal Amount { get; set; }
	}
}
