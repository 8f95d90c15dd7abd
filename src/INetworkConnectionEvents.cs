/*
 * Declares the COM sink interface for connection events, one delegate per sink method, and an
 * _Event interface of add and remove pairs. The _Event interface's ComEventInterface attribute
 * names INetworkConnectionEvents_EventProvider as its provider. Callers read that attribute,
 * create the provider with the host as its argument, and register delegates through the _Event
 * interface. Cleanup, part of that provider, detaches every recorded sink from the connection
 * point and lets it go.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NETWORKLIST
{
	/// <summary>
	/// NetworkListHost.Raise&lt;INetworkConnectionEvents&gt; looks up its connection point by this
	/// Guid, so a sink is called only if it was advised under the same interface id.
	/// </summary>
	[ComImport, Guid("DCB00007-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface INetworkConnectionEvents
	{
		void NetworkConnectionConnectivityChanged(Guid connectionId, NLM_CONNECTIVITY connectivity);

		void NetworkConnectionPropertyChanged(Guid connectionId, NLM_CONNECTION_PROPERTY_CHANGE propertyChange);
	}

	public delegate void INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler(Guid connectionId, NLM_CONNECTIVITY connectivity);

	public delegate void INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler(Guid connectionId, NLM_CONNECTION_PROPERTY_CHANGE propertyChange);

	[ComEventInterface(typeof(INetworkConnectionEvents), typeof(INetworkConnectionEvents_EventProvider))]
	public interface INetworkConnectionEvents_Event
	{
		void add_NetworkConnectionConnectivityChanged(INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler handler);

		void remove_NetworkConnectionConnectivityChanged(INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler handler);

		void add_NetworkConnectionPropertyChanged(INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler handler);

		void remove_NetworkConnectionPropertyChanged(INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler handler);
	}

	internal sealed partial class INetworkConnectionEvents_EventProvider
	{
		/// <summary>
		/// Runs only when m_ConnectionPoint is set, and sets it back to null at the end, so a
		/// second call finds nothing to do.
		/// </summary>
		private void Cleanup()
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					foreach (INetworkConnectionEvents_SinkHelper iNetworkConnectionEvents_SinkHelper in m_aEventSinkHelpers)
					{
						// Each cookie is the one Advise returned for that helper; on
						// NetworkListHost it removes exactly that sink and leaves the others.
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
