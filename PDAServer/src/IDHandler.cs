using System;
using System.Collections;
using System.IO;

namespace PDA_Server
{
	/// <summary>
	/// Handles the ids for the PCs that are allowed to connect to the PDA_Server 
	/// and which answer to pings. 
	/// </summary>
	public class IDHandler
	{
		#region singleton
		private static IDHandler instance;
		
		private bool fileExists = true;

		/// <summary>
		/// Relative path, so it resolves against the process's current directory. Format: ids
		/// separated by ';'.
		/// </summary>
		private string legalPCIDsFilePath = "LEGAL_PCIDS.txt";
		
		private IDHandler()
		{
			legalPCIDs = new ArrayList();
			try
			{
				if (!File.Exists(this.legalPCIDsFilePath))
				{
					// Without the file, CheckId admits every id.
					fileExists = false;
				}
				else
				{
					StreamReader sr = new StreamReader(legalPCIDsFilePath);
					string temp = sr.ReadToEnd();
					sr.Close();
					string[] strArray = temp.Split(';');
					foreach (string s in strArray)
					{
						// Convert.ToInt32 throws on any piece that is not a number, including the
						// empty piece left by a trailing ';'.
						legalPCIDs.Add(Convert.ToInt32(s));
					}
				}
			}
			catch (Exception)
			{
				// After a read or parse failure the list is empty while FileExists stays true, so
				// CheckId then rejects every id.
				legalPCIDs.Clear();
				fileExists = true;
			}
		}

		public static IDHandler Instance
		{
			get
			{
				if (instance==null)
				{
					instance = new IDHandler();
				}
				return instance;
			}
		}
		#endregion

		private ArrayList legalPCIDs;

		/// <summary>
		/// Used to get a boolean telling wether the file containing the legal ids 
		/// exists or not. 
		/// </summary>
		public bool FileExists
		{
			get
			{
				return fileExists;
			}
		}

		/// <summary>
		/// Called from the ClientHandler class when a new PC connects to the PDA_Server.
		/// Checks if this PC's id is a legal id, and then will continue the connection accordingly.
		/// </summary>
		/// <param name="id">The pc's id</param>
		/// <returns>True if id is legal, false if it isn't.</returns>
		public bool CheckId(int id)
		{
			if (this.FileExists == false)
			{
				return true;
			}
			else
			{
				foreach (int i in legalPCIDs)
				{
					if (i == id)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
