using System;
using System.Collections;
using System.Globalization;
using System.Text;
using Lanrarex.Ixvario.PDBServer.BusinessEntities;

namespace PDA_Server
{
	/// <summary>
	/// Conversions shared by the handlers.
	/// </summary>
	public class GeneralFunctions
	{
		private const string timeStampFormat = "yyyy-MM-dd HH:mm:ss";

		/// <summary>
		/// Four characters, one per byte of the value, lowest byte first.
		/// </summary>
		public static string ConvertUIntToString(uint input)
		{
			StringBuilder output = new StringBuilder();
			output.Append((char) (input & 0xFF));
			output.Append((char) ((input >> 8) & 0xFF));
			output.Append((char) ((input >> 16) & 0xFF));
			output.Append((char) ((input >> 24) & 0xFF));
			return output.ToString();
		}

		/// <summary>
		/// The reverse of ConvertUIntToString for the first four characters.
		/// </summary>
		public static uint ConvertStringToUInt(string input)
		{
			return (uint) input[0] + ((uint) input[1] << 8) + ((uint) input[2] << 16) + ((uint) input[3] << 24);
		}

		/// <summary>
		/// Reads a decimal number sent by a PDA, with either ',' or '.' as the separator.
		/// </summary>
		public static double ConvertStringToDouble(string input)
		{
			return Double.Parse(input.Replace(',', '.'), CultureInfo.InvariantCulture);
		}

		public static string CreateTimeStamp(DateTime dateTime)
		{
			return dateTime.ToString(timeStampFormat, CultureInfo.InvariantCulture);
		}

		public static DateTime CreateDateTimeObject(string timeStamp)
		{
			return DateTime.Parse(timeStamp, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Orders pen logs by their time stamps, oldest first, so they are applied in the order
		/// they happened.
		/// </summary>
		public static ArrayList SortPenLogs(ArrayList penLogs)
		{
			ArrayList sorted = new ArrayList(penLogs);
			sorted.Sort(new PenLogTimeComparer());
			return sorted;
		}

		public static double MathRound(double value, int decimals)
		{
			return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
		}

		/// <summary>
		/// The version of the business entities assembly, sent to a PDB server at login.
		/// </summary>
		public static string getBusinessEntitiesDLLVersion()
		{
			return typeof(Pen).Assembly.GetName().Version.ToString();
		}

		private class PenLogTimeComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return CreateDateTimeObject(((PenLog) x).TimeStamp).CompareTo(CreateDateTimeObject(((PenLog) y).TimeStamp));
			}
		}
	}
}
