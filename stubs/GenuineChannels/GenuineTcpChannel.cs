// Stand-in for the Genuine Channels library (Belikov.GenuineChannels): gtcp:// channels over Mono's TCP remoting channel.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using Belikov.GenuineChannels.DotNetRemotingLayer;

namespace Belikov.GenuineChannels.GenuineTcp
{
	/// <summary>
	/// A gtcp:// channel. Without a "port" it still listens on a free port, so servers can call
	/// back objects passed to them. Every call carries the caller's host Uri; a server raises
	/// ConnectionEstablished for a new caller and ConnectionDropped when it says goodbye or stays
	/// silent past PingTimeOut; a client pings the servers it reached and raises ConnectionClosed
	/// when one no longer answers.
	/// </summary>
	public class GenuineTcpChannel : IChannelReceiver, IChannelSender
	{
		internal const string ClientUriHeader = "GenuineClientUri";
		const int PingInterval = 3000;
		static readonly Hashtable servers = Hashtable.Synchronized(new Hashtable());
		static System.Threading.Timer checker;
		static bool pinging;

		readonly System.Runtime.Remoting.Channels.Tcp.TcpChannel inner;
		readonly string name;
		readonly int priority;
		readonly ChannelDataStore channelData;

		public GenuineTcpChannel(IDictionary properties, IClientChannelSinkProvider clientSinkProvider, IServerChannelSinkProvider serverSinkProvider)
		{
			name = properties["name"] == null ? "gtcp" : properties["name"].ToString();
			if (ChannelServices.GetChannel(name) != null)
				throw new RemotingException("The channel " + name + " is already registered.");
			priority = properties["priority"] == null ? 1 : int.Parse(properties["priority"].ToString());
			int pingTimeOut = properties["PingTimeOut"] == null ? 30000 : int.Parse(properties["PingTimeOut"].ToString());

			IClientChannelSinkProvider client = clientSinkProvider ?? new BinaryClientFormatterSinkProvider();
			IClientChannelSinkProvider last = client;
			while (last.Next != null)
				last = last.Next;
			last.Next = new ClientSinkProvider();
			ServerSinkProvider server = new ServerSinkProvider(serverSinkProvider ?? GenuineUtility.GetDefaultServerSinkChain(), pingTimeOut);

			Hashtable props = new Hashtable();
			props["name"] = name;
			props["priority"] = priority;
			props["port"] = properties["port"] == null ? "0" : properties["port"].ToString();
			inner = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(props, client, server);

			string[] uris = ((ChannelDataStore) inner.ChannelData).ChannelUris;
			string[] gtcp = new string[uris.Length];
			for (int i = 0; i < uris.Length; i++)
				gtcp[i] = "g" + uris[i];
			channelData = new ChannelDataStore(gtcp);

			lock (servers.SyncRoot)
			{
				if (checker == null)
				{
					RemotingServices.Marshal(new GenuinePing(), "GenuinePing");
					checker = new System.Threading.Timer(CheckClients, null, 1000, 1000);
				}
			}
		}

		public string ChannelName { get { return name; } }
		public int ChannelPriority { get { return priority; } }
		public object ChannelData { get { return channelData; } }

		public string Parse(string url, out string objectURI)
		{
			objectURI = null;
			if (url == null || !url.StartsWith("gtcp://"))
				return null;
			int slash = url.IndexOf('/', 7);
			if (slash < 0)
				return url;
			objectURI = url.Substring(slash);
			return url.Substring(0, slash);
		}

		public string[] GetUrlsForUri(string objectURI)
		{
			string[] urls = inner.GetUrlsForUri(objectURI);
			for (int i = 0; i < urls.Length; i++)
				urls[i] = "g" + urls[i];
			return urls;
		}

		public void StartListening(object data) { inner.StartListening(data); }
		public void StopListening(object data) { inner.StopListening(data); }

		public IMessageSink CreateMessageSink(string url, object remoteChannelData, out string objectURI)
		{
			objectURI = null;
			IChannelDataStore store = remoteChannelData as IChannelDataStore;
			if (url == null && store != null && store.ChannelUris.Length > 0)
				url = store.ChannelUris[0];
			if (url == null || !url.StartsWith("gtcp://"))
				return null;
			return inner.CreateMessageSink(url.Substring(1), null, out objectURI);
		}

