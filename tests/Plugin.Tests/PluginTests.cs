/*
 * Starts the real plug-in against a fake host that serves as both the operation and the
 * integration service. The tests check that construction registers one payment system and one
 * cheque hook, that disposing removes both, and that the hook returns the card slip of an order.
 * The constructor points PluginContext at the new host before any plug-in is built, because the
 * plug-in reads it in its own constructor.
 */
namespace Plugin.Tests
{
	using System.IO;
	using System.Linq;

	using Plugin.App;

	using Resto.Front.Api;
	using Resto.Front.Api.Data.Payments;
	using Resto.Front.Api.Data.Print;
	using Resto.Front.Api.StandIn;

	using Xunit;

	public class PluginTests
	{
		/// <summary>
		/// A fresh empty temporary folder, so no settings file is found and the log file goes under
		/// its logs subfolder.
		/// </summary>
		private readonly Host _host = new Host { ConfigsDirectoryPath = Directory.CreateTempSubdirectory().FullName };

		public PluginTests()
		{
			this._host.PaymentTypes.Add(new PaymentType { Kind = PaymentTypeKind.Card });
			PluginContext.Operations = this._host;
			PluginContext.Integration = this._host;
		}

		[Fact]
		public void StartRegistersPaymentSystemAndChequeHookAndDisposeRemovesThem()
		{
			using (new DejavooPlugin())
			{
				var paymentSystem = Assert.Single(this._host.PaymentSystems);
				Assert.Equal("dejavoo_fee_payment", paymentSystem.PaymentSystemKey);
				Assert.Equal("Dejavoo Fee Pay", paymentSystem.PaymentSystemName);
				Assert.Single(this._host.ChequeTaskProcessors);
			}

			Assert.Empty(this._host.PaymentSystems);
			Assert.Empty(this._host.ChequeTaskProcessors);
		}

		[Fact]
		public void ChequeOfCardPaidOrderGetsTheSlip()
		{
			// Here PaymentTypes[0] is the card type added in the constructor, unlike in SlipTests,
			// where index 0 is cash.
			var order = SlipTests.NewOrder(SlipTests.CardPayment(this._host.PaymentTypes[0], "1234"));
			this._host.Orders.Add(order);

			using (new DejavooPlugin())
			{
				var result = this._host.ChequeTaskProcessors.Single().BeforeDoCheckAction(new ChequeTask { OrderId = order.Id });
				var slip = result.AfterCheque.Single().Markup.ToString();
				Assert.Contains("#42", slip);
				// The total comes from Amount 20 plus Fee 1.5 plus a tip of 0, which gives $21.50.
				Assert.Contains("left=\"TOTAL AMOUNT\" right=\"USD $21.50\"", slip);
			}
		}
	}
}
