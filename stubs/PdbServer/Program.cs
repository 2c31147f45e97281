// Stand-in for a PDB server (the farm's process-controller database server): PdbServer.exe <pdbId> <farmId> <farmName> <port>; the FarmAgent must run first.
using System;
using System.Threading;

namespace PdbServer
{
	public class Program
	{
		public static void Main(string[] args)
		{
			if (args.Length != 4)
			{
				Console.WriteLine("Usage: PdbServer.exe <pdbId> <farmId> <farmName> <port>");
				return;
			}
			PdbServerHost host = new PdbServerHost(int.Parse(args[0]), int.Parse(args[1]), args[2], int.Parse(args[3]));
			host.Start();
			Console.WriteLine("PDB server " + args[0] + " of farm " + args[2] + " serves on port " + args[3] + ". Press Enter to stop.");
			if (Console.ReadLine() == null)
				Thread.Sleep(Timeout.Infinite);
			host.Stop();
		}
	}
}