		/// <summary>Server side: notes a call of the host with the given Uri and makes it the current one.</summary>
		static HostInformation Seen(string uri, IPAddress address, int pingTimeOut)
		{
			HostInformation host;
			bool fresh;
			lock (GenuineUtility.Clients.SyncRoot)
			{
				host = (HostInformation) GenuineUtility.Clients[uri];
				fresh = host == null || host.Dropped;
				if (host == null)
				{
					host = new HostInformation(uri, uri, address);
					GenuineUtility.Clients[uri] = host;
				}
				host.PhysicalAddress = address;
				host.LastSeen = DateTime.Now;
				host.PingTimeOut = pingTimeOut;
				host.Dropped = false;
			}
			GenuineUtility.current = host;
			if (fresh)
				GenuineUtility.Raise(GenuineEventType.ConnectionEstablished, host);
			return host;
		}

		internal static void Drop(HostInformation host)
		{
			lock (GenuineUtility.Clients.SyncRoot)
			{
				if (host.Dropped)
					return;
				host.Dropped = true;
			}
			GenuineUtility.Raise(GenuineEventType.ConnectionDropped, host);
		}

		static void CheckClients(object state)
		{
			ArrayList silent = new ArrayList();
			lock (GenuineUtility.Clients.SyncRoot)
			{
				foreach (HostInformation host in GenuineUtility.Clients.Values)
					if (!host.Dropped && (DateTime.Now - host.LastSeen).TotalMilliseconds > host.PingTimeOut)
						silent.Add(host);
			}
			foreach (HostInformation host in silent)
				Drop(host);
		}

		/// <summary>Client side: remembers a server that answered, to ping it from now on.</summary>
		static void Reached(string url)
		{
			string hostPort = url.Substring(url.IndexOf("://") + 3);
			if (hostPort.IndexOf('/') >= 0)
				hostPort = hostPort.Substring(0, hostPort.IndexOf('/'));
			lock (servers.SyncRoot)
			{
				if (servers.ContainsKey(hostPort))
					return;
				servers[hostPort] = new HostInformation("gtcp://" + hostPort, "gtcp://" + hostPort, hostPort.Substring(0, hostPort.LastIndexOf(':')));
				if (pinging)
					return;
				pinging = true;
			}
			System.Threading.Thread pinger = new System.Threading.Thread(PingServers);
			pinger.IsBackground = true;
			pinger.Start();
			AppDomain.CurrentDomain.DomainUnload += SayGoodbye;
			AppDomain.CurrentDomain.ProcessExit += SayGoodbye;
		}

		static GenuinePing PingOf(string hostPort)
		{
			return (GenuinePing) Activator.GetObject(typeof(GenuinePing), "gtcp://" + hostPort + "/GenuinePing");
		}

		static void PingServers()
		{
			while (true)
			{
				System.Threading.Thread.Sleep(PingInterval);
				ArrayList known;
				lock (servers.SyncRoot)
					known = new ArrayList(servers.Keys);
				foreach (string hostPort in known)
				{
					try
					{
						PingOf(hostPort).Ping();
					}
					catch (Exception)
					{
						HostInformation host = (HostInformation) servers[hostPort];
						servers.Remove(hostPort);
						GenuineUtility.Raise(GenuineEventType.ConnectionClosed, host);
					}
				}
			}
		}

		static void SayGoodbye(object sender, EventArgs e)
		{
			ArrayList known;
			lock (servers.SyncRoot)
				known = new ArrayList(servers.Keys);
			foreach (string hostPort in known)
			{
				try { PingOf(hostPort).Bye(); }
				catch (Exception) { }
			}
		}

		class ClientSinkProvider : IClientChannelSinkProvider
		{
			public IClientChannelSinkProvider Next { get; set; }

			public IClientChannelSink CreateSink(IChannelSender channel, string url, object remoteChannelData)
			{
				return new ClientSink(Next.CreateSink(channel, url, remoteChannelData), url);
			}
		}

		/// <summary>Adds the caller's Uri to each request and notes the servers that answer.</summary>
		class ClientSink : IClientChannelSink
		{
			readonly IClientChannelSink next;
			readonly string url;

			public ClientSink(IClientChannelSink next, string url)
			{
				this.next = next;
				this.url = url;
			}

