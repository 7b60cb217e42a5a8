/*
 * Registers a payment system under the fixed key and display name below; apart from CollectData,
 * its handlers only log the call by method name and do no payment work. CollectData rejects the
 * payment when the payment data context carries no custom data, so this type is refused unless the
 * code adding it supplies that data. That rejection is rethrown as PaymentActionFailedException,
 * while any other exception during the check is logged and swallowed, so it does not stop the
 * payment. The static key and name back the instance properties, so both always return the same
 * values.
 */
namespace Plugin.App.Processors
{
	using System;

	using Resto.Front.Api;
	using Resto.Front.Api.Data.Orders;
	using Resto.Front.Api.Data.Organization;
	using Resto.Front.Api.Data.Payments;
	using Resto.Front.Api.Data.Security;
	using Resto.Front.Api.Exceptions;

	using Serilog;

	using Sdk.Attributes;

	/// <summary>
	///   Additional Fee Payment Processing.
	/// </summary>
	/// <seealso cref="IPaymentProcessor" />
	[PrecreationAttribute]
	public sealed class DejavooFeePaymentProcessor : IPaymentProcessor
	{
		/// <summary>
		///   The logger.
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		///   Gets the payment system key.
		/// </summary>
		/// <value>
		///   The payment system key.
		/// </value>
		public static string SystemKey
		{
			// Fixed key returned both here and through PaymentSystemKey, so the static and
			// instance views cannot differ.
			get { return "dejavoo_fee_payment"; }
		}

		/// <summary>
		///   Gets the name of the payment system.
		/// </summary>
		/// <value>
		///   The name of the payment system.
		/// </value>
		public static string SystemName
		{
			get { return "Dejavoo Fee Pay"; }
		}

		/// <summary>
		///   Gets the payment system key.
		/// </summary>
		/// <value>
		///   The payment system key.
		/// </value>
		public string PaymentSystemKey
		{
			get { return SystemKey; }
		}

		/// <summary>
		///   Gets the name of the payment system.
		/// </summary>
		/// <value>
		///   The name of the payment system.
		/// </value>
		public string PaymentSystemName
		{
			get { return SystemName; }
		}

		public DejavooFeePaymentProcessor(ILogger logger)
		{
			_logger = logger;
		}

		/// <summary>
		/// Always returns false after logging, whatever the sum, order or context.
		/// </summary>
		public bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context)
		{
			_logger.Information("Call {MethodName}", nameof(this.CanPaySilently));
			return false;
		}

		public void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, Resto.Front.Api.UI.IViewManager viewManager, IPaymentDataContext context)
		{
			try
			{
				// The custom data is the only thing checked: null, empty or whitespace-only data
				// all count as missing and reject the payment.
				var jsonString = context.GetCustomData();
				if (string.IsNullOrWhiteSpace(jsonString))
				{
					throw new PaymentActionFailedException("This payment type cannot be added manually.");
				}
			}
			catch (PaymentActionFailedException)
			{
				// Rethrown unchanged so the rejection reaches the caller instead of falling into
				// the general handler below.
				throw;
			}
			catch (Exception ex)
			{
				// Any other failure is logged through the static Serilog Log rather than _logger
				// and is not rethrown, so CollectData returns normally.
				Log.Error(ex, ex.Message);
			}
		}

		public void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, Resto.Front.Api.UI.IViewManager viewManager, IPaymentDataContext context)
		{
			_logger.Information("Call {MethodName}", nameof(this.EmergencyCancelPayment));
		}

		public void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
		{
			_logger.Information("Call {MethodName}", nameof(this.EmergencyCancelPaymentSilently));
		}

		public void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operations, IReceiptPrinter printer, Resto.Front.Api.UI.IViewManager viewManager, IPaymentDataContext context)
		{
			_logger.Information("Call {MethodName}", nameof(this.OnPaymentAdded));
		}

		public bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, Resto.Front.Api.UI.IViewManager viewManager, IPaymentDataContext context)
		{
			_logger.Information("Call {MethodName}", nameof(this.OnPreliminaryPaymentEditing));
			// Always returns false after logging, for every order and payment item.
			return false;
		}

		public void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, Resto.Front.Api.UI.IViewManager viewManager, IPaymentDataContext context)
		{
			// No terminal or network call is made for this payment type; the method only logs.
			_logger.Information("Call {MethodName}", nameof(this.Pay));
		}

		public void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context)
		{
			_logger.Information("Call {MethodName}", nameof(this.PaySilently));
		}

		public void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, Resto.Front.Api.UI.IViewManager viewManager, IPaymentDataContext context)
		{
			_logger.Information("Call {MethodName}", nameof(this.ReturnPayment));
		}

		public void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, Resto.Front.Api.UI.IViewManager viewManager)
		{
			_logger.Information("Call {MethodName}", nameof(this.ReturnPaymentWithoutOrder));
		}
	}
}
