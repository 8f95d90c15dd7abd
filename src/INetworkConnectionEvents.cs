using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NETWORKLIST
{
	[ComImport, Guid("DCB00007-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface INetworkConnectionEvents
	{
		void NetworkConnectionConnectivityChanged(Guid param0, NLM_CONNECTIVITY param1);

		void NetworkConnectionPropertyChanged(Guid param0, NLM_CONNECTION_PROPERTY_CHANGE param1);
	}

	public delegate void INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler(Guid param0, NLM_CONNECTIVITY param1);

	public delegate void INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler(Guid param0, NLM_CONNECTION_PROPERTY_CHANGE param1);

	[ComEventInterface(typeof(INetworkConnectionEvents), typeof(INetworkConnectionEvents_EventProvider))]
	public interface INetworkConnectionEvents_Event
	{
		void add_NetworkConnectionConnectivityChanged(INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler param0);

		void remove_NetworkConnectionConnectivityChanged(INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler param0);

		void add_NetworkConnectionPropertyChanged(INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler param0);

		void remove_NetworkConnectionPropertyChanged(INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler param0);
	}

	internal sealed partial class INetworkConnectionEvents_EventProvider
	{
		private void Cleanup()
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					foreach (INetworkConnectionEvents_SinkHelper iNetworkConnectionEvents_SinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(iNetworkConnectionEvents_SinkHelper.m_dwCookie);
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
