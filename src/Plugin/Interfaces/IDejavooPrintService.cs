namespace Plugin.App.Interfaces
{
	using System.Collections.Generic;

	using Clients.Dejavoo.Models;

	using Resto.Front.Api.Data.Orders;
	using Resto.Front.Api.Data.Print;

	/// <summary>
	///   Prints the Dejavoo card slips.
	/// </summary>
	public interface IDejavooPrintService
	{
		/// <summary>
		///   Prints the payment receipt for the merchant.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		void PrintPaymentReceiptForMerchant(IOrder order, IPaymentItem payment);

		/// <summary>
		///   Prints the payment receipt for the customer.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		void PrintPaymentReceiptForCustomer(IOrder order, IPaymentItem payment);

		/// <summary>
		///   Gets the order receipt.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payments">The payments.</param>
		/// <returns>Print result.</returns>
		BeforeDoCheckActionResult GetOrderReceipt(IOrder order, IEnumerable<IPaymentItem> payments);

		/// <summary>
		///   Prints the response data.
		/// </summary>
		/// <param name="responseData">The response data.</param>
		/// <param name="description">The description.</param>
		void PrintResponseData(ResponseData responseData, string description);

		/// <summary>
		///   Prints the information.
		/// </summary>
		/// <param name="description">The description.</param>
		void PrintInfo(string description);
	}
}
