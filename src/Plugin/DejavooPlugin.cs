namespace Plugin.App
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	using LazyCache;

	using Processors;

	using Resto.Front.Api;

	using Serilog;

	using Services.Configs;
	using Services.Dejavoo;

	/// <summary>
	///   The plug-in that iikoFront creates: registers the fee payment system and the cheque hook.
	/// </summary>
	public sealed class DejavooPlugin : IFrontPlugin
	{
		/// <summary>
		///   The registrations, disposed with the plug-in.
		/// </summary>
		private readonly List<IDisposable> _registrations = new List<IDisposable>();

		/// <summary>
		///   Initializes a new instance of the <see cref="DejavooPlugin"/> class.
		/// </summary>
		public DejavooPlugin()
		{
			var logPath = Path.Combine(PluginContext.Integration.GetConfigsDirectoryPath(), "logs", "dejavoo.log");
			Log.Logger = new LoggerConfiguration().WriteTo.File(logPath).CreateLogger();

			var config = new DejavooConfigurationService(PluginContext.Integration, new CachingService(), Log.Logger).GetConfig();
			Log.Information("Dejavoo server {Server}, {TerminalCount} terminals", config.Server, config.Terminals?.Length ?? 0);

			var paymentsTypeService = new DejavooPaymentsTypeService(PluginContext.Operations);
			var printService = new DejavooPrintService(Log.Logger, PluginContext.Operations, paymentsTypeService);

			this._registrations.Add(PluginContext.Operations.RegisterPaymentSystem(new DejavooFeePaymentProcessor(Log.Logger)));
			this._registrations.Add(PluginContext.Operations.RegisterChequeTaskProcessor(new DejavooChequeTaskProcessor(PluginContext.Operations, printService)));
		}

		/// <summary>
		///   Disposes the registrations and flushes the log.
		/// </summary>
		public void Dispose()
		{
			this._registrations.ForEach(registration => registration.Dispose());
			Log.CloseAndFlush();
		}
	}
}
