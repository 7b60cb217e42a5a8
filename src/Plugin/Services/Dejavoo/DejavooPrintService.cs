/*
 * Builds receipt markup as XElement trees for payments of the card payment type returned by
 * IDejavooPaymentsTypeService, using the pay data that the same service reads from each payment
 * item. Every layout runs through the private Add* helpers, which append to a shared "left"
 * element in order: restaurant header, copy label, payment lines, then the manual tip area,
 * signature line and suggested-tip table. The result either goes to a printer chosen by Print's
 * fallback chain or, in GetOrderReceipt, is returned as an after-cheque document for the host to
 * print with the check. Apart from the three injected services the class holds no state, so each
 * call builds its markup from scratch.
 */
namespace Plugin.App.Services.Dejavoo
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Linq;

	using Interfaces;

	using Resto.Front.Api;
	using Resto.Front.Api.Data.Device;
	using Resto.Front.Api.Data.Organization;
	using Resto.Front.Api.Data.Orders;
	using Resto.Front.Api.Data.Payments;
	using Resto.Front.Api.Data.Print;

	using Serilog;

	using Models;

	using Clients.Dejavoo.Models;

	/// <summary>
	///   Implements the <see cref="IDejavooPrintService"/> interface.
	/// </summary>
	public class DejavooPrintService : IDejavooPrintService
	{
		/// <summary>
		///   The logger.
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		///   The operation service
		/// </summary>
		private readonly IOperationService _operationService;

		/// <summary>
		///   The payments type service.
		/// </summary>
		private readonly IDejavooPaymentsTypeService _paymentsTypeService;

		/// <summary>
		/// Initializes a new instance of the <see cref="DejavooPrintService"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		/// <param name="operationService">The operation service.</param>
		/// <param name="paymentsTypeService">The payments type service.</param>
		public DejavooPrintService(ILogger logger, IOperationService operationService, IDejavooPaymentsTypeService paymentsTypeService)
		{
			_logger = logger;
			_operationService = operationService;
			_paymentsTypeService = paymentsTypeService;
		}

		/// <summary>
		///   Prints the payment receipt for the merchant.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		public void PrintPaymentReceiptForMerchant(IOrder order, IPaymentItem payment)
		{
			// Before the payment lines: restaurant header and the "MERCHANT COPY" label; after
			// them: tip area, signature line and tip table.
			this.PrintPaymentReceipt(order, payment, (additionalData, element) =>
			{
				this.AddRestaurantData(element);
				element.Add(new XElement("center", "Merchant Copy".ToUpper()));
			}, (additionalData, element) =>
				this.AddTipAreaForManuallySpecifying(order, payment, additionalData, element));
		}

		/// <summary>
		///   Prints the payment receipt for the customer.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		public void PrintPaymentReceiptForCustomer(IOrder order, IPaymentItem payment)
		{
			// Same layout as the merchant receipt; only the label differs, "CUSTOMER COPY".
			this.PrintPaymentReceipt(order, payment, (additionalData, element) =>
			{
				this.AddRestaurantData(element);
				element.Add(new XElement("center", "Customer Copy".ToUpper()));
			}, (additionalData, element) =>
				this.AddTipAreaForManuallySpecifying(order, payment, additionalData, element));
		}

		/// <summary>
		/// Gets the order receipt.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payments">The payments.</param>
		/// <returns>Print result.</returns>
		public BeforeDoCheckActionResult GetOrderReceipt(IOrder order, IEnumerable<IPaymentItem> payments)
		{
			var paymentType = this._paymentsTypeService.GetCardType();
			// Payment items of other types are ignored; if none match, an empty result is returned
			// and nothing is added to the check.
			var paymentItems = payments.Where(item => item.Type.Id == paymentType.Id);

			if (!paymentItems.Any())
			{
				this._logger.Information("[{ModuleName}][{MethodName}] There are no payments processed by the plugin.", nameof(DejavooPrintService), nameof(GetOrderReceipt));
				return new BeforeDoCheckActionResult();
			}

			var output = new XElement("left");

			// A single card payment is printed on the check itself with its tip area; with two or
			// more, the check gets only each payment's data lines and every payment also gets
			// separate merchant and customer slips.
			if (paymentItems.Count() == 1)
			{
				var paymentItem = paymentItems.First();
				var additionalData = this._paymentsTypeService.GetPayData(paymentItem);

				// Without pay data nothing is added, not even the separator, so the check carries
				// an empty "left" element.
				if (additionalData != null)
				{
					output.Add(new XElement("line"));
					this.AddPaymentData(order, paymentItem, output, additionalData);

					AddTipAreaForManuallySpecifying(order, paymentItem, additionalData, output);
				}
			}
			else
			{
				foreach (var paymentItem in paymentItems)
				{
					var additionalData = this._paymentsTypeService.GetPayData(paymentItem);
					output.Add(new XElement("line"));
					this.AddPaymentData(order, paymentItem, output, additionalData);

					// Each of these sends its slip to the printer at once, before the check markup
					// built here is returned.
					PrintPaymentReceiptForMerchant(order, paymentItem);
					PrintPaymentReceiptForCustomer(order, paymentItem);
				}
			}

			var result = new BeforeDoCheckActionResult();
			// The collected markup goes into AfterCheque as a single document.
			result.AfterCheque = new List<Document>(
				new[]
				{
					new Document
					{
						Markup = output
					}
				});

			return result;
		}

		/// <summary>
		///   Prints the response data.
		/// </summary>
		/// <param name="responseData">The response data.</param>
		/// <param name="description">The description.</param>
		public void PrintResponseData(ResponseData responseData, string description)
		{
			var output = new XElement("left");
			this.AddResponseData(output, responseData, description);

			var doc = new Document
			{
				Markup = output
			};

			this.Print(doc);
		}

		/// <summary>
		/// Prints the information.
		/// </summary>
		/// <param name="description">The description.</param>
		public void PrintInfo(string description)
		{
			var output = new XElement("left");
			// A null response makes AddResponseData print only the header, the merchant label and
			// the description.
			this.AddResponseData(output, null, description);

			var doc = new Document
			{
				Markup = output
			};

			this.Print(doc);
		}

		/// <summary>
		///   Prints the payment receipt.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		/// <param name="beforeGenerator">The before generator.</param>
		/// <param name="afterGenerator">The after generator.</param>
		private void PrintPaymentReceipt(
			IOrder order,
			IPaymentItem payment,
			Action<DejavooPayData, XElement> beforeGenerator = null,
			Action<DejavooPayData, XElement> afterGenerator = null)
		{
			var cardPaymentType = this._paymentsTypeService.GetCardType();
			// Silently does nothing for payments that are not the card type, so callers may pass
			// any payment.
			if (payment.Type.Id != cardPaymentType.Id)
			{
				return;
			}

			// May be null; both generators still run, and AddPaymentData then adds no lines.
			var additionalData = this._paymentsTypeService.GetPayData(payment);

			var output = new XElement("left");
			if (beforeGenerator != null)
			{
				beforeGenerator(additionalData, output);
			}

			this.AddPaymentData(order, payment, output, additionalData);
			if (afterGenerator != null)
			{
				afterGenerator(additionalData, output);
			}

			var doc = new Document
			{
				Markup = output
			};
			this.Print(doc);
		}

		/// <summary>
		///   Adds the payment data.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		/// <param name="result">The result.</param>
		/// <param name="additionalData">The additional data.</param>
		private void AddPaymentData(IOrder order, IPaymentItem payment, XElement result, DejavooPayData additionalData)
		{
			if (additionalData != null)
			{
				// Every field falls back to an empty string, so missing pay data values print
				// blank rather than failing.
				var pType = additionalData.PaymentType?.ToUpper() ?? string.Empty;
				var cardType = additionalData.CardType?.ToUpper() ?? string.Empty;
				// The asterisk is always added, so a missing last-4 prints as "*" alone.
				var panLast4 = "*" + (additionalData.Last4 ?? string.Empty);
				var refId = additionalData.ReferenceId ?? string.Empty;
				var authCode = additionalData.AuthCode ?? string.Empty;
				var transaction = additionalData.TransactionNumber ?? string.Empty;
				var batch = additionalData.BatchNumber ?? string.Empty;
				var orderNo = order.Number.ToString();
				var tpn = additionalData.CreateBody?.Tpn ?? string.Empty;
				// The tip item on the order wins; only when there is none is the pre-tip amount
				// from the pay data used.
				var tipSum = this._paymentsTypeService.GetTipItem(order, payment)?.Sum ?? additionalData.PreTips;
				var fee = additionalData.Fee;
				// For Amount 20.00, Fee 0.80 and tip 3.00 the total is 23.80, printed as "USD
				// $23.80" on the TOTAL AMOUNT line.
				var totalAmount = additionalData.Amount + fee + tipSum;

				result.Add(new XElement(
					"pair",
					new XAttribute("left", pType + " " + cardType),
					new XAttribute("right", panLast4)));

				result.Add(new XElement(
					"pair",
					new XAttribute("left", "ORDER NUMBER"),
					new XAttribute("right", "#" + orderNo)));

				result.Add(new XElement(
					"left",
					"RefID:" + refId));

				result.Add(new XElement(
					"pair",
					new XAttribute("left", "Resp:"),
					new XAttribute("right", "APPROVAL " + authCode)));

				result.Add(new XElement(
					"pair",
					new XAttribute("left", "TIP AMOUNT"),
					new XAttribute("right", $"USD ${tipSum:F2}")));

				result.Add(new XElement(
					"pair",
					new XAttribute("left", "FEE AMOUNT"),
					new XAttribute("right", $"USD ${fee:F2}")));

				result.Add(new XElement(
					"pair",
					new XAttribute("left", "TOTAL AMOUNT"),
					new XAttribute("right", $"USD ${totalAmount:F2}")));

				result.Add(new XElement(
					"pair",
					new XAttribute("left", "Trans #" + transaction + " TPN:" + tpn),
					new XAttribute("right", "Batch #" + batch)));
			}
		}

		/// <summary>
		///   Adds the response data.
		/// </summary>
		/// <param name="result">The result.</param>
		/// <param name="responseData">The response data.</param>
		/// <param name="description">The description.</param>
		private void AddResponseData(XElement result, ResponseData responseData, string description)
		{
			this.AddRestaurantData(result);
			result.Add(new XElement("center", "Merchant Copy".ToUpper()));

			// PrintInfo reaches this branch; a null description becomes an empty line.
			if (responseData == null)
			{
				result.Add(new XElement("left", description ?? string.Empty));
			}
			else
			{
				if (responseData.GeneralResponse != null)
				{
					var message = responseData.GeneralResponse.DetailedMessage?.ToUpper() ?? string.Empty;

					result.Add(new XElement(
						"left",
						new XElement("f2", message)));
				}

				// The caller's description sits between the detailed message and the response/code
				// pair.
				if (!string.IsNullOrWhiteSpace(description))
				{
					result.Add(new XElement(
						"left",
						description));
				}

				if (responseData.GeneralResponse != null)
				{
					var message = responseData.GeneralResponse.Message ?? string.Empty;
					var code = responseData.GeneralResponse.StatusCode ?? string.Empty;

					result.Add(new XElement("np"));
					result.Add(new XElement(
						"pair",
						new XAttribute("left", "Resp: " + message),
						new XAttribute("right", "Code: " + code)));
				}

				result.Add(new XElement("np"));
				// Date and time come from the local clock when printing, not from the response:
				// short date format of the current culture and 12-hour time with AM/PM.
				result.Add(new XElement(
					"pair",
					new XAttribute("left", DateTime.Now.ToString("d")),
					new XAttribute("right", DateTime.Now.ToString("hh:mm tt"))));

				result.Add(new XElement("np"));

				if (responseData.CardData != null)
				{
					var cardType = responseData.CardData?.CardType?.ToUpper() ?? string.Empty;
					var payType = responseData.PaymentType?.ToUpper() ?? string.Empty;
					var panLast4 = responseData.CardData?.Last4 ?? string.Empty;

					// The asterisk is only added when digits exist, unlike AddPaymentData, which
					// always adds it.
					if (!string.IsNullOrWhiteSpace(panLast4))
					{
						panLast4 = "*" + panLast4;
					}

					result.Add(new XElement(
					"pair",
					new XAttribute("left", payType + " " + cardType),
					new XAttribute("right", panLast4)));
				}

				var refId = responseData.ReferenceId ?? string.Empty;

				if (!string.IsNullOrWhiteSpace(refId))
				{
					result.Add(new XElement(
						"left",
						"RefID:" + refId));
				}

				if (responseData.Amounts != null)
				{
					var tipSum = responseData.Amounts.TipAmount;
					var fee = responseData.Amounts.FeeAmount;
					var totalAmount = responseData.Amounts.Amount + tipSum + fee;

					// The AMOUNT line is left out when amount plus tip plus fee is zero or
					// negative.
					if (totalAmount > 0)
					{
						result.Add(new XElement(
							"pair",
							new XAttribute("left", "AMOUNT"),
							new XAttribute("right", $"USD ${totalAmount:F2}")));
					}
				}

				var transaction = responseData.TransactionNumber ?? string.Empty;
				var batch = responseData.BatchNumber ?? string.Empty;

				if (!string.IsNullOrWhiteSpace(transaction))
				{
					transaction = "Trans #" + transaction;
				}

				if (!string.IsNullOrWhiteSpace(batch))
				{
					batch = "Batch #" + batch;
				}

				// This pair is always added; when either number is missing, that side is blank.
				result.Add(new XElement(
					"pair",
					new XAttribute("left", transaction),
					new XAttribute("right", batch)));

				if (responseData.GeneralResponse != null)
				{
					var message = responseData.GeneralResponse.Message?.ToUpper() ?? string.Empty;

					result.Add(new XElement(
						"center",
						new XElement("f2", message)));
				}
			}
		}

		/// <summary>
		///   Adds the restaurant data.
		/// </summary>
		/// <param name="result">The result.</param>
		private void AddRestaurantData(XElement result)
		{
			var restaurant = this._operationService.GetHostRestaurant();
			// Without a host restaurant the header, including its separator lines, is skipped
			// entirely.
			if (restaurant != null)
			{
				result.Add(new XElement("line"));

				result.Add(new XElement(
					"f2",
					restaurant.Name ?? string.Empty));

				result.Add(new XElement(
					"center",
					restaurant.Address ?? string.Empty));

				result.Add(new XElement("line"));
			}
		}

		/// <summary>
		///   Adds the tip area for manually specifying.
		/// </summary>
		/// <param name="order">The order.</param>
		/// <param name="payment">The payment.</param>
		/// <param name="additionalData">The additional data.</param>
		/// <param name="element">The element.</param>
		private void AddTipAreaForManuallySpecifying(IOrder order, IPaymentItem payment, DejavooPayData additionalData, XElement element)
		{
			var tip = this._paymentsTypeService.GetTip(order, payment);
			// A tip of zero or less means none has been entered, so blank TIP AMT and TOTAL AMT
			// lines are printed to fill in by hand.
			if (tip <= 0)
			{
				element.Add(new XElement("np"));
				element.Add(new XElement(
					"pair",
					new XAttribute("left", "TIP AMT"),
					new XAttribute("right", "$_____,___")));

				element.Add(new XElement(
					"pair",
					new XAttribute("left", "TOTAL AMT"),
					new XAttribute("right", "$_____,___")));
			}

			// The signature line is always printed, whatever the tip.
			element.Add(new XElement("np"));
			element.Add(new XElement("center", "________________________"));
			element.Add(new XElement("center", "signature"));

			// The suggested-tip table also needs pay data, because it is computed from its Amount
			// and Fee.
			if (tip <= 0 && additionalData != null)
			{
				element.Add(new XElement("np"));
				var tipsElements = new[] { 0.15M, 0.18M, 0.20M }.SelectMany((percent) =>
				{
					// The tip is a percent of Amount only, and Fee is added after: Amount 50.00,
					// Fee 2.00 at 15% gives tip $7.50 and total 50.00 × 1.15 + 2.00 = $59.50.
					var sum = additionalData.Amount * (1 + percent) + additionalData.Fee;
					return new object[]
					{
						new XElement("ct", String.Empty),
						new XElement("ct", $"{percent * 100M:F0}%"),
						new XElement("ct", $"${additionalData.Amount * percent:F2}"),
						new XElement("ct", $"${sum:F2}"),
						new XElement("ct", String.Empty)
					};
				}).ToArray();
				// Five columns, two narrow empty outer ones and three centered ones, so the header
				// row and each percent row each supply exactly five cells; SelectMany flattens the
				// rows in order after the header cells.
				var table = new XElement(
					"table",
					new XElement(
						"columns",
						new XElement("column", new XAttribute("width", 4)),
						new XElement("column", new XAttribute("align", "center")),
						new XElement("column", new XAttribute("align", "center")),
						new XElement("column", new XAttribute("align", "center")),
						new XElement("column", new XAttribute("width", 4))),
					new XElement(
						"cells",
						new XElement("ct", String.Empty),
						new XElement("ct", "Percent"),
						new XElement("ct", "Tip"),
						new XElement("ct", "Total"),
						new XElement("ct", String.Empty),
						tipsElements));
				element.Add(table);
			}
		}

		/// <summary>
		///   Prints the specified document.
		/// </summary>
		/// <param name="document">The document.</param>
		private void Print(Document document)
		{
			// Printers are tried in order: receipt cheque, bill, document, then the report printer
			// as the last resort.
			var receiptChequePrinter = this._operationService.TryGetReceiptChequePrinter(false);
			if (receiptChequePrinter == null)
			{
				receiptChequePrinter = this._operationService.TryGetBillPrinter(null, false);
			}

			if (receiptChequePrinter == null)
			{
				receiptChequePrinter = this._operationService.TryGetDocumentPrinter(null, false);
			}

			if (receiptChequePrinter == null)
			{
				receiptChequePrinter = this._operationService.GetReportPrinter();
			}

			this._operationService.Print(receiptChequePrinter, document, false);
		}
	}
}
