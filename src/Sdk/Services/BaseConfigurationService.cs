namespace Sdk.Services
{
	using System;
	using System.IO;
	using System.Xml.Serialization;

	using LazyCache;

	using Resto.Front.Api;

	using Serilog;

	/// <summary>
	///   Reads the settings from the host's configs folder, once.
	/// </summary>
	/// <typeparam name="TConfig">The type of the settings.</typeparam>
	public abstract class BaseConfigurationService<TConfig>
		where TConfig : class
	{
		/// <summary>
		///   The integration service.
		/// </summary>
		private readonly IPluginIntegrationService _integrationService;

		/// <summary>
		///   The application cache.
		/// </summary>
		private readonly IAppCache _appCache;

		/// <summary>
		///   The logger.
		/// </summary>
		private readonly ILogger _logger;

		/// <summary>
		///   Initializes a new instance of the <see cref="BaseConfigurationService{TConfig}" /> class.
		/// </summary>
		/// <param name="integrationService">The integration service.</param>
		/// <param name="appCache">The application cache.</param>
		/// <param name="logger">The logger.</param>
		protected BaseConfigurationService(IPluginIntegrationService integrationService, IAppCache appCache, ILogger logger)
		{
			this._integrationService = integrationService;
			this._appCache = appCache;
			this._logger = logger;
		}

		/// <summary>
		///   Gets the name of the base configuration file, read where the configuration file is absent.
		/// </summary>
		protected abstract string BaseConfigFileName { get; }

		/// <summary>
		///   Gets the name of the configuration file.
		/// </summary>
		protected abstract string ConfigFileName { get; }

		/// <summary>
		///   Gets the configuration: the file, else the base file, else the defaults.
		/// </summary>
		/// <returns>Configuration.</returns>
		public TConfig GetConfig()
		{
			return this._appCache.GetOrAdd(this.ConfigFileName, this.ReadConfig);
		}

		/// <summary>
		///   Gets the default configuration.
		/// </summary>
		/// <returns>Configuration.</returns>
		protected abstract TConfig GetDefaultConfig();

		/// <summary>
		///   Reads the configuration from the first file that exists.
		/// </summary>
		/// <returns>Configuration.</returns>
		private TConfig ReadConfig()
		{
			var directory = this._integrationService.GetConfigsDirectoryPath();
			var path = Path.Combine(directory, this.ConfigFileName);
			if (!File.Exists(path))
			{
				path = Path.Combine(directory, this.BaseConfigFileName);
			}

			if (!File.Exists(path))
			{
				return this.GetDefaultConfig();
			}

			try
			{
				using (var stream = File.OpenRead(path))
				{
					return (TConfig)new XmlSerializer(typeof(TConfig)).Deserialize(stream);
				}
			}
			catch (Exception ex)
			{
				this._logger.Error(ex, "Cannot read the configuration file {Path}", path);
				return this.GetDefaultConfig();
			}
		}
	}
}
