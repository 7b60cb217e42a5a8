namespace Plugin.App.Interfaces
{
	using Models;

	using Resto.Front.Api.Data.Orders;
	using Resto.Front.Api.Data.Payments;

	/// <summary>
	///   Finds the Dejavoo payment data of the host.
	/// </summary>
	public interface IDejavooPaymentsTypeService
	{
		/// <summary>
		///   Gets the payment type that Dejavoo card payments are booked under.
		/// </summary>
		/// <returns>The card payment type.</returns>
		IPaymentType GetCardType();

		/// <summary>
		///   Gets the Dejavoo data stored with the payment.
		/// </summary>
		/// <param name="payment">The payment.</param>
		/// <returns>The pay data, or null.</returns>
		DejavooPayData GetPayData(IPaymentItem payment);

		/// <summary>
		///   Gets the order's tip item paid with the payment's type.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		/// <returns>The tip item, or null.</returns>
		IDonationItem GetTipItem(IOrder order, IPaymentItem payment);

		/// <summary>
		///   Gets the tip of the payment.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		/// <returns>The tip.</returns>
		decimal GetTip(IOrder order, IPaymentItem payment);
	}
}
