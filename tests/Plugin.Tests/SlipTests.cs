/*
 * Drives the print service on a fake host whose receipt printer records every document, then
 * searches the printed markup text. The tests cover the merchant and customer copies with their
 * restaurant, card, terminal and amount lines, the suggested-tip table, a tip item taking
 * precedence over stored pre-tips, the printer fallback order, the order's after-cheque slip, and
 * the response and info slips. Payment data is JSON in each payment's custom data, which
 * GetPayData parses.
 */
namespace Plugin.Tests
{
	using System.Linq;

	using Plugin.App.Clients.Dejavoo.Models;
	using Plugin.App.Services.Dejavoo;

	using Resto.Front.Api.Data.Payments;
	using Resto.Front.Api.StandIn;

	using Serilog;

	using Xunit;

	public class SlipTests
	{
		/// <summary>
		/// The restaurant name and address are expected in the slip header.
		/// </summary>
		private readonly Host _host = new Host { Restaurant = new Restaurant { Name = "Blue Cafe", Address = "1 Main St" }, ReceiptPrinter = new Printer() };

		private readonly PaymentType _card = new PaymentType { Kind = PaymentTypeKind.Card };

		private readonly DejavooPrintService _service;

		public SlipTests()
		{
			// Cash is added first, so PaymentTypes[0] is a non-card type for the negative cases,
			// while GetCardType's First still finds _card.
			this._host.PaymentTypes.Add(new PaymentType { Kind = PaymentTypeKind.Cash });
			this._host.PaymentTypes.Add(this._card);
			this._service = new DejavooPrintService(new LoggerConfiguration().CreateLogger(), this._host, new DejavooPaymentsTypeService(this._host));
		}

		internal static Order NewOrder(params PaymentItem[] payments)
		{
			var order = new Order { Number = 42 };
			order.Payments.AddRange(payments);
			return order;
		}

		internal static PaymentItem CardPayment(IPaymentType type, string last4)
		{
			// Json.NET accepts these single-quoted names. With no PreTips and no tip item, GetTip
			// yields 0, so the total is 20 + 1.5 = 21.50.
			return new PaymentItem { Type = type, CustomData = "{'PaymentType':'Credit','CardType':'Visa','Last4':'" + last4 + "','CreateBody':{'Tpn':'T9'},'Fee':1.5,'Amount':20}" };
		}

		private string Printed()
		{
			return string.Join("\n", this._host.ReceiptPrinter.Printed.Select(document => document.Markup.ToString()));
		}

		[Fact]
		public void CopiesWithoutTipPrintTheTipTable()
		{
			var order = NewOrder(CardPayment(this._card, "1234"));
			this._service.PrintPaymentReceiptForMerchant(order, order.Payments[0]);
			this._service.PrintPaymentReceiptForCustomer(order, order.Payments[0]);

			var printed = this.Printed();
			// The suggested tips are percentages of Amount 20, and each total also adds the fee:
			// 15% gives $3.00 and 20 + 1.5 + 3 = $24.50, 18% gives $3.60 and $25.10, and 20% gives
			// $4.00 and $25.50.
			foreach (var text in new[] { "Blue Cafe", "1 Main St", "MERCHANT COPY", "CUSTOMER COPY", "left=\"CREDIT VISA\" right=\"*1234\"", "#42", "TPN:T9",
				"left=\"TIP AMOUNT\" right=\"USD $0.00\"", "left=\"FEE AMOUNT\" right=\"USD $1.50\"", "left=\"TOTAL AMOUNT\" right=\"USD $21.50\"",
				"TIP AMT", "<ct>15%</ct>", "<ct>$3.00</ct>", "<ct>$24.50</ct>", "<ct>18%</ct>", "<ct>$25.10</ct>", "<ct>20%</ct>", "<ct>$25.50</ct>" })
			{
				Assert.Contains(text, printed);
			}
		}

		[Fact]
		public void CopyWithTipItemElsePreTipsPrintsThatTip()
		{
			var payment = CardPayment(this._card, "1234");
			// Inserts PreTips 3 into the JSON just ahead of the fee.
			payment.CustomData = payment.CustomData.Replace("'Fee'", "'PreTips':3,'Fee'");
			var order = NewOrder(payment);
			this._service.PrintPaymentReceiptForCustomer(order, payment);
			// The first print sees no tip item, so GetTip falls back to PreTips 3 (total $24.50).
			// From here on, this tip item of the card type wins with Sum 4 (total $25.50).
			order.Donations.Add(new PaymentItem { Type = this._card, Sum = 4 });
			this._service.PrintPaymentReceiptForCustomer(order, payment);

			var printed = this.Printed();
			Assert.Contains("left=\"TIP AMOUNT\" right=\"USD $3.00\"", printed);
			Assert.Contains("left=\"TOTAL AMOUNT\" right=\"USD $24.50\"", printed);
			Assert.Contains("left=\"TIP AMOUNT\" right=\"USD $4.00\"", printed);
			Assert.Contains("left=\"TOTAL AMOUNT\" right=\"USD $25.50\"", printed);
			// When a tip is known, the test expects neither the blank TIP AMT line nor the
			// suggestion table.
			Assert.DoesNotContain("TIP AMT", printed);
			Assert.DoesNotContain("<table>", printed);
		}

