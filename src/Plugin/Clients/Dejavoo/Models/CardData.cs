namespace Plugin.App.Clients.Dejavoo.Models
{
	/// <summary>
	///   The card of a Dejavoo response.
	/// </summary>
	public class CardData
	{
		/// <summary>
		///   Gets or sets the card type.
		/// </summary>
		public string CardType { get; set; }

		/// <summary>
		///   Gets or sets the last four digits of the card.
		/// </summary>
		public string Last4 { get; set; }
	}
}
