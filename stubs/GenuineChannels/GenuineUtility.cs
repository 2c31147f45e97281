// Stand-in for the Genuine Channels library (Belikov.GenuineChannels): host information, client sessions and utilities, on System.Runtime.Remoting.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using Belikov.GenuineChannels.Connection;
using Belikov.GenuineChannels.DotNetRemotingLayer;
using Belikov.GenuineChannels.Security;
using Belikov.GenuineChannels.TransportContext;

namespace Belikov.GenuineChannels
{
	/// <summary>A remote host: a client process seen by a server, or a server seen by a client.</summary>
	public class HostInformation
	{
		internal readonly IDictionary Session = Hashtable.Synchronized(new Hashtable());
		internal DateTime LastSeen = DateTime.Now;
		internal int PingTimeOut;
		internal bool Dropped;

		internal HostInformation(string uri, string url, object physicalAddress)
		{
			Uri = uri;
			Url = url;
			PhysicalAddress = physicalAddress;
		}

		public string Uri { get; private set; }
		public string Url { get; internal set; }
		public object PhysicalAddress { get; internal set; }
		public SecuritySessionParameters SecuritySessionParameters { get { return null; } }
		public ITransportContext ITransportContext { get { return null; } }

		public override string ToString()
		{
			return "HostInformation (Uri: " + Uri + ", Url: " + Url + ", Address: " + PhysicalAddress + ")";
		}
	}

	public class GenuineUtility
	{
		/// <summary>This AppDomain's own id, sent with every call it makes.</summary>
		internal static readonly string LocalUri = "gtcp://" + Guid.NewGuid().ToString("N");
		/// <summary>Client hosts seen by the servers of this AppDomain, by Uri.</summary>
		internal static readonly Hashtable Clients = Hashtable.Synchronized(new Hashtable());
		[ThreadStatic] internal static HostInformation current;

		public static IServerChannelSinkProvider GetDefaultServerSinkChain()
		{
			BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
			provider.TypeFilterLevel = TypeFilterLevel.Full;
			return provider;
		}

		/// <summary>The Uri of the host whose call is being served on this thread.</summary>
		public static string FetchCurrentRemoteUri()
		{
			return current == null ? null : current.Uri;
		}

		public static HostInformation CurrentRemoteHost
		{
			get { return current; }
		}

		/// <summary>The session of the calling client, the same across its calls.</summary>
		public static IDictionary CurrentSession
		{
			get { return current == null ? null : current.Session; }
		}

		public static string FetchDotNetUriFromMbr(MarshalByRefObject mbr)
		{
			if (RemotingServices.IsTransparentProxy(mbr))
				return RemotingServices.GetObjRefForProxy(mbr).URI;
			return RemotingServices.GetObjectUri(mbr);
		}

		internal static void Raise(GenuineEventType type, HostInformation host)
		{
			GenuineGlobalEventProvider.Fire(new GenuineEventArgs(type, host));
		}
	}
}

namespace Belikov.GenuineChannels.Security
{
	public class SecuritySessionParameters
	{
		public string ConnectionName { get { return null; } }
	}
}

namespace Belikov.GenuineChannels.TransportContext
{
	public interface ITransportContext
	{
		ConnectionManager ConnectionManager { get; }
	}
}

namespace Belikov.GenuineChannels.Connection
{
	public enum GenuineConnectionType
	{
		Persistent
	}

	public class ConnectionManager
	{
		/// <summary>Forgets the host, so its next call counts as a new connection.</summary>
		public void ReleaseConnections(HostInformation host, GenuineConnectionType type, Exception reason)
		{
			GenuineUtility.Clients.Remove(host.Uri);
		}
	}
}
