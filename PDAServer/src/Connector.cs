using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using PDA_Server;
using System.Windows.Forms;

namespace PDA_Server
{
	/// <summary>
	/// A class for Connecting. It has a thread that listens for incoming commands from
	/// clients.
	/// </summary>
	public class Connector
	{
		const int LISTENPORT = 8888;
		
		MainForm main;

		/// <summary>
		/// The Logger Instance.
		/// </summary>
		Logger logger = Logger.Instance;

		/// <summary>
		/// This TCPListener will listen on a specific port, LISTENPORT.
		/// </summary>
		TcpListener tcpListener;

		/// <summary>
		/// The thread for the Listener.
		/// </summary>
		System.Threading.Thread threadListener;

		 /// <summary>
		/// A socket for the created connections.
		/// </summary>
		Socket socket;

		/// <summary>
		/// Collection to save all created ClientHandler in.
		/// </summary>
		ArrayList clientHandlers = new ArrayList();

		/// <summary>
		/// start the listenerthread, and creates a new Listener.
		/// </summary>
		public Connector(MainForm mainForm)
		{
			this.main = mainForm;
			this.threadListener = new System.Threading.Thread(new ThreadStart(ListenForIncomingRequests));
			this.threadListener.Name = "Listener";
			threadListener.Start();
		}

		/// <summary>
		/// The listener class that will be executed in its own thread. It uses a TCPListener
		/// to listen on port LISTENPORT.
		/// </summary>
		private void ListenForIncomingRequests()
		{
			// The lock on the form is held for as long as this thread runs.
			lock (main)
			{
				try
				{
					logger.LogALineToProgressFile("Initializing Listener thread on port no: " + LISTENPORT);
					logger.LogALineToProgressFile("Listening for clients to connect...");               
                
					string ipAddr = XmlHandler.Instance.SelectedIpAddr;
					IPAddress ipAdr = null;

					// An empty or any-address setting means no specific address has been chosen
					// yet. Any other saved address but loopback must still be one of the host's.
					if (ipAddr != "127.0.0.1")
					{
						bool found = false;
						foreach (IPAddress addr in System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList)
						{
							if (addr.ToString() == ipAddr)
							{
								ipAdr = addr;
								found = true;
								break;
							}
						}
						// The operator picks from the host's addresses. The choice is saved and
						// found there on later starts. Cancelling the dialog ends the process.
						if (!found)
						{
							SelectIpAddrForm selectIpForm = new SelectIpAddrForm(System.Net.Dns.Resolve(System.Net.Dns.GetHostName()).AddressList);
							DialogResult dr = selectIpForm.ShowDialog();
							if (dr == DialogResult.OK)
							{
								ipAdr = selectIpForm.SelectedIpAddr;
								XmlHandler.Instance.SelectedIpAddr = ipAdr.ToString();
								XmlHandler.Instance.SaveSettings();
							}
							else
							{
								System.Environment.Exit(0);
							}
						}
					}
					else
					{
						ipAdr = System.Net.IPAddress.Parse(ipAddr);
					}
					Logger.Instance.LogALineToErrorFile("IP adr. : " + ipAdr.ToString());
					tcpListener = new TcpListener(ipAdr, LISTENPORT);
					tcpListener.Start();
					// Must be set before the loop, since the loop tests running.
					this.Running = true;

					while (running)
					{
						// Blocks until a client connects. Each socket is handed to its own
						// ClientHandler.
						socket = tcpListener.AcceptSocket();
						logger.LogALineToProgressFile("Incomming request from a client...");

						//Create new ClientHandler for Incomming Client Request
						clientHandlers.Add(new ClientHandler(socket));
					}
				}
				catch (Exception e)
				{
					logger.LogALineToErrorFile("ListenForIncomingRequests in Connecter catched an Exception:");
					logger.LogALineToErrorFile(e.Message + e.StackTrace);
				}
				finally
				{
					// Whatever ends the loop, every open client connection is closed before the
					// process exits.
					if (clientHandlers.Count > 0)
					{
						foreach (ClientHandler ch in clientHandlers)
						{
							ch.CloseConnection();
						}
						clientHandlers.Clear();
					}

					if (socket != null)
					{
						socket.Close();
					}

					if (tcpListener != null)
					{
						tcpListener.Stop();
					}
					// The whole process ends whenever the listener stops, including after Running
					// is set to false.
					Environment.Exit(0);
				}
			}
		}

		/// <summary>
		/// The Listener runs as long as running is true.
		/// </summary>
		private bool running;
		public bool Running
		{
			get
			{
				return running;
			}
			set
			{
				// Stopping the listener makes the blocked AcceptSocket throw. That sends the
				// listener thread through its finally block.
				if (value == false)
				{
					try
					{
						if (tcpListener != null)
						{
							tcpListener.Stop();
						}
					}
					catch (Exception e)
					{
						logger.LogALineToErrorFile("Property Running in Connecter catched an Exception:");
						logger.LogALineToErrorFile(e.Message + e.StackTrace);
					}
				}
				running = value;
			}
		}              
	}
}
