/*
 * Serves one accepted TCP connection from a PDA or web client: it runs exactly one request-reply
 * exchange and then closes the socket. The constructor wraps the socket in a NetworkStream with a
 * BinaryReader and a BinaryWriter, then calls StartConversation. StartConversation reads a
 * scenario name, answers with that name plus _OK, and hands off to a matching Conversation
 * wrapper. Each wrapper calls one worker that trades length-prefixed strings with the client,
 * pulling data from or pushing it into the PDBHandler, PenHolder and XmlHandler singletons, and
 * then closes the connection whether the worker succeeded or not. All of this runs inside the
 * constructor, so constructing a ClientHandler blocks until the exchange finishes.
 */
namespace PDA_Server
{
	using System;
	using System.Threading;
	using System.Net.Sockets;
	using System.IO;
	
	using Lanrarex.Ixvario.PDBServer.BusinessEntities;

	/// <summary>
	/// Holds only per-connection state; the client counter, the logger and the PDBHandler,
	/// PenHolder and XmlHandler singletons are shared with every other handler.
	/// </summary>
	public class ClientHandler
	{
		/// <summary>
		/// Key handed to Encrypter.EncryptString; only the user data sent in SendUserData is
		/// encrypted, and every other string travels as plain text.
		/// </summary>
		private const string cryptKey = "REPLACE_WITH_KEY";

		/// <summary>
		/// The socket, stream, reader and writer are created once per connection and released
		/// together by CloseConnection.
		/// </summary>
		private Socket socket;                      // use later in CloseConnection
		private NetworkStream stream;               // use later in CloseStreams
		/// <summary>
		/// Reader and writer share one NetworkStream, so the protocol is strict turn-taking: each
		/// ReadString blocks until the client sends its next length-prefixed string.
		/// </summary>
		private BinaryWriter writer;                // write data to network
		private BinaryReader reader;                // read data from network

		/// <summary>
		/// Taken from the static counter at construction and used only to tag log lines.
		/// </summary>
		private int clientNumber;
		/// <summary>
		/// Created per handler; used only to encrypt the user data string.
		/// </summary>
		private Encrypter crypt;

		private Logger logger = Logger.Instance;

		/// <summary>
		/// Static, so shared by every handler in the process; the first connection is logged as
		/// client 1, the next as client 2, and so on.
		/// </summary>
		private static int number = 1;              // id number of clients


		/// <summary>
		/// Does all the connection work synchronously, because StartConversation runs before the
		/// constructor returns. If wrapping the socket throws, the exception is only logged and
		/// StartConversation is not reached.
		/// </summary>
		public ClientHandler(Socket acceptSocket)
		{
			try
			{
				// Post-increment: this handler takes the current value and the counter moves on,
				// so a counter at 5 gives client 5 and leaves 6 for the next handler.
				clientNumber = number++;

				crypt = new Encrypter();

				socket = acceptSocket;

				stream = new NetworkStream(socket);

				writer = new BinaryWriter(stream);
				reader = new BinaryReader(stream);
				StartConversation();
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("Constructor in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
			}
		}

		/// <summary>
		/// Reads the first string from the client as the scenario name and dispatches on an exact,
		/// case-sensitive match. Each known scenario first echoes its name with an _OK suffix so
		/// the client knows the request was accepted, then runs the matching conversation, which
		/// closes the connection itself. Any exception, such as EndOfStreamException when the
		/// client disconnects before sending a name, is logged and the connection is closed.
		/// </summary>
		private void StartConversation()
		{
			try
			{
				// This is the only read before dispatch, and it decides which of the thirteen
				// scenarios runs.
				string sStr = reader.ReadString();

				logger.LogALineToProgressFile("Delegating a thread to client " + clientNumber);

				switch(sStr)
				{
					// The acknowledgement is written before the data exchange begins, so the
					// client must read StartPDA_OK before it sends its first Ready.
					case "StartPDA":                // StartPDA
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": StartPDA requested from client." );

						writer.Write("StartPDA_OK");

						StartPDAConversation();
						break;
					}

					// Connectivity probe only: the acknowledgement is the whole reply and no data
					// store is touched.
					case "CheckIPAddress":          // CheckIPAddress
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": CheckIPAddress requested from client." );

						writer.Write("CheckIPAddress_OK");

						logger.LogALineToProgressFile("Client " + clientNumber + ": Client done.");
						Thread.Sleep(1000);         // Give client time to read the client done message

						CloseConnection();
						break;
					}
					