		[Fact]
		public void CopyWithoutPayDataPrintsTheTipAreaAlone()
		{
			// With no custom data, GetPayData returns null. The test expects the blank tip line
			// but no table.
			var order = NewOrder(new PaymentItem { Type = this._card });
			this._service.PrintPaymentReceiptForMerchant(order, order.Payments[0]);

			var printed = this.Printed();
			Assert.Contains("TIP AMT", printed);
			Assert.DoesNotContain("<table>", printed);
		}

		[Fact]
		public void PaymentOfAnotherTypePrintsNothing()
		{
			// PaymentTypes[0] is the cash type, so the payment does not match the card type and
			// nothing is printed.
			var order = NewOrder(CardPayment(this._host.PaymentTypes[0], "1234"));
			this._service.PrintPaymentReceiptForMerchant(order, order.Payments[0]);
			Assert.Empty(this._host.ReceiptPrinter.Printed);
		}

		[Fact]
		public void PrintsOnReceiptElseBillElseDocumentElseReportPrinter()
		{
			// Printers are attached from the last fallback to the first, so each PrintInfo call
			// lands on the most preferred printer present at that moment. Each printer ends with
			// exactly one document, and that document's last element holds the description.
			var printers = new[] { this._host.ReceiptPrinter, new Printer(), new Printer(), new Printer() };
			this._host.ReceiptPrinter = null;
			this._host.ReportPrinter = printers[3];
			this._service.PrintInfo("report");
			this._host.DocumentPrinter = printers[2];
			this._service.PrintInfo("document");
			this._host.BillPrinter = printers[1];
			this._service.PrintInfo("bill");
			this._host.ReceiptPrinter = printers[0];
			this._service.PrintInfo("receipt");

			Assert.Equal(new[] { "receipt", "bill", "document", "report" }, printers.Select(printer => printer.Printed.Single().Markup.Elements().Last().Value));
		}

		[Fact]
		public void OrderReceiptHasASlipForEachCardPayment()
		{
			var cash = NewOrder(CardPayment(this._host.PaymentTypes[0], "1234"));
			// An order without a card payment leaves AfterCheque null.
			Assert.Null(this._service.GetOrderReceipt(cash, cash.Payments).AfterCheque);

			var one = NewOrder(CardPayment(this._card, "1111"));
			var slip = this._service.GetOrderReceipt(one, one.Payments).AfterCheque.Single().Markup.ToString();
			Assert.Contains("*1111", slip);
			Assert.Contains("TIP AMT", slip);
			// With one card payment, the slip is returned in AfterCheque and nothing is printed
			// directly.
			Assert.Empty(this._host.ReceiptPrinter.Printed);

			var two = NewOrder(CardPayment(this._card, "1111"), CardPayment(this._card, "2222"));
			slip = this._service.GetOrderReceipt(two, two.Payments).AfterCheque.Single().Markup.ToString();
			Assert.Contains("*1111", slip);
			Assert.Contains("*2222", slip);
			// With two card payments, one AfterCheque document still holds both cards, and the
			// receipt printer also receives four documents.
			Assert.Equal(4, this._host.ReceiptPrinter.Printed.Count);
			// Split gives one more piece than the number of matches, so this counts two MERCHANT
			// COPY headers.
			Assert.Equal(2, this.Printed().Split("MERCHANT COPY").Length - 1);
		}

		[Fact]
		public void ResponseAndInfoSlipsPrint()
		{
			this._service.PrintResponseData(
				new ResponseData
				{
					GeneralResponse = new GeneralResponse { DetailedMessage = "Approved ok", Message = "Approved", StatusCode = "00" },
					CardData = new CardData { CardType = "Visa", Last4 = "1234" },
					PaymentType = "Credit",
					Amounts = new Amounts { Amount = 10, TipAmount = 2, FeeAmount = 1 },
					TransactionNumber = "7",
					BatchNumber = "3",
				},
				"Sale");
			this._service.PrintInfo("Terminal offline");

			var printed = this.Printed();
			// AMOUNT adds Amount 10, tip 2 and fee 1 to give $13.00. The detailed message appears
			// upper-cased inside f2.
			foreach (var text in new[] { "<f2>APPROVED OK</f2>", "Sale", "left=\"Resp: Approved\" right=\"Code: 00\"", "left=\"CREDIT VISA\" right=\"*1234\"",
				"left=\"AMOUNT\" right=\"USD $13.00\"", "left=\"Trans #7\" right=\"Batch #3\"", "Terminal offline" })
			{
				Assert.Contains(text, printed);
			}
		}
	}
}
