// Stands in for the host of the configuration and ordering servers and the sign-in service: one loopback listener for all.
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace OrderingServer
{
	public static class Server
	{
		public const string DefaultUrl = "http://127.0.0.1:5080";

		public static async Task Main(string[] args)
		{
			var app = await StartAsync(args);
			Console.WriteLine("Listening on " + string.Join(", ", app.Urls));
			await app.WaitForShutdownAsync();
		}

		/// <summary>
		/// Builds the server from command-line arguments (--urls, default DefaultUrl), seeds it from
		/// seed.json beside the assembly and starts it; app.Urls gives the address it listens on, and
		/// app.Services the Store it keeps (an in-process test reads what the client sent there).
		/// </summary>
		public static async Task<WebApplication> StartAsync(params string[] args)
		{
			var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
			if (builder.Configuration["urls"] == null)
				builder.WebHost.UseUrls(DefaultUrl);
			builder.Logging.SetMinimumLevel(LogLevel.Warning);
			var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
			builder.Services.AddSingleton(store);
			var app = builder.Build();
			var api = new Api(store);

			// The client sends some paths with a doubled slash; routing comes after the repair.
			app.Use((c, next) =>
			{
				c.Request.Path = new PathString(Regex.Replace(c.Request.Path.Value ?? "", "/{2,}", "/"));
				return next(c);
			});
			app.UseRouting();
			app.Map("/config.svc/{**path}", (HttpContext c) => api.Run(c, () => api.Config(c, c.GetRouteValue("path") as string)));
			app.Map("/ordering.svc/{installation}/{**path}", (HttpContext c) =>
				api.Run(c, () => api.Ordering(c, (string)c.GetRouteValue("installation"), c.GetRouteValue("path") as string)));
			app.Map("/oidc/{installation}/{**path}", (HttpContext c) =>
				api.Run(c, () => api.SignIn(c, (string)c.GetRouteValue("installation"), c.GetRouteValue("path") as string)));
			app.MapGet("/payments/{installation}/{id}", (HttpContext c) =>
				api.Run(c, () => api.PaymentPage((string)c.GetRouteValue("installation"), (string)c.GetRouteValue("id"))));
			await app.StartAsync();
			return app;
		}
	}
}
