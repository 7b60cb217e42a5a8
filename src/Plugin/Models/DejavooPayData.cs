namespace Plugin.App.Models
{
	/// <summary>
	///   The Dejavoo payment data stored with a payment.
	/// </summary>
	public class DejavooPayData
	{
		/// <summary>
		///   Gets or sets the payment type.
		/// </summary>
		public string PaymentType { get; set; }

		/// <summary>
		///   Gets or sets the card type.
		/// </summary>
		public string CardType { get; set; }

		/// <summary>
		///   Gets or sets the last four digits of the card.
		/// </summary>
		public string Last4 { get; set; }

		/// <summary>
		///   Gets or sets the reference identifier.
		/// </summary>
		public string ReferenceId { get; set; }

		/// <summary>
		///   Gets or sets the authorization code.
		/// </summary>
		public string AuthCode { get; set; }

		/// <summary>
		///   Gets or sets the transaction number.
		/// </summary>
		public string TransactionNumber { get; set; }

		/// <summary>
		///   Gets or sets the batch number.
		/// </summary>
		public string BatchNumber { get; set; }

		/// <summary>
		///   Gets or sets the request that created the payment.
		/// </summary>
		public Clients.Dejavoo.Models.SaleRequest CreateBody { get; set; }

		/// <summary>
		///   Gets or sets the tips given before the payment.
		/// </summary>
		public decimal PreTips { get; set; }

		/// <summary>
		///   Gets or sets the fee.
		/// </summary>
		public decimal Fee { get; set; }

		/// <summary>
		///   Gets or sets the amount.
		/// </summary>
		public decimal Amount { get; set; }
	}
}
