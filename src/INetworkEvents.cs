using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NETWORKLIST
{
	[ComImport, Guid("DCB00004-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface INetworkEvents
	{
		void NetworkAdded(Guid param0);

		void NetworkDeleted(Guid param0);

		void NetworkConnectivityChanged(Guid param0, NLM_CONNECTIVITY param1);

		void NetworkPropertyChanged(Guid param0, NLM_NETWORK_PROPERTY_CHANGE param1);
	}

	public delegate void INetworkEvents_NetworkAddedEventHandler(Guid param0);

	public delegate void INetworkEvents_NetworkDeletedEventHandler(Guid param0);

	public delegate void INetworkEvents_NetworkConnectivityChangedEventHandler(Guid param0, NLM_CONNECTIVITY param1);

	public delegate void INetworkEvents_NetworkPropertyChangedEventHandler(Guid param0, NLM_NETWORK_PROPERTY_CHANGE param1);

	[ComEventInterface(typeof(INetworkEvents), typeof(INetworkEvents_EventProvider))]
	public interface INetworkEvents_Event
	{
		void add_NetworkAdded(INetworkEvents_NetworkAddedEventHandler param0);

		void remove_NetworkAdded(INetworkEvents_NetworkAddedEventHandler param0);

		void add_NetworkDeleted(INetworkEvents_NetworkDeletedEventHandler param0);

		void remove_NetworkDeleted(INetworkEvents_NetworkDeletedEventHandler param0);

		void add_NetworkConnectivityChanged(INetworkEvents_NetworkConnectivityChangedEventHandler param0);

		void remove_NetworkConnectivityChanged(INetworkEvents_NetworkConnectivityChangedEventHandler param0);

		void add_NetworkPropertyChanged(INetworkEvents_NetworkPropertyChangedEventHandler param0);

		void remove_NetworkPropertyChanged(INetworkEvents_NetworkPropertyChangedEventHandler param0);
	}

	internal sealed partial class INetworkEvents_EventProvider
	{
		private void Cleanup()
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					foreach (INetworkEvents_SinkHelper iNetworkEvents_SinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(iNetworkEvents_SinkHelper.m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	}
}
