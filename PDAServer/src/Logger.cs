using System;
using System.Collections;
using System.IO;

namespace PDA_Server
{
	/// <summary>
	/// Writes the server's error and progress lines to their log files in the current
	/// directory, and reads them back for the log windows.
	/// </summary>
	public class Logger
	{
		private const string errorLogFile = "ErrorLog.txt";
		private const string progressLogFile = "ProgressLog.txt";

		// The directory is captured at first use, as in FarmAgentEngine.LogToFile.
		private string path;

		private static Logger instance = null;
		private static object syncObj = new object();

		private Logger()
		{
			path = Environment.CurrentDirectory;
		}

		public static Logger Instance
		{
			get
			{
				lock (syncObj)
				{
					if (instance == null)
					{
						instance = new Logger();
					}
				}
				return instance;
			}
		}

		public void LogALineToErrorFile(string text)
		{
			LogALine(errorLogFile, text);
		}

		public void LogALineToProgressFile(string text)
		{
			LogALine(progressLogFile, text);
		}

		public ArrayList GetErrorLog()
		{
			return ReadLog(errorLogFile);
		}

		public ArrayList GetProgressLog()
		{
			return ReadLog(progressLogFile);
		}

		private void LogALine(string logFile, string text)
		{
			// Logging never throws to the caller.
			try
			{
				lock (this)
				{
					StreamWriter sw = File.AppendText(Path.Combine(path, logFile));
					sw.WriteLine(GeneralFunctions.CreateTimeStamp(DateTime.Now) + " " + text);
					sw.Close();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message + "\r\n" + e.StackTrace);
			}
		}

		private ArrayList ReadLog(string logFile)
		{
			ArrayList lines = new ArrayList();
			lock (this)
			{
				string file = Path.Combine(path, logFile);
				if (File.Exists(file))
				{
					lines.AddRange(File.ReadAllLines(file));
				}
			}
			return lines;
		}
	}
}
