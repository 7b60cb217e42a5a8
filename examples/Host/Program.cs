/*
 * Runs the plug-in against the in-process Host, which takes both the operation and integration
 * roles. It wires the host into PluginContext and then constructs DejavooPlugin, which registers
 * its payment processor and cheque task processor on the host. It calls the registered processor's
 * CollectData, then builds one card-paid order and prints the after-cheque documents that each
 * registered cheque task processor returns.
 */
namespace Example
{
	using System;
	using System.IO;

	using Plugin.App;

	using Resto.Front.Api;
	using Resto.Front.Api.Data.Payments;
	using Resto.Front.Api.Data.Print;
	using Resto.Front.Api.Exceptions;
	using Resto.Front.Api.StandIn;

	/// <summary>
	///   Does iikoFront's part: starts the plug-in on the stand-in host.
	/// </summary>
	public static class Program
	{
		/// <summary>
		///   Starts the plug-in, adds a fee payment by hand, and prints an order's cheque slips.
		/// </summary>
		public static void Main()
		{
			var card = new PaymentType { Kind = PaymentTypeKind.Card };
			// The plug-in's constructor reads its configuration and writes logs/dejavoo.log under
			// ConfigsDirectoryPath, here the current directory.
			var host = new Host
			{
				Restaurant = new Restaurant { Name = "Blue Cafe", Address = "1 Main St" },
				ReceiptPrinter = new Printer(),
				ConfigsDirectoryPath = Directory.GetCurrentDirectory(),
			};
			host.PaymentTypes.Add(card);
			// Both must be set before DejavooPlugin is constructed, since its constructor reads
			// them.
			PluginContext.Operations = host;
			PluginContext.Integration = host;

			// Disposing removes the registrations and flushes the log, so all calls on the
			// registered processors stay inside this block.
			using (new DejavooPlugin())
			{
				// Index 0 is the one payment processor the constructor registered; an empty list
				// would throw here.
				var paymentSystem = host.PaymentSystems[0];
				Console.WriteLine("Payment system: " + paymentSystem.PaymentSystemName + " (" + paymentSystem.PaymentSystemKey + ")");
				try
				{
					paymentSystem.CollectData(Guid.NewGuid(), card.Id, null, null, null, new PaymentDataContext());
				}
				catch (PaymentActionFailedException ex)
				{
					Console.WriteLine("Fee payment added by hand: " + ex.Message);
				}

				var order = new Order { Number = 1 };
				// Sum is left at 0; the single-quoted JSON is accepted by JsonConvert when
				// GetPayData reads it.
				order.Payments.Add(new PaymentItem { Type = card, CustomData = "{'PaymentType':'Credit','CardType':'Visa','Last4':'4242','AuthCode':'A1','TransactionNumber':'15','BatchNumber':'3','Fee':1.2,'Amount':40}" });
				// GetOrderById looks orders up with Single, so the order must be added before the
				// cheque hook runs.
				host.Orders.Add(order);
				foreach (var chequeTaskProcessor in host.ChequeTaskProcessors)
				{
					foreach (var document in chequeTaskProcessor.BeforeDoCheckAction(new ChequeTask { OrderId = order.Id }).AfterCheque)
					{
						Console.WriteLine("After cheque of order #" + order.Number + ":" + Environment.NewLine + document.Markup);
					}
				}
			}
		}
	}
}
