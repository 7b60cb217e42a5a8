// Stand-in for iikoFront's Resto.Front.Api: only the types and members that the plug-in calls.
namespace Resto.Front.Api
{
	using System;
	using System.Collections.Generic;
	using Data.Device;
	using Data.Orders;
	using Data.Organization;
	using Data.Payments;
	using Data.Print;
	using Data.Security;
	using UI;

	public interface IFrontPlugin : IDisposable { }

	public static class PluginContext
	{
		public static IOperationService Operations { get; set; }
		public static IPluginIntegrationService Integration { get; set; }
	}

	public interface IPluginIntegrationService
	{
		string GetConfigsDirectoryPath();
	}

	public interface IOperationService
	{
		IRestaurant GetHostRestaurant();
		IReadOnlyList<IPaymentType> GetPaymentTypes();
		IOrder GetOrderById(Guid orderId);
		IPrinterRef TryGetReceiptChequePrinter(bool throwIfNotFound);
		IPrinterRef TryGetBillPrinter(Guid? sectionId, bool throwIfNotFound);
		IPrinterRef TryGetDocumentPrinter(Guid? sectionId, bool throwIfNotFound);
		IPrinterRef GetReportPrinter();
		void Print(IPrinterRef printer, Document document, bool throwOnError);
		IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor);
		IDisposable RegisterChequeTaskProcessor(IChequeTaskProcessor chequeTaskProcessor);
	}

	public interface IReceiptPrinter { }

	public interface IChequeTaskProcessor
	{
		BeforeDoCheckActionResult BeforeDoCheckAction(ChequeTask chequeTask);
	}

	public interface IPaymentProcessor
	{
		string PaymentSystemKey { get; }
		string PaymentSystemName { get; }
		bool CanPaySilently(decimal sum, Guid? orderId, Guid paymentTypeId, IPaymentDataContext context);
		void CollectData(Guid orderId, Guid paymentTypeId, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
		void EmergencyCancelPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
		void EmergencyCancelPaymentSilently(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context);
		void OnPaymentAdded(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operations, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
		bool OnPreliminaryPaymentEditing(IOrder order, IPaymentItem paymentItem, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
		void Pay(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IOperationService operationService, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
		void PaySilently(decimal sum, IOrder order, IPaymentItem paymentItem, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IPaymentDataContext context);
		void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context);
		void ReturnPaymentWithoutOrder(decimal sum, Guid? orderId, Guid paymentTypeId, IPointOfSale pointOfSale, IUser cashier, IReceiptPrinter printer, IViewManager viewManager);
	}
}

namespace Resto.Front.Api.Data.Device
{
	public interface IPrinterRef { }
}

namespace Resto.Front.Api.Data.Orders
{
	using System;
	using System.Collections.Generic;
	using Payments;

	public interface IOrder
	{
		Guid Id { get; }
		int Number { get; }
		IReadOnlyList<IPaymentItem> Payments { get; }
		IReadOnlyList<IDonationItem> Donations { get; }
	}

	public interface IPaymentItem
	{
		IPaymentType Type { get; }
		string CustomData { get; }
	}

	public interface IDonationItem
	{
		IPaymentType Type { get; }
		decimal Sum { get; }
	}
}

namespace Resto.Front.Api.Data.Organization
{
	public interface IRestaurant
	{
		string Name { get; }
		string Address { get; }
	}

	public interface IPointOfSale { }
}

namespace Resto.Front.Api.Data.Payments
{
	using System;

	/// <summary>
	/// The real iikoFront enum has more payment kinds than these two; this stub has only Cash and
	/// Card, so a card-type lookup can only ever be told apart from cash.
	/// </summary>
	public enum PaymentTypeKind { Cash, Card }

	public interface IPaymentType
	{
		Guid Id { get; }
		PaymentTypeKind Kind { get; }
	}

	public interface IPaymentDataContext
	{
		string GetCustomData();
	}
}

namespace Resto.Front.Api.Data.Print
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Linq;

	public class Document
	{
		public XElement Markup { get; set; }
	}

	public class BeforeDoCheckActionResult
	{
		public List<Document> AfterCheque { get; set; }
	}

	public class ChequeTask
	{
		public Guid OrderId { get; set; }
	}
}

namespace Resto.Front.Api.Data.Security
{
	public interface IUser { }
}

namespace Resto.Front.Api.Exceptions
{
	using System;

	public class PaymentActionFailedException : Exception
	{
		public PaymentActionFailedException(string message) : base(message) { }
	}
}

namespace Resto.Front.Api.UI
{
	public interface IViewManager { }
}
