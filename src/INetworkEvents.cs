/*
 * Declares the COM sink interface for network events, with four methods: added, deleted,
 * connectivity changed and property changed. It also declares a delegate matching each method
 * parameter for parameter, and an _Event interface whose add and remove pairs take those
 * delegates. The ComEventInterface attribute ties the _Event interface to
 * INetworkEvents_EventProvider, which callers create from it with the host. The provider's Cleanup
 * unadvises every sink helper it still lists and releases the connection point under a lock on the
 * provider.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NETWORKLIST
{
	/// <summary>
	/// The host keys connection points by interface id, and Raise&lt;INetworkEvents&gt; uses
	/// typeof(INetworkEvents).GUID, which is this value.
	/// </summary>
	[ComImport, Guid("DCB00004-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface INetworkEvents
	{
		void NetworkAdded(Guid networkId);

		void NetworkDeleted(Guid networkId);

		void NetworkConnectivityChanged(Guid networkId, NLM_CONNECTIVITY connectivity);

		void NetworkPropertyChanged(Guid networkId, NLM_NETWORK_PROPERTY_CHANGE propertyChange);
	}

	public delegate void INetworkEvents_NetworkAddedEventHandler(Guid networkId);

	public delegate void INetworkEvents_NetworkDeletedEventHandler(Guid networkId);

	public delegate void INetworkEvents_NetworkConnectivityChangedEventHandler(Guid networkId, NLM_CONNECTIVITY connectivity);

	public delegate void INetworkEvents_NetworkPropertyChangedEventHandler(Guid networkId, NLM_NETWORK_PROPERTY_CHANGE propertyChange);

	[ComEventInterface(typeof(INetworkEvents), typeof(INetworkEvents_EventProvider))]
	public interface INetworkEvents_Event
	{
		void add_NetworkAdded(INetworkEvents_NetworkAddedEventHandler handler);

		void remove_NetworkAdded(INetworkEvents_NetworkAddedEventHandler handler);

		void add_NetworkDeleted(INetworkEvents_NetworkDeletedEventHandler handler);

		void remove_NetworkDeleted(INetworkEvents_NetworkDeletedEventHandler handler);

		void add_NetworkConnectivityChanged(INetworkEvents_NetworkConnectivityChangedEventHandler handler);

		void remove_NetworkConnectivityChanged(INetworkEvents_NetworkConnectivityChangedEventHandler handler);

		void add_NetworkPropertyChanged(INetworkEvents_NetworkPropertyChangedEventHandler handler);

		void remove_NetworkPropertyChanged(INetworkEvents_NetworkPropertyChangedEventHandler handler);
	}

	internal sealed partial class INetworkEvents_EventProvider
	{
		private void Cleanup()
		{
			// Locking on the provider itself serializes Cleanup with any other code that takes the
			// same lock; the finally releases the lock even if Unadvise or ReleaseComObject
			// throws.
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					foreach (INetworkEvents_SinkHelper iNetworkEvents_SinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(iNetworkEvents_SinkHelper.m_dwCookie);
					}
					// Released only after every cookie is unadvised, since the loop still calls
					// through this reference.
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
