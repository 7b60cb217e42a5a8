/*
 * Writes settings files into a temporary folder and reads them back through the configuration
 * service. The tests cover the read order (main file, then base file, then built-in defaults), the
 * first result being cached per service, and the fall back to defaults when the file is not valid
 * XML.
 */
namespace Plugin.Tests
{
	using System.IO;

	using LazyCache;
	using LazyCache.Providers;

	using Microsoft.Extensions.Caching.Memory;

	using Plugin.App.Services.Configs;

	using Resto.Front.Api.StandIn;

	using Serilog;

	using Xunit;

	public class SettingsTests
	{
		private readonly string _directory = Directory.CreateTempSubdirectory().FullName;

		private DejavooConfigurationService NewService()
		{
			// Each service gets its own memory cache, because GetConfig caches under the file
			// name; a shared cache would hand the first result to every later service.
			var cache = new CachingService(new MemoryCacheProvider(new MemoryCache(new MemoryCacheOptions())));
			return new DejavooConfigurationService(new Host { ConfigsDirectoryPath = this._directory }, cache, new LoggerConfiguration().CreateLogger());
		}

		private void Write(string fileName, string server)
		{
			File.WriteAllText(Path.Combine(this._directory, fileName), "<DejavooConfig><Server>" + server + "</Server><Terminals><DejavooTerminal /></Terminals></DejavooConfig>");
		}

		[Fact]
		public void FileWinsOverBaseFileAndBaseFileOverDefaults()
		{
			var defaults = this.NewService().GetConfig();
			Assert.Equal("https://api.spinpos.net", defaults.Server);
			Assert.Empty(defaults.Terminals);

			this.Write("base.dejavoo_config.xml", "http://base");
			Assert.Equal("http://base", this.NewService().GetConfig().Server);

			this.Write("dejavoo_config.xml", "http://main");
			var service = this.NewService();
			Assert.Equal("http://main", service.GetConfig().Server);
			Assert.Single(service.GetConfig().Terminals);

			this.Write("dejavoo_config.xml", "http://changed");
			Assert.Equal("http://main", service.GetConfig().Server);
		}

		[Fact]
		public void UnreadableFileGivesDefaults()
		{
			// XmlSerializer throws on this text; ReadConfig logs the error and returns the
			// defaults.
			File.WriteAllText(Path.Combine(this._directory, "dejavoo_config.xml"), "not xml");
			Assert.Equal("https://api.spinpos.net", this.NewService().GetConfig().Server);
		}
	}
}