			public IClientChannelSink NextChannelSink { get { return next; } }
			public IDictionary Properties { get { return next.Properties; } }

			public void ProcessMessage(IMessage msg, ITransportHeaders requestHeaders, Stream requestStream, out ITransportHeaders responseHeaders, out Stream responseStream)
			{
				requestHeaders[ClientUriHeader] = GenuineUtility.LocalUri;
				try
				{
					next.ProcessMessage(msg, requestHeaders, requestStream, out responseHeaders, out responseStream);
				}
				catch (RemotingException)
				{
					// Mono's transport reports a refused connect as a RemotingException: hand on the socket's own error
					string hostPort = url.Substring(url.IndexOf("://") + 3).Split('/')[0];
					using (System.Net.Sockets.TcpClient probe = new System.Net.Sockets.TcpClient())
						probe.Connect(hostPort.Substring(0, hostPort.LastIndexOf(':')), int.Parse(hostPort.Substring(hostPort.LastIndexOf(':') + 1)));
					throw;
				}
				Reached(url);
			}

			public void AsyncProcessRequest(IClientChannelSinkStack sinkStack, IMessage msg, ITransportHeaders headers, Stream stream)
			{
				headers[ClientUriHeader] = GenuineUtility.LocalUri;
				next.AsyncProcessRequest(sinkStack, msg, headers, stream);
			}

			public void AsyncProcessResponse(IClientResponseChannelSinkStack sinkStack, object state, ITransportHeaders headers, Stream stream)
			{
				sinkStack.AsyncProcessResponse(headers, stream);
			}

			public Stream GetRequestStream(IMessage msg, ITransportHeaders headers)
			{
				return next.GetRequestStream(msg, headers);
			}
		}

		class ServerSinkProvider : IServerChannelSinkProvider
		{
			readonly int pingTimeOut;

			public ServerSinkProvider(IServerChannelSinkProvider next, int pingTimeOut)
			{
				Next = next;
				this.pingTimeOut = pingTimeOut;
			}

			public IServerChannelSinkProvider Next { get; set; }

			public void GetChannelData(IChannelDataStore channelData)
			{
				if (Next != null)
					Next.GetChannelData(channelData);
			}

			public IServerChannelSink CreateSink(IChannelReceiver channel)
			{
				return new ServerSink(Next.CreateSink(channel), pingTimeOut);
			}
		}

		/// <summary>Maps gtcp request Uris to object Uris and makes the calling host current during the call.</summary>
		class ServerSink : IServerChannelSink
		{
			readonly IServerChannelSink next;
			readonly int pingTimeOut;

			public ServerSink(IServerChannelSink next, int pingTimeOut)
			{
				this.next = next;
				this.pingTimeOut = pingTimeOut;
			}

			public IServerChannelSink NextChannelSink { get { return next; } }
			public IDictionary Properties { get { return null; } }

			public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, IMessage requestMsg, ITransportHeaders requestHeaders, Stream requestStream, out IMessage responseMsg, out ITransportHeaders responseHeaders, out Stream responseStream)
			{
				string uri = requestHeaders[CommonTransportKeys.RequestUri] as string;
				if (uri != null && uri.StartsWith("gtcp://"))
				{
					int slash = uri.IndexOf('/', 7);
					requestHeaders[CommonTransportKeys.RequestUri] = slash < 0 ? "" : uri.Substring(slash);
				}
				IPAddress address = requestHeaders[CommonTransportKeys.IPAddress] as IPAddress;
				string client = requestHeaders[ClientUriHeader] as string ?? "gtcp://" + address;
				HostInformation saved = GenuineUtility.current;
				try
				{
					Seen(client, address, pingTimeOut);
					return next.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
				}
				finally
				{
					GenuineUtility.current = saved;
				}
			}

			public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers, Stream stream)
			{
			}

			public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, object state, IMessage msg, ITransportHeaders headers)
			{
				return null;
			}
		}
	}

	/// <summary>The object each AppDomain publishes as GenuinePing, for clients' pings and goodbyes.</summary>
	class GenuinePing : MarshalByRefObject
	{
		public void Ping() { }

		public void Bye()
		{
			if (GenuineUtility.current != null)
				GenuineTcpChannel.Drop(GenuineUtility.current);
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
