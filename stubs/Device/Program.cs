// Stands in for the phone that runs the app: starts it and takes typed commands (see Phone.Commands) on standard input.
using System;
using System.Linq;
using System.Reflection;

namespace DeviceStandIn
{
	public static class Program
	{
		public static int Main()
		{
			// The project file names the app's assembly (AssemblyMetadata "App").
			var app = Assembly.Load(Assembly.GetEntryAssembly().GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == "App").Value);
			Console.WriteLine("Commands: " + Phone.Commands);
			try
			{
				using var phone = Phone.Start(app);
				Console.WriteLine(phone.Screen);
				bool echo = Console.IsInputRedirected;
				string line;
				while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				{
					if (echo)
						Console.WriteLine("> " + line);
					try
					{
						Console.WriteLine(phone.Do(line));
					}
					catch (Exception e) when (e is ArgumentException || e is TimeoutException)
					{
						Console.WriteLine(e.Message);
					}
				}
			}
			catch (AppCrashedException e)
			{
				Console.WriteLine(e.InnerException);
				return 1;
			}
			return 0;
		}
	}
}
