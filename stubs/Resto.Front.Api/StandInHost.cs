// Stand-in for the iikoFront host: a restaurant, payment types, orders and printers that write each document out.
namespace Resto.Front.Api.StandIn
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Data.Device;
	using Data.Orders;
	using Data.Organization;
	using Data.Payments;
	using Data.Print;

	public sealed class Host : IOperationService, IPluginIntegrationService
	{
		public Restaurant Restaurant { get; set; }
		public List<IPaymentType> PaymentTypes { get; } = new List<IPaymentType>();
		public List<IOrder> Orders { get; } = new List<IOrder>();
		public Printer ReceiptPrinter { get; set; }
		public Printer BillPrinter { get; set; }
		public Printer DocumentPrinter { get; set; }
		public Printer ReportPrinter { get; set; }
		public List<IPaymentProcessor> PaymentSystems { get; } = new List<IPaymentProcessor>();
		public List<IChequeTaskProcessor> ChequeTaskProcessors { get; } = new List<IChequeTaskProcessor>();
		public string ConfigsDirectoryPath { get; set; }

		public string GetConfigsDirectoryPath() => this.ConfigsDirectoryPath;
		public IRestaurant GetHostRestaurant() => this.Restaurant;
		public IReadOnlyList<IPaymentType> GetPaymentTypes() => this.PaymentTypes;
		public IOrder GetOrderById(Guid orderId) => this.Orders.Single(order => order.Id == orderId);
		/// <summary>
		/// throwIfNotFound is ignored here, so an unset printer gives null even when it is true,
		/// unlike iikoFront, which throws.
		/// </summary>
		public IPrinterRef TryGetReceiptChequePrinter(bool throwIfNotFound) => this.ReceiptPrinter;
		public IPrinterRef TryGetBillPrinter(Guid? sectionId, bool throwIfNotFound) => this.BillPrinter;
		public IPrinterRef TryGetDocumentPrinter(Guid? sectionId, bool throwIfNotFound) => this.DocumentPrinter;
		public IPrinterRef GetReportPrinter() => this.ReportPrinter;

		/// <summary>
		/// Nothing reaches a device here, unlike iikoFront, which prints: the markup goes to the
		/// console and the document is kept in the Printer's Printed list; throwOnError is ignored.
		/// </summary>
		public void Print(IPrinterRef printer, Document document, bool throwOnError)
		{
			Console.WriteLine(document.Markup);
			((Printer)printer).Printed.Add(document);
		}

		public IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor) => Register(this.PaymentSystems, paymentProcessor);
		public IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor chequeTaskProcessor) => Register(this.ChequeTaskProcessors, chequeTaskProcessor);

		private static IDisposable Register<T>(List<T> registered, T item)
		{
			registered.Add(item);
			return new Registration(() => registered.Remove(item));
		}

		private sealed class Registration : IDisposable
		{
			private readonly Action _remove;
			public Registration(Action remove) => this._remove = remove;
			public void Dispose() => this._remove();
		}
	}

	public sealed class Printer : IPrinterRef
	{
		public List<Document> Printed { get; } = new List<Document>();
	}

	public sealed class Restaurant : IRestaurant
	{
		public string Name { get; set; }
		public string Address { get; set; }
	}

	public sealed class PaymentType : IPaymentType
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public PaymentTypeKind Kind { get; set; }
	}

	public sealed class Order : IOrder
	{
		public Guid Id { get; set; } = Guid.NewGuid();
		public int Number { get; set; }
		public List<IPaymentItem> Payments { get; } = new List<IPaymentItem>();
		public List<IDonationItem> Donations { get; } = new List<IDonationItem>();
		IReadOnlyList<IPaymentItem> IOrder.Payments => this.Payments;
		IReadOnlyList<IDonationItem> IOrder.Donations => this.Donations;
	}

	public sealed class PaymentItem : IPaymentItem, IDonationItem
	{
		public IPaymentType Type { get; set; }
		public decimal Sum { get; set; }
		public string CustomData { get; set; }
	}

	public sealed class PaymentDataContext : IPaymentDataContext
	{
		public string CustomData { get; set; }
		public string GetCustomData() => this.CustomData;
	}
}
