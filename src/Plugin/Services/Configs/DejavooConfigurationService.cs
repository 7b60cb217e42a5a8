namespace Plugin.App.Services.Configs
{
	using LazyCache;

	using Models;

	using Resto.Front.Api;

	using Sdk.Services;

	using Serilog;

	/// <summary>
	///   Base configuration.
	/// </summary>
	/// <seealso cref="Sdk.Services.BaseConfigurationService{DejavooConfig}" />
	public sealed class DejavooConfigurationService : BaseConfigurationService<DejavooConfig>
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="DejavooConfigurationService" /> class.
		/// </summary>
		/// <param name="integrationService">The integration service.</param>
		/// <param name="appCache">The application cache.</param>
		/// <param name="logger">The logger.</param>
		public DejavooConfigurationService(IPluginIntegrationService integrationService, IAppCache appCache, ILogger logger)
			: base(integrationService, appCache, logger)
		{
		}

		/// <summary>
		///   Gets the name of the base configuration file.
		/// </summary>
		/// <value>
		///   The name of the base configuration file.
		/// </value>
		protected override string BaseConfigFileName
		{
			get { return "base.dejavoo_config.xml"; }
		}

		/// <summary>
		///   Gets the name of the configuration file.
		/// </summary>
		/// <value>
		///   The name of the configuration file.
		/// </value>
		protected override string ConfigFileName
		{
			get { return "dejavoo_config.xml"; }
		}

		/// <summary>
		///   Gets the default configuration.
		/// </summary>
		/// <returns>Сonfiguration.</returns>
		protected override DejavooConfig GetDefaultConfig()
		{
			// Starting configuration. Terminals is an empty array rather than null, so callers can
			// enumerate it without a null check.
			var result = new DejavooConfig();

			result.Server = "https://api.spinpos.net";
			result.Terminals = new DejavooTerminal[0];

			return result;
		}
	}
}
