// Stand-in for the Genuine Channels library (Belikov.GenuineChannels): the global connection events.
using System;

namespace Belikov.GenuineChannels.DotNetRemotingLayer
{
	public enum GenuineEventType
	{
		ConnectionEstablished,
		ConnectionDropped,
		ConnectionClosed,
		ConnectionReestablishing,
		ConnectionAborting,
		ConnectingFailed,
		InconsistencyDetected,
		ReceiversSetChanged,
		HostUnreacheable
	}

	public class GenuineEventArgs : EventArgs
	{
		public GenuineEventArgs(GenuineEventType eventType, HostInformation hostInformation)
		{
			EventType = eventType;
			HostInformation = hostInformation;
		}

		public GenuineEventType EventType { get; private set; }
		public HostInformation HostInformation { get; private set; }
	}

	public delegate void GenuineChannelsGlobalEventHandler(object sender, GenuineEventArgs e);

	public class GenuineGlobalEventProvider
	{
		public static event GenuineChannelsGlobalEventHandler GenuineChannelsGlobalEvent;

		internal static void Fire(GenuineEventArgs e)
		{
			GenuineChannelsGlobalEventHandler handler = GenuineChannelsGlobalEvent;
			if (handler == null)
				return;
			foreach (GenuineChannelsGlobalEventHandler h in handler.GetInvocationList())
			{
				try { h(null, e); }
				catch (Exception ex) { Console.WriteLine("GenuineChannels event handler failed: " + ex.Message); }
			}
		}
	}
}
