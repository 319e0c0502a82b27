using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DeviceStandIn;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using MobilKredit.Models;
using MobilKredit.Services;
using OrderingServer;
using Xunit;

namespace MobilKredit.Tests
{
	/// <summary>
	/// Runs the app as the program joins it: the stand-in server in-process on a free loopback port,
	/// and the device in-process with its hosts setting pointing the app's host names at it and a
	/// fresh data folder; tests then type the commands a user types.
	/// </summary>
	public abstract class AppTests : IAsyncLifetime
	{
		private WebApplication _server;
		private string _data;

		protected Phone Phone { get; private set; }

		/// <summary>The server's state: what the app sent it.</summary>
		protected Store Store => _server.Services.GetRequiredService<Store>();

		public async Task InitializeAsync()
		{
			_server = await Server.StartAsync("--urls", "http://127.0.0.1:0");
			var address = new Uri(_server.Urls.First()).Authority;
			Environment.SetEnvironmentVariable("DEVICE_HOSTS", $"configservice.example={address};ordering-server.example={address};id.identity-provider.example={address}");
			_data = Directory.CreateTempSubdirectory("device-data-").FullName;
			Environment.SetEnvironmentVariable("DEVICE_DATA", _data);
			Phone = Phone.Start(typeof(Droid.MainActivity).Assembly);
		}

		public async Task DisposeAsync()
		{
			Phone?.Dispose();
			await _server.DisposeAsync();
			Directory.Delete(_data, true);
		}

		/// <summary>Taps the numbered line that shows the text; returns the screen after it.</summary>
		protected string Tap(string text) => Phone.Do("tap " + Phone.Find(text));

		/// <summary>Types the text into the numbered line that shows the field; returns the screen after it.</summary>
		protected string Type(string field, string text) => Phone.Do($"type {Phone.Find(field)} {text}");

		/// <summary>Answers the alert with its button that shows the text; returns the screen after it.</summary>
		protected string Answer(string text) => Phone.Do("answer " + Phone.Find(text));

		/// <summary>Opens the main page's tab with the title; returns the screen.</summary>
		protected string OpenTab(string title) => Phone.Do("tab " + Phone.Find("tab: " + title));

		/// <summary>Picks the provider on the first start and reads how to log in; LoginPage follows.</summary>
		protected void ChooseProvider(string provider = "Demo canteens")
		{
			Phone.WaitFor(provider);
			Tap(provider);
			Answer("Complete");
			Tap("Next");
		}

		/// <summary>
		/// Stores the provider in the device as the app does, with what else the test stores there,
		/// then starts the app again: it opens on LoginPage; returns the screen.
		/// </summary>
		protected string StartWith(string provider, Action<SecureStorage> store = null)
		{
			var storage = new SecureStorage(NullLogger<SecureStorage>.Instance);
			storage.SetOperator(new InstallationInfo { Key = provider, Name = provider, ServerUrl = "https://ordering-server.example/ordering.svc/" + provider }).Wait();
			store?.Invoke(storage);
			return Restart();
		}

		/// <summary>Logs in on LoginPage; with no canteen stored, the menu tab first asks for one. Returns the screen.</summary>
		protected string LogIn(string user = "novak", string password = "heslo", string canteen = "Main canteen")
		{
			Type("(User)", user);
			Type("(Password)", password);
			var screen = Tap("] Login");
			return screen.Contains("== popup ==") ? Tap(canteen) : screen;
		}

		/// <summary>Closes the app and starts it again on the same data folder; returns the screen.</summary>
		protected string Restart()
		{
			Phone.Dispose();
			Phone = Phone.Start(typeof(Droid.MainActivity).Assembly);
			return Phone.Screen;
		}

		/// <summary>Stops the server: the app's requests reach no one.</summary>
		protected Task StopServerAsync() => _server.StopAsync();

		/// <summary>Starts the server again at its address: the sessions it held are gone.</summary>
		protected async Task RestartServerAsync()
		{
			var url = _server.Urls.First();
			await _server.DisposeAsync();
			_server = await Server.StartAsync("--urls", url);
		}
	}

	public class AppStartTests : AppTests
	{
		[Fact]
		public void ShowsThePublicProviders()
		{
			var screen = Phone.WaitFor("Demo canteens");

			Assert.Contains("North school canteen", screen);
			Assert.DoesNotContain("Company canteen", screen);
		}
	}
}
