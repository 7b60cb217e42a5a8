namespace Plugin.App.Processors
{
	using Interfaces;

	using Resto.Front.Api;
	using Resto.Front.Api.Data.Print;

	/// <summary>
	///   Adds the Dejavoo payment slip after an order's cheque.
	/// </summary>
	public sealed class DejavooChequeTaskProcessor : IChequeTaskProcessor
	{
		/// <summary>
		///   The operation service.
		/// </summary>
		private readonly IOperationService _operationService;

		/// <summary>
		///   The print service.
		/// </summary>
		private readonly IDejavooPrintService _printService;

		/// <summary>
		///   Initializes a new instance of the <see cref="DejavooChequeTaskProcessor"/> class.
		/// </summary>
		/// <param name="operationService">The operation service.</param>
		/// <param name="printService">The print service.</param>
		public DejavooChequeTaskProcessor(IOperationService operationService, IDejavooPrintService printService)
		{
			this._operationService = operationService;
			this._printService = printService;
		}

		/// <inheritdoc />
		public BeforeDoCheckActionResult BeforeDoCheckAction(ChequeTask chequeTask)
		{
			var order = this._operationService.GetOrderById(chequeTask.OrderId);
			return this._printService.GetOrderReceipt(order, order.Payments);
		}
	}
}
