/*
 * Checks the fee payment processor's host callbacks: CollectData rejects a data context with no
 * custom data and accepts one that has JSON custom data, while the silent-payment and
 * preliminary-editing questions are both answered false.
 */
namespace Plugin.Tests
{
	using System;

	using Plugin.App.Processors;

	using Resto.Front.Api;
	using Resto.Front.Api.Exceptions;
	using Resto.Front.Api.StandIn;

	using Serilog;

	using Xunit;

	public class FeePaymentTests
	{
		private readonly IPaymentProcessor _processor = new DejavooFeePaymentProcessor(new LoggerConfiguration().CreateLogger());

		[Fact]
		public void ManualPaymentIsRefusedAndOneWithCustomDataIsTaken()
		{
			var error = Assert.Throws<PaymentActionFailedException>(() =>
				this._processor.CollectData(Guid.NewGuid(), Guid.NewGuid(), null, null, null, new PaymentDataContext()));
			Assert.Equal("This payment type cannot be added manually.", error.Message);

			// This call passes only by not throwing; there is no assertion after it.
			this._processor.CollectData(Guid.NewGuid(), Guid.NewGuid(), null, null, null, new PaymentDataContext { CustomData = "{\"Amount\":10}" });
		}

		[Fact]
		public void CallbacksAnswerNo()
		{
			Assert.False(this._processor.CanPaySilently(10, null, Guid.NewGuid(), new PaymentDataContext()));
			Assert.False(this._processor.OnPreliminaryPaymentEditing(new Order(), null, null, null, null, null, new PaymentDataContext()));
		}
	}
}
