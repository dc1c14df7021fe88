using System;
using ZenlaNia.Logging;

namespace ZenlaNia.Example
{
	/// <summary>
	/// Records an entry of each level and saves the report to the file named on the command line.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			var logger = new BatchLogger();
			logger.Error("Import failed", "Row {0} of {1} has no key.", 12, "orders.csv");
			logger.Warning("Slow import", "The import took longer than expected.");
			logger.Information("Import started", "Reading orders.csv.");
			logger.Verbose("Connection opened", "Using the local database.");
			logger.Log("Import finished", highlight: true);

			logger.Save(args[0]);
			Console.WriteLine($"Report written to {args[0]}");
		}
	}
}
