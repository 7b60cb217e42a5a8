namespace Plugin.App.Services.Dejavoo
{
	using System.Linq;

	using Interfaces;

	using Models;

	using Newtonsoft.Json;

	using Resto.Front.Api;
	using Resto.Front.Api.Data.Orders;
	using Resto.Front.Api.Data.Payments;

	/// <summary>
	///   Implements the <see cref="IDejavooPaymentsTypeService"/> interface.
	/// </summary>
	public class DejavooPaymentsTypeService : IDejavooPaymentsTypeService
	{
		/// <summary>
		///   The operation service.
		/// </summary>
		private readonly IOperationService _operationService;

		/// <summary>
		///   Initializes a new instance of the <see cref="DejavooPaymentsTypeService"/> class.
		/// </summary>
		/// <param name="operationService">The operation service.</param>
		public DejavooPaymentsTypeService(IOperationService operationService)
		{
			this._operationService = operationService;
		}

		/// <inheritdoc />
		public IPaymentType GetCardType()
		{
			return this._operationService.GetPaymentTypes().First(type => type.Kind == PaymentTypeKind.Card);
		}

		/// <inheritdoc />
		public DejavooPayData GetPayData(IPaymentItem payment)
		{
			return string.IsNullOrWhiteSpace(payment.CustomData) ? null : JsonConvert.DeserializeObject<DejavooPayData>(payment.CustomData);
		}

		/// <inheritdoc />
		public IDonationItem GetTipItem(IOrder order, IPaymentItem payment)
		{
			return order.Donations.FirstOrDefault(item => item.Type.Id == payment.Type.Id);
		}

		/// <inheritdoc />
		public decimal GetTip(IOrder order, IPaymentItem payment)
		{
			return this.GetTipItem(order, payment)?.Sum ?? this.GetPayData(payment)?.PreTips ?? 0;
		}
	}
}
