namespace Plugin.App.Clients.Dejavoo.Models
{
	/// <summary>
	///   A Dejavoo terminal response.
	/// </summary>
	public class ResponseData
	{
		/// <summary>
		///   Gets or sets the general response.
		/// </summary>
		public GeneralResponse GeneralResponse { get; set; }

		/// <summary>
		///   Gets or sets the card.
		/// </summary>
		public CardData CardData { get; set; }

		/// <summary>
		///   Gets or sets the payment type.
		/// </summary>
		public string PaymentType { get; set; }

		/// <summary>
		///   Gets or sets the reference identifier.
		/// </summary>
		public string ReferenceId { get; set; }

		/// <summary>
		///   Gets or sets the amounts.
		/// </summary>
		public Amounts Amounts { get; set; }

		/// <summary>
		///   Gets or sets the transaction number.
		/// </summary>
		public string TransactionNumber { get; set; }

		/// <summary>
		///   Gets or sets the batch number.
		/// </summary>
		public string BatchNumber { get; set; }
	}
}