					case "UpdatePens":                // UpdatePens
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": UpdatePens requested from client." );

						writer.Write("UpdatePens_OK");

						UpdatePensConversation();
						break;
					}

					// Routes to the pen log upload, which the PDA streams item by item.
					case "UpdatePenLogs":           // UploadPenLogs
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": UpdatePenLogs requested from client." );

						writer.Write("UpdatePenLogs_OK");

						UpdatePenLogsConversation();
						break;
					}

					case "UpdateSows":              // UpdateSows
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": UpdateSows requested from client." );

						writer.Write("UpdateSows_OK");

						UpdateSowsConversation();
						break;
					}

					case "GetLanguage":             // GetLanguage
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": GetLanguage requested from client." );

						writer.Write("GetLanguage_OK");

						GetLanguageConversation();
						break;
					}

					case "GetAllLanguages":         // GetAllLanguages
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": GetAllLanguages requested from client." );

						writer.Write("GetAllLanguages_OK");

						GetAllLanguagesConversation();
						break;
					}

					// The Web scenarios serve the web side: the first four send XML built by
					// PDBHandler, and the last two apply XML received from the client.
					case "WebGetPenData":           // WebGetPenData
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": WebGetPenData requested from client." );

						writer.Write("WebGetPenData_OK");

						WebGetPenDataConversation();
						break;
					}

					case "WebGetSowData":           // WebGetSowData
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": WebGetSowData requested from client." );

						writer.Write("WebGetSowData_OK");

						WebGetSowDataConversation();
						break;
					}

					case "WebGetPenLogData":        // WebGetPenLogData
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": WebGetPenLogData requested from client." );

						writer.Write("WebGetPenLogData_OK");

						WebGetPenLogDataConversation();
						break;
					}

					case "WebGetSectionData":       // WebGetSectionData
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": WebGetSectionData requested from client." );

						writer.Write("WebGetSectionData_OK");

						WebGetSectionDataConversation();
						break;
					}

					case "WebUpdateWithPenLogs":    // WebUpdateWithPenLogs
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": WebUpdateWithPenLogs requested from client." );

						writer.Write("WebUpdateWithPenLogs_OK");

						WebUpdateWithPenLogsConversation();
						break;
					}

					case "WebUpdateWithPens":       // WebUpdateWithPens
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": WebUpdateWithPens requested from client." );

						writer.Write("WebUpdateWithPens_OK");

						WebUpdateWithPensConversation();
						break;
					}

					// An unrecognised name gets no reply at all; the client only sees the
					// connection close.
					default :                       // Client done or lost, closing the connection
					{
						logger.LogALineToErrorFile("Client " + clientNumber + " requested an unknown scenario!" );
						CloseConnection();
						break;
					}

				}




			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("StartConversation in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				CloseConnection();
			}
		}

		

		/// <summary>
		/// Runs the PDA start-up sequence in a fixed order: user data, then pens, then sows. Each
		/// step depends on the client's replies to the previous one, so the first failing step ends
		/// the exchange and the later steps are not attempted.
		/// </summary>
		private void StartPDAConversation()
		{
			if(!SendUserData())					// Send PDBServerId and UserId to PDA
			{
				logger.LogALineToErrorFile("StartPDAConversation: Client " + clientNumber + " showed error in User data transfer..." );
				CloseConnection();
				return;
			}
			
			if(!SendPenData()) 					// Send pens to PDA
			{
				logger.LogALineToErrorFile("StartPDAConversation: Client " + clientNumber + " showed error in Pen data transfer..." );
				CloseConnection();
				return;
			}

			if(!SendSowData()) 					// Send sows to PDA
			{
				logger.LogALineToErrorFile("StartPDAConversation: Client " + clientNumber + " showed error in Sow data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// ReceivePenDataFromPDA returns false only when an exception is caught, so failures to
		/// sync single pens still count as success here.
		/// </summary>
		private void UpdatePensConversation()
		{
			if(!ReceivePenDataFromPDA())		// Recieves pens from PDA
			{
				logger.LogALineToErrorFile("UpdatePensConversation: Client " + clientNumber + " showed error in pen data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// Same pattern as UpdatePensConversation, for pen logs.
		/// </summary>
		private void UpdatePenLogsConversation()
		{
			if(!ReceivePenLogDataFromPDA())		// Recieves penLogs from PDA
			{
				logger.LogALineToErrorFile("UpdatePenLogsConversation: Client " + clientNumber + " showed error in penLog data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// Same pattern as UpdatePensConversation, for sows.
		/// </summary>
		private void UpdateSowsConversation()
		{
			if(!ReceiveSowDataFromPDA())		// REcieves sows from PDA
			{
				logger.LogALineToErrorFile("UpdateSowsConversation: Client " + clientNumber + " showed error in sow data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// Wraps the single-language download; the worker itself writes Code_Not_Found when the
		/// requested code is unknown.
		/// </summary>
		private void GetLanguageConversation()
		{
			if(!SendLanguageData())				// Send language to PDA
			{
				logger.LogALineToErrorFile("GetLanguageConversation: Client " + clientNumber + " showed error in language data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// Wraps the download of the semicolon-separated list of language codes.
		/// </summary>
		private void GetAllLanguagesConversation()
		{
			if(!SendAllLanguagesData())			// Send all language codes
			{
				logger.LogALineToErrorFile("GetAllLanguagesConversation: Client " + clientNumber + " showed error in all languages data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// The four WebGet wrappers differ only in the worker they call; each worker sends one XML
		/// string and then waits for ReceivedOK.
		/// </summary>
		private void WebGetPenDataConversation()
		{
			if(!WebSendPenData())				// Send penXmlString to web
			{
				logger.LogALineToErrorFile("WebGetPenDataConversation: Client " + clientNumber + " showed error in pen xml data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		private void WebGetSowDataConversation()
		{
			if(!WebSendSowData())				// Send sowXmlString to web
			{
				logger.LogALineToErrorFile("WebGetSowDataConversation: Client " + clientNumber + " showed error in sow xml data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		private void WebGetPenLogDataConversation()
		{
			if(!WebSendPenLogData())			// Send penLogXmlString to web
			{
				logger.LogALineToErrorFile("WebGetPenLogDataConversation: Client " + clientNumber + " showed error in penLog xml data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		private void WebGetSectionDataConversation()
		{
			if(!WebSendSectionData())			// Send sectionXmlString to web		
			{
				logger.LogALineToErrorFile("WebGetSectionDataConversation: Client " + clientNumber + " showed error in section xml data transfer..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// A false result here can mean that only some pen logs failed; the client has already been
		/// sent the failed logs as XML before this error is logged.
		/// </summary>
		private void WebUpdateWithPenLogsConversation()
		{
			if(!WebUpdateUsingPenLogs())		// Update sync with PDA with penLogs from web service
			{
				logger.LogALineToErrorFile("WebUpdateWithPenLogsConversation: Client " + clientNumber + ". Update with penLogs failed..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}
		/// <summary>
		/// As above, for pens; on partial failure the client has already received the ids of the
		/// failed pens.
		/// </summary>
		private void WebUpdateWithPensConversation()
		{
			if(!WebUpdateUsingPens())			// Update sync with PDA with pens from web service
			{
				logger.LogALineToErrorFile("WebUpdateWithPensConversation: Client " + clientNumber + ". Update with pens failed..." );
				CloseConnection();
				return;
			}

			CloseConnection();
		}

		/************** PDA METHODS ********************************************/
		// Send UserData PDBServerId and UserId to PDAClient
		private bool SendUserData()
		{
			// Handshake: expect Ready, fetch user data from PDBHandler, reply with either an error
			// token or the encrypted data, then expect a second Ready. The result of GetUserData
			// is read three ways: the literal failed, an empty string, or the data itself.
			try
			{
				string sStr;

				logger.LogALineToProgressFile("Client " + clientNumber + ": Connection initialized. Getting user data...");

				sStr = reader.ReadString();		// Wait for client ready message
				// Any reply other than the exact string Ready ends the exchange without writing
				// anything back.
				if(sStr != "Ready")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Client not ready - terminating conversation." );
					return false;
				}
				
				sStr = PDBHandler.Instance.GetUserData();

				// The literal failed leads to the SucceedFalse error token, an empty string leads
				// to the NotOnLine error token, and anything else is encrypted and sent.
				if (sStr != "failed")
				{
					if(sStr == "")
					{
						writer.Write("ObdeNix_NotOnLine_Error");

						logger.LogALineToErrorFile("Client " + clientNumber + ": No user data received from ObdeNixServer " +
							XmlHandler.Instance.UserDataPDBServerId + "." );

						logger.LogALineToProgressFile("Client " + clientNumber + ": No user data received from ObdeNixServer " +
							XmlHandler.Instance.UserDataPDBServerId + " - terminating conversation." );

						return false;
					}
					else
					{
						// Encryption happens after the empty check, so an empty result is never
						// encrypted.
						sStr = crypt.EncryptString(sStr, cryptKey);

						logger.LogALineToProgressFile("Client " + clientNumber + ": User data received from ObdeNixServer " +
							XmlHandler.Instance.UserDataPDBServerId + ". Sending it to client...");
						writer.Write(sStr);

						// The second Ready confirms that the client took the user data; only then
						// does SendPenData start.
						sStr = reader.ReadString();	// Wait for client ready message
						if(sStr == "Ready")
						{
							logger.LogALineToProgressFile("Client " + clientNumber + ": Client ready for data transfer.");
							return true;
						}
						else
						{
							logger.LogALineToProgressFile("Client " + clientNumber + ": Client not ready - terminating conversation." );
							return false;
						}
					}
				}
				else
				{
					// Both error tokens are written before returning false, so the client receives
					// a reason just before the connection closes.
					writer.Write("ObdeNix_SucceedFalse_Error");

					logger.LogALineToErrorFile("Client " + clientNumber + ": GetUserData result false from ObdeNixServer " +
						XmlHandler.Instance.UserDataPDBServerId + "." );

					logger.LogALineToProgressFile("Client " + clientNumber + ": GetUserData result false from ObdeNixServer " +
						XmlHandler.Instance.UserDataPDBServerId + " - terminating conversation." );

					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SendUserData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Send penDataTransferString to PDA and check returning message
		private bool SendPenData()
		{
			// Sends PenHolder's pen transfer string in one write and treats only the exact reply
			// ReceivedOK as success. A null string makes BinaryWriter.Write throw, and the catch
			// turns that into false.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": Sending Pen data to Client...");
				string sStr = PenHolder.Instance.GetPenTransferData();		// Get pens at SyncState_WaitingForPDA and prepare string

				writer.Write(sStr);

				logger.LogALineToProgressFile("Client " + clientNumber + ": Pen data transfer complete. Waiting for confirmation...");
				sStr = reader.ReadString();

				if(sStr == "ReceivedOK")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received.");
					return true;
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation not valid - terminating conversation.");
					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SendPenData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Send sowDataTransferString to PDA and check returning message
		private bool SendSowData()
		{
			// Mirror of SendPenData, using PenHolder's sow transfer string. It is the final step
			// of the StartPDA sequence, so its confirmation is logged as the client being done.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": Sending Sow data to Client...");
				string sStr = PenHolder.Instance.GetSowTransferData();		// Get sows at SyncState_WaitingForPDA and prepare string

				writer.Write(sStr);

				logger.LogALineToProgressFile("Client " + clientNumber + ": Sow data transfer complete. Waiting for confirmation...");
				sStr = reader.ReadString();

				if(sStr == "ReceivedOK")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received. Client done.");
					return true;
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation not valid - terminating conversation.");
					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SendSowData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}


		// Receives pen data from PDA and synronizes them
		private bool ReceivePenDataFromPDA()
		{
			// Upload protocol: the client sends either NoPens, or a sequence of pen strings ended
			// by EndOfPens. Each pen is synchronised through PDBHandler and answered on its own,
			// with ReceivedOK on success or a failure token otherwise; after EndOfPens, one more
			// ReceivedOK closes the batch. Example: pens A and B followed by EndOfPens yield three
			// replies, while NoPens yields none.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": Receiving Pen data from Client...");
				string dataStr = reader.ReadString();

				if(dataStr != "NoPens")
				{
					// A failed pen does not stop the loop and the method still returns true, so
					// failures show only to the client, through the per-pen replies.
					while(dataStr != "EndOfPens")
					{
						if(PDBHandler.Instance.SynchronizePenDataFromPDA(dataStr))	// Pen syncronized with ObdeNixServer
						{
							writer.Write("ReceivedOK");
						}
						else
						{
							writer.Write("ObdeNixServerFailure");
						}
						dataStr = reader.ReadString();
					}
					// Final batch acknowledgement, separate from the per-pen replies.
					writer.Write("ReceivedOK");
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": No pens was received from the PDA.");
				}

				logger.LogALineToProgressFile("Client " + clientNumber + ": Client done.");
				return true;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("ReceivePenDataFromPDA in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Receives penLog data from PDA and synronizes them
		private bool ReceivePenLogDataFromPDA()
		{
			// Same protocol as ReceivePenDataFromPDA, with NoPenLogs and EndOfPenLogs as the
			// markers and PDBHandler's pen log sync for each item.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": Receiving PenLog data from Client...");
				string dataStr = reader.ReadString();

				if(dataStr != "NoPenLogs")
				{
					// Per-item failures are reported to the client but neither end the loop nor
					// change the return value.
					while(dataStr != "EndOfPenLogs")
					{
						if(PDBHandler.Instance.SynchronizePenLogDataFromPDA(dataStr))	// PenLog synchronized with ObdeNixServer
						{
							writer.Write("ReceivedOK");
						}
						else
						{
							writer.Write("ObdeNixServerFailure");
						}
						dataStr = reader.ReadString();
					}
					writer.Write("ReceivedOK");
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": No penLogs was received from the PDA.");
				}

				logger.LogALineToProgressFile("Client " + clientNumber + ": Client done.");
				return true;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("ReceivePenLogDataFromPDA in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Receives sow data from PDA and synronizes them
		private bool ReceiveSowDataFromPDA()
		{
			// Same protocol as ReceivePenDataFromPDA, with NoSows and EndOfSows as the markers and
			// PDBHandler's sow sync for each item.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": Receiving Sow data from Client...");
				string dataStr = reader.ReadString();

				if(dataStr != "NoSows")
				{
					while(dataStr != "EndOfSows")
					{
						if(PDBHandler.Instance.SynchronizeSowDataFromPDA(dataStr))	// Sow synchronized with ObdeNixServer
						{
							writer.Write("ReceivedOK");
						}
						else
						{
							writer.Write("ObdeNixServerFailure");
						}
						dataStr = reader.ReadString();
					}
					writer.Write("ReceivedOK");
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": No sows was received from the PDA.");
				}

				logger.LogALineToProgressFile("Client " + clientNumber + ": Client done.");
				return true;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("ReceiveSowDataFromPDA in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Send language to PDAClient
		private bool SendLanguageData()
		{
			// Protocol: the client sends a language code, the server answers Code_OK or
			// Code_Not_Found, the client sends Ready, the server sends the language string, and
			// the client answers ReceivedOK. The code is checked against the full list from
			// GetAllLanguages for the configured server id before the language itself is fetched.
			try
			{
				string sStr;

				sStr = reader.ReadString();							// Client sends code

				logger.LogALineToProgressFile("Client " + clientNumber + ": Client sent country code: " + sStr + ".");

				System.Collections.Specialized.StringCollection langColl =
					PDBHandler.Instance.GetAllLanguages(XmlHandler.Instance.UserDataPDBServerId);

				// Linear search with exact, case-sensitive string equality. The first match runs
				// the rest of the exchange, and every path inside it returns, so the loop never
				// continues after a match. Example: code da against the list en, da matches on the
				// second item.
				foreach(String s in langColl)
				{
					if(s == sStr)
					{
						logger.LogALineToProgressFile("Client " + clientNumber + ": Country code valid. Sending confirmation.");
						writer.Write("Code_OK");

						sStr = reader.ReadString();					// Client ready for data transfer
						if(sStr == "Ready")
						{
							logger.LogALineToProgressFile("Client " + clientNumber + ": Client ready for data transfer.");

							logger.LogALineToProgressFile("Client " + clientNumber + ": Sending Language data to Client...");
							// The matched list entry is passed, and it equals the code the client
							// sent.
							sStr = PDBHandler.Instance.GetLanguage(XmlHandler.Instance.UserDataPDBServerId, s);
							// A null or empty language string is only logged; nothing is written
							// to the client before the caller closes the connection.
							if(sStr != null && sStr != "")
							{
								writer.Write(sStr);		// send string to client

								logger.LogALineToProgressFile("Client " + clientNumber + ": Language data transfer complete. Waiting for confirmation...");
								sStr = reader.ReadString();
								if(sStr == "ReceivedOK")
								{
									logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received. Client done.");
									return true;
								}
								else
								{
									logger.LogALineToProgressFile("Client " + clientNumber + ": Wrong confirmation received - terminating conversation.");
									return false;
								}
							}
							else
							{
								logger.LogALineToErrorFile("Client " + clientNumber + ": No languages received from ObdeNixServer " +
									XmlHandler.Instance.UserDataPDBServerId + "." );

								logger.LogALineToProgressFile("Client " + clientNumber + ": No languages received from ObdeNixServer " +
									XmlHandler.Instance.UserDataPDBServerId + " - terminating conversation." );

								return false;
							}
						}
						else
						{
							logger.LogALineToProgressFile("Client " + clientNumber + ": Client not ready - terminating conversation.");
							return false;
						}
					}
				}
				
				// Reached only when no entry matched, which includes the case of an empty list.
				logger.LogALineToProgressFile("Client " + clientNumber + ": Country code not valid - terminating conversation.");
				writer.Write("Code_Not_Found");
				return false;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SendLanguageData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Send AllLanguages to PDA
		private bool SendAllLanguagesData()
		{
			// Sends every language code as one semicolon-separated string after the client's
			// Ready, then waits for ReceivedOK.
			try
			{
				string sStr;

				sStr = reader.ReadString();							// Client ready for data transfer
				if(sStr == "Ready")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Client ready for data transfer.");

					logger.LogALineToProgressFile("Client " + clientNumber + ": Sending AllLanguages data to Client...");
					System.Collections.Specialized.StringCollection languages =
						PDBHandler.Instance.GetAllLanguages(XmlHandler.Instance.UserDataPDBServerId);

					// The Count check keeps the trailing-separator Substring valid; with no
					// languages, nothing is sent to the client and the method returns false.
					if(languages.Count > 0)
					{
						sStr = "";
						foreach(string s in languages)
						{
							// Example: codes en and da build en;da; and the Substring below trims
							// it to en;da.
							sStr = sStr + s + ";";
						}
						sStr = sStr.Substring(0, sStr.Length - 1);			// Remove last signing ";"

						writer.Write(sStr);								// send string to client

						logger.LogALineToProgressFile("Client " + clientNumber + ": AllLanguages data transfer complete. Waiting for confirmation...");
						sStr = reader.ReadString();
						if(sStr == "ReceivedOK")
						{
							logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received. Client done.");
							return true;
						}
						else
						{
							logger.LogALineToProgressFile("Client " + clientNumber + ": Wrong confirmation received - terminating conversation.");
							return false;
						}
					}
					else
					{
						logger.LogALineToErrorFile("Client " + clientNumber + ": No languages received from ObdeNixServer " +
							XmlHandler.Instance.UserDataPDBServerId + "." );

						logger.LogALineToProgressFile("Client " + clientNumber + ": No languages received from ObdeNixServer " +
							XmlHandler.Instance.UserDataPDBServerId + " - terminating conversation." );

						return false;
					}
					
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Client not ready - terminating conversation.");
					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("SendAllLanguagesData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}


		/******************** WEB METHODS **********************/
		// Send penXmlString to WebService
		private bool WebSendPenData()
		{
			// Sends all pens as one XML string from PDBHandler, unlike SendPenData, which uses
			// PenHolder's transfer string; success needs the exact reply ReceivedOK.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": Sending Pen data to Client...");
				string sStr = PDBHandler.Instance.GetPensXMLString();		// Get all pens and prepare xmlString

				writer.Write(sStr);											// Send pens to web

				logger.LogALineToProgressFile("Client " + clientNumber + ": Pen data transfer complete. Waiting for confirmation...");
				sStr = reader.ReadString();									// Wait for reply

				if(sStr == "ReceivedOK")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received.");
					return true;
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation not valid - terminating conversation.");
					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("WebSendPenData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Send sowXmlString to WebService
		private bool WebSendSowData()
		{
			// Same exchange as WebSendPenData, for sows.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": Sending Sow data to Client...");
				string sStr = PDBHandler.Instance.GetSowsXMLString();		// Get all sows and prepare xmlString

				writer.Write(sStr);											// Send sows to web

				logger.LogALineToProgressFile("Client " + clientNumber + ": Sow data transfer complete. Waiting for confirmation...");
				sStr = reader.ReadString();									// Wait for reply

				if(sStr == "ReceivedOK")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received.");
					return true;
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation not valid - terminating conversation.");
					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("WebSendSowData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Send penLogXmlString to WebService
		private bool WebSendPenLogData()
		{
			try
			{
				// The web client must send an id first; it is passed to GetPenLogsXMLString
				// unchanged, with no parsing or check here.
				string sStr = reader.ReadString();							// First read userId

				logger.LogALineToProgressFile("Client " + clientNumber + ": Sending PenLog data to Client...");
				sStr = PDBHandler.Instance.GetPenLogsXMLString(sStr);		// Get all penLogs and prepare xmlString

				writer.Write(sStr);											// Send penLogs to web

				logger.LogALineToProgressFile("Client " + clientNumber + ": PenLog data transfer complete. Waiting for confirmation...");
				sStr = reader.ReadString();									// Wait for reply

				if(sStr == "ReceivedOK")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received.");
					return true;
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation not valid - terminating conversation.");
					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("WebSendPenLogData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Send sectionXmlString to WebService
		private bool WebSendSectionData()
		{
			try
			{
				string sStr = reader.ReadString();							// First read regimentId

				logger.LogALineToProgressFile("Client " + clientNumber + ": Sending Section data to Client...");
				// Convert.ToInt32 throws FormatException or OverflowException for non-numeric or
				// out-of-range input; the catch then returns false and the client gets no XML.
				sStr = PDBHandler.Instance.GetSectionXMLString(Convert.ToInt32(sStr));

				writer.Write(sStr);											// Send section to web

				logger.LogALineToProgressFile("Client " + clientNumber + ": Section data transfer complete. Waiting for confirmation...");
				sStr = reader.ReadString();									// Wait for reply

				if(sStr == "ReceivedOK")
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation received.");
					return true;
				}
				else
				{
					logger.LogALineToProgressFile("Client " + clientNumber + ": Confirmation not valid - terminating conversation.");
					return false;
				}
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("WebSendSectionData in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Update ObdeNixServer pens using the pen logs sent from Web Service
		private bool WebUpdateUsingPenLogs()
		{
			// Receives one XML string of pen logs, turns it into PenLog objects, sorts them with
			// GeneralFunctions.SortPenLogs and synchronises each through PDBHandler in that order.
			// Every log is attempted even after a failure. The reply is UpdatedOK if all
			// succeeded, otherwise the failed logs serialised again as XML.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": receiving penLog data from Client...");
				string sStr = reader.ReadString();							// Recieves pen logs sent from web

				System.Collections.ArrayList penLogs = XmlHandler.Instance.CreatePenLogObjects(sStr);		// Get pen logs in a collection
				// An empty collection, whether from bad XML or from no logs at all, gets a
				// plain-text error reply and false.
				if(penLogs.Count == 0)
				{
					writer.Write("PenLogs had wrong format or was not present");
					logger.LogALineToProgressFile("Client " + clientNumber + ": PenLogs had wrong format or was not present.");
					return false;
				}

				bool returnBool = true;
				System.Collections.ArrayList errorPenLogs = new System.Collections.ArrayList();

				// The collection that SortPenLogs returns is the one iterated, so the sync order
				// is whatever it produces.
				penLogs = GeneralFunctions.SortPenLogs(penLogs);

				foreach(PenLog p in penLogs)								// Makes pen logs sync with pens
				{
					if(!PDBHandler.Instance.SynchronizePenLogDataFromWebService(p))
					{
						returnBool = false;
						errorPenLogs.Add(p);
					}
				}

				if(returnBool)		// Update went fine
				{
					writer.Write("UpdatedOK");								// Send confirmation
					logger.LogALineToProgressFile("Client " + clientNumber + ": PenLogs update complete.");
				}
				else				// If any of the pen log updates failed - give feedback of it
				{
					// errorPenLogs holds the PenLog objects themselves, so the reply carries full
					// records rather than just ids.
					sStr = XmlHandler.Instance.MakePenLogsXmlString(errorPenLogs);
					writer.Write(sStr);									// Send penLogs with error messages
					logger.LogALineToProgressFile("Client " + clientNumber + ": Some penLog updates failed : " + sStr);
				}

				// False here means partial failure after a reply was already written; the wrapper
				// logs it and closes the connection.
				return returnBool;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("WebUpdateUsingPenLogs in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}

		// Update ObdeNixServer pens using the pens sent from Web Service
		private bool WebUpdateUsingPens()
		{
			// Same flow as WebUpdateUsingPenLogs, for Pen objects and without sorting; on partial
			// failure the reply is the ids of the failed pens joined by semicolons.
			try
			{
				logger.LogALineToProgressFile("Client " + clientNumber + ": receiving pen data from Client...");
				string sStr = reader.ReadString();							// Recieves pens sent from web

				System.Collections.ArrayList pens = XmlHandler.Instance.CreatePenNodeObjects(sStr);		// Get pens in a collection
				if(pens.Count == 0)
				{
					writer.Write("Pens had wrong format or was not present");
					logger.LogALineToProgressFile("Client " + clientNumber + ": Pens had wrong format or was not present.");
					return false;
				}
				
				bool returnBool = true;
				System.Collections.ArrayList errorPens = new System.Collections.ArrayList();

				foreach(Pen p in pens)										// Makes pens sync with PDA
				{
					if(!PDBHandler.Instance.SynchronizePenDataFromWebService(p))
					{
						returnBool = false;
						// Only the Id is kept, and the foreach below unboxes each entry as int.
						errorPens.Add(p.Id);
					}
				}

				if(returnBool)		// Update went fine
				{
					writer.Write("UpdatedOK");								// Send confirmation
					logger.LogALineToProgressFile("Client " + clientNumber + ": Pens update complete.");
				}
				else				// If any of the pen updates failed - give feedback of it
				{
					sStr = "";
					foreach(int i in errorPens)
					{
						sStr = sStr + i + ";";
					}
					// errorPens holds at least one entry whenever this branch runs, so the
					// Substring is valid. Example: failed ids 4 and 9 build 4;9; which becomes
					// 4;9.
					sStr = sStr.Substring(0, sStr.Length - 1);			// Remove last signing ";"

					writer.Write(sStr);									// Send ids of the failed pens
					logger.LogALineToProgressFile("Client " + clientNumber + ": Some pen updates failed. Ids = " + sStr);
				}

				return returnBool;
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("WebUpdateUsingPens in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
				return false;
			}
		}


		public void CloseConnection()
		{
			// Closing the BinaryWriter flushes it and closes the shared NetworkStream, so the
			// later reader and stream closes act on an already closed stream, and the socket is
			// closed last. This method is called at the end of each dispatched scenario; any
			// exception here is only logged.
			try
			{
				writer.Close();
				reader.Close();
				stream.Close();
				socket.Close();

				logger.LogALineToProgressFile("Client " + clientNumber + " has closed the connection.");
			}
			catch(Exception ex)
			{
				logger.LogALineToErrorFile("CloseConnection in ClientHandler catched an Exception:");
				logger.LogALineToErrorFile(ex.Message + ex.StackTrace);
			}
		}


	}		// End ClientHandler
}
