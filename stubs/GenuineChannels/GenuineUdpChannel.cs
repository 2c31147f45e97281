// Stand-in for the Genuine Channels library (Belikov.GenuineChannels): the UDP multicast channel that carries broadcast calls between courts.
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Formatters.Binary;
using Belikov.GenuineChannels.BroadcastEngine;

namespace Belikov.GenuineChannels.GenuineUdp
{
	/// <summary>
	/// With JoinTo it receives the group's datagrams on the Address port and calls the receivers
	/// attached to the court each names; with MulticastTo it hands out broadcast senders. It sends
	/// and joins only on the interface named by the appSettings key MulticastInterface (loopback
	/// when not set).
	/// </summary>
	public class GenuineUdpChannel : IChannel, IBroadcastSenderProvider
	{
		readonly string name;
		readonly Socket socket;
		readonly IPEndPoint multicastTo;

		public GenuineUdpChannel(IDictionary properties, IClientChannelSinkProvider clientSinkProvider, IServerChannelSinkProvider serverSinkProvider)
		{
			name = properties["name"] == null ? "gudp" : properties["name"].ToString();
			string setting = ConfigurationManager.AppSettings["MulticastInterface"];
			IPAddress nic = IPAddress.Parse(string.IsNullOrEmpty(setting) ? "127.0.0.1" : setting);
			IPEndPoint address = EndPoint((string) (properties["Address"] ?? properties["UdpAddress"] ?? "gudp://0.0.0.0:0"));
			string joinTo = (string) (properties["JoinTo"] ?? properties["UdpJoinTo"]);
			string sendTo = (string) (properties["MulticastTo"] ?? properties["UdpMulticastTo"]);

			socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			if (joinTo != null)
			{
				socket.Bind(address);
				socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(IPAddress.Parse(joinTo), nic));
				System.Threading.Thread thread = new System.Threading.Thread(Receive);
				thread.IsBackground = true;
				thread.Start();
			}
			else
			{
				socket.Bind(new IPEndPoint(address.Address.Equals(IPAddress.Any) ? nic : address.Address, address.Port));
			}
			socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastInterface, nic.GetAddressBytes());
			socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastLoopback, true);
			if (sendTo != null)
				multicastTo = EndPoint(sendTo);
		}

		static IPEndPoint EndPoint(string url)
		{
			string hostPort = url.Substring(url.IndexOf("://") + 3).TrimEnd('/');
			int colon = hostPort.LastIndexOf(':');
			return new IPEndPoint(IPAddress.Parse(hostPort.Substring(0, colon)), int.Parse(hostPort.Substring(colon + 1)));
		}

		public string ChannelName { get { return name; } }
		public int ChannelPriority { get { return 0; } }

		public string Parse(string url, out string objectURI)
		{
			objectURI = null;
			return null;
		}

		public MarshalByRefObject GetBroadcastSender(string court)
		{
			return new UdpSender(this, court);
		}

		void Send(string court, IMethodCallMessage call)
		{
			MemoryStream stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, new object[] { court, call.MethodBase.DeclaringType, call.MethodName, call.MethodSignature, call.Args });
			socket.SendTo(stream.GetBuffer(), (int) stream.Length, SocketFlags.None, multicastTo);
		}

		void Receive()
		{
			byte[] buffer = new byte[65536];
			while (true)
			{
				EndPoint from = new IPEndPoint(IPAddress.Any, 0);
				object[] datagram;
				try
				{
					int length = socket.ReceiveFrom(buffer, ref from);
					datagram = (object[]) new BinaryFormatter().Deserialize(new MemoryStream(buffer, 0, length));
				}
				catch (Exception e)
				{
					Console.WriteLine("GenuineUdpChannel: bad datagram: " + e.Message);
					continue;
				}
				MethodInfo method = ((Type) datagram[1]).GetMethod((string) datagram[2], (Type[]) datagram[3]);
				HostInformation saved = GenuineUtility.current;
				GenuineUtility.current = new HostInformation("gudp://" + from, "gudp://" + from, from);
				try
				{
					foreach (object receiver in CourtCollection.Receivers((string) datagram[0]))
					{
						try { method.Invoke(receiver, (object[]) datagram[4]); }
						catch (Exception e) { Console.WriteLine("GenuineUdpChannel: " + method.Name + " failed: " + e.InnerException); }
					}
				}
				finally
				{
					GenuineUtility.current = saved;
				}
			}
		}

		class UdpSender : BroadcastSender
		{
			readonly GenuineUdpChannel channel;
			readonly string court;

			public UdpSender(GenuineUdpChannel channel, string court)
			{
				this.channel = channel;
				this.court = court;
			}

			internal override void Send(IMethodCallMessage call)
			{
				channel.Send(court, call);
			}
		}
	}
}
