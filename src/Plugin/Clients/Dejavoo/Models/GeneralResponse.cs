namespace Plugin.App.Clients.Dejavoo.Models
{
	/// <summary>
	///   The general part of a Dejavoo response.
	/// </summary>
	public class GeneralResponse
	{
		/// <summary>
		///   Gets or sets the detailed message.
		/// </summary>
		public string DetailedMessage { get; set; }

		/// <summary>
		///   Gets or sets the message.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		///   Gets or sets the status code.
		/// </summary>
		public string StatusCode { get; set; }
	}
}
