// Stand-in for the Genuine Channels library (Belikov.GenuineChannels): the broadcast engine (Dispatcher, courts).
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Belikov.GenuineChannels.BroadcastEngine
{
	public delegate void BroadcastCallFinishedHandler(Dispatcher dispatcher, IMessage message, ResultCollector resultCollector);
	public delegate void BroadcastReceiverHasBeenExcludedEventHandler(MarshalByRefObject marshalByRefObject, ReceiverInfo receiverInfo);

	/// <summary>
	/// Empty in this stub, so a BroadcastCallFinishedHandler gets no per-receiver results, unlike
	/// the library's collector, which records the successful and the failed calls.
	/// </summary>
	public class ResultCollector
	{
	}

	public class ReceiverInfo
	{
		internal string Url;
		internal int ConsecutiveFails;

		internal ReceiverInfo(MarshalByRefObject mbr)
		{
			MbrObject = mbr;
			Url = BroadcastSender.Of(mbr) != null ? null : GenuineUtility.FetchDotNetUriFromMbr(mbr);
		}

		public MarshalByRefObject MbrObject { get; private set; }

		public override string ToString()
		{
			return "ReceiverInfo (" + (Url ?? MbrObject.ToString()) + ")";
		}
	}

	public interface IBroadcastSenderProvider
	{
		MarshalByRefObject GetBroadcastSender(string court);
	}

	/// <summary>A receiver that forwards each call to every receiver attached to its court.</summary>
	internal abstract class BroadcastSender : MarshalByRefObject
	{
		internal abstract void Send(IMethodCallMessage call);

		/// <summary>The sender, if the object is one: a remote proxy casts to any class, so it never is.</summary>
		internal static BroadcastSender Of(MarshalByRefObject mbr)
		{
			return RemotingServices.IsTransparentProxy(mbr) ? null : mbr as BroadcastSender;
		}
	}

	/// <summary>The receivers attached to each court, called by broadcast channels.</summary>
	public class CourtCollection
	{
		static readonly Hashtable courts = new Hashtable();

		public static void Attach(string court, MarshalByRefObject receiver, MarshalByRefObject sender)
		{
			lock (courts)
			{
				ArrayList receivers = (ArrayList) courts[court];
				if (receivers == null)
					courts[court] = receivers = new ArrayList();
				if (!receivers.Contains(receiver))
					receivers.Add(receiver);
			}
		}

		internal static object[] Receivers(string court)
		{
			lock (courts)
			{
				ArrayList receivers = (ArrayList) courts[court];
				return receivers == null ? new object[0] : receivers.ToArray();
			}
		}
	}

	/// <summary>Its TransparentProxy passes each call on to every receiver added.</summary>
	public class Dispatcher
	{
		readonly ArrayList receivers = new ArrayList();
		readonly object transparentProxy;

		public Dispatcher(Type interfaceToSupport)
		{
			MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically = 4;
			transparentProxy = new BroadcastProxy(interfaceToSupport, this).GetTransparentProxy();
		}

		public object TransparentProxy { get { return transparentProxy; } }
		public bool CallIsAsync { get; set; }
		public int MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically { get; set; }
		/// <summary>
		/// This stub stores the value but never reads it, so no receiver is ever put into the
		/// library's simulation mode.
		/// </summary>
		public int MaximumNumberOfConsecutiveFailsToEnableSimulationMode { get; set; }
		public BroadcastCallFinishedHandler BroadcastCallFinishedHandler { get; set; }
		public event BroadcastReceiverHasBeenExcludedEventHandler BroadcastReceiverHasBeenExcluded;

		public void AsyncEventStub(Dispatcher dispatcher, IMessage message, ResultCollector resultCollector)
		{
		}

		public void Add(MarshalByRefObject mbr)
		{
			ReceiverInfo info = new ReceiverInfo(mbr);
			lock (receivers)
			{
				if (Find(mbr, info.Url) == null)
					receivers.Add(info);
			}
		}

		public ReceiverInfo Remove(MarshalByRefObject mbr)
		{
			lock (receivers)
			{
				ReceiverInfo info = Find(mbr, null);
				receivers.Remove(info);
				return info;
			}
		}

		public ReceiverInfo GetReceiverInfo(string url)
		{
			lock (receivers)
				return Find(null, url);
		}

		public void GetListOfReceivers(out object[] receiverList, IMessage message, ResultCollector resultCollector)
		{
			lock (receivers)
			{
				receiverList = new object[receivers.Count];
				for (int i = 0; i < receivers.Count; i++)
					receiverList[i] = ((ReceiverInfo) receivers[i]).MbrObject;
			}
		}

		ReceiverInfo Find(MarshalByRefObject mbr, string url)
		{
			foreach (ReceiverInfo info in receivers)
				if (info.MbrObject == mbr || (url != null && info.Url == url))
					return info;
			return null;
		}

		void Invoke(IMethodCallMessage call)
		{
			ArrayList targets;
			lock (receivers)
				targets = new ArrayList(receivers);
			if (!CallIsAsync)
			{
				foreach (ReceiverInfo info in targets)
					Call(info, call);
				Finished(call);
				return;
			}
			int pending = targets.Count + 1;
			foreach (ReceiverInfo info in targets)
			{
				ReceiverInfo target = info;
				if (BroadcastSender.Of(target.MbrObject) != null)
				{
					// a broadcast goes out at once, so it carries the arguments as they are now
					Call(target, call);
					pending--;
					continue;
				}
				System.Threading.ThreadPool.QueueUserWorkItem(delegate
				{
					Call(target, call);
					if (System.Threading.Interlocked.Decrement(ref pending) == 0)
						Finished(call);
				});
			}
			if (System.Threading.Interlocked.Decrement(ref pending) == 0)
				Finished(call);
		}

		void Call(ReceiverInfo info, IMethodCallMessage call)
		{
			try
			{
				BroadcastSender sender = BroadcastSender.Of(info.MbrObject);
				if (sender != null)
					sender.Send(call);
				else
					call.MethodBase.Invoke(info.MbrObject, call.Args);
				info.ConsecutiveFails = 0;
			}
			catch (Exception)
			{
				info.ConsecutiveFails++;
				int max = MaximumNumberOfConsecutiveFailsToExcludeReceiverAutomatically;
				if (max > 0 && info.ConsecutiveFails >= max)
				{
					lock (receivers)
						receivers.Remove(info);
					BroadcastReceiverHasBeenExcludedEventHandler excluded = BroadcastReceiverHasBeenExcluded;
					if (excluded != null)
						excluded(info.MbrObject, info);
				}
			}
		}

		void Finished(IMethodCallMessage call)
		{
			BroadcastCallFinishedHandler handler = BroadcastCallFinishedHandler;
			if (handler != null)
				handler(this, call, new ResultCollector());
		}

		class BroadcastProxy : RealProxy
		{
			readonly Dispatcher dispatcher;

			public BroadcastProxy(Type type, Dispatcher dispatcher) : base(type)
			{
				this.dispatcher = dispatcher;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage) msg;
				dispatcher.Invoke(call);
				return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
			}
		}
	}
}
