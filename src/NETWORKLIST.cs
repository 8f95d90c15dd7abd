/*
 * Bridges COM connection-point events for three event interfaces to .NET delegates. Each
 * EventProvider holds its source as an IConnectionPointContainer and looks up one connection point
 * the first time a handler is added. For each added handler it creates a new SinkHelper, registers
 * it with Advise, and keeps it with its cookie in a list. The source calls the sink's interface
 * methods, and the sink passes each call to whichever of its delegates was set. Removing a handler
 * finds its sink and calls Unadvise with the stored cookie; when the last sink goes, the provider
 * releases the connection point so a later add starts over.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace NETWORKLIST
{
	/// <summary>
	/// Advise receives this sink object. ClassInterfaceType.None gives it no class interface, so
	/// COM reaches it only through the event interface it implements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class INetworkListManagerEvents_SinkHelper : INetworkListManagerEvents
	{
		/// <summary>
		/// add_ConnectivityChanged sets this field after Advise. remove_ConnectivityChanged
		/// compares it with the handler to find this sink.
		/// </summary>
		public INetworkListManagerEvents_ConnectivityChangedEventHandler m_ConnectivityChangedDelegate;

		/// <summary>
		/// Advise returns this cookie, and the sink keeps it so remove can pass it to Unadvise. It
		/// stays zero until Advise has returned.
		/// </summary>
		public int m_dwCookie;

		public void ConnectivityChanged(NLM_CONNECTIVITY connectivity)
		{
			// The sink is registered before its delegate is assigned. A call that arrives in that
			// gap finds null here and is dropped instead of throwing.
			if (m_ConnectivityChangedDelegate != null)
			{
				m_ConnectivityChangedDelegate(connectivity);
			}
		}

		internal INetworkListManagerEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_ConnectivityChangedDelegate = null;
		}
	}

	internal sealed partial class INetworkListManagerEvents_EventProvider : INetworkListManagerEvents_Event, IDisposable
	{
		/// <summary>
		/// The constructor sets this by casting the event source, and Init is its only user.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Sinks are kept in the order they were added. The list is null before the first add and
		/// again after the last sink is removed, and remove treats null as nothing registered.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means not connected. Every add tests this field to decide whether Init must run
		/// first.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Builds an interface ID, asks the container for the matching connection point, and starts
		/// an empty sink list. It runs only inside an add, under the lock. If FindConnectionPoint
		/// throws, both fields stay null, so the next add tries again.
		/// </summary>
		private void Init()
		{
			IConnectionPoint pp = null;
			byte[] array = new byte[16];
			array[0] = 1;
			array[1] = 0;
			array[2] = 176;
			array[3] = 220;
			array[4] = 15;
			array[5] = 87;
			array[6] = 155;
			array[7] = 74;
			array[8] = 141;
			array[9] = 105;
			array[10] = 25;
			array[11] = 159;
			array[12] = 219;
			array[13] = 165;
			array[14] = 114;
			array[15] = 59;
			// Guid(byte[]) needs exactly 16 bytes and reads the first eight as little-endian
			// fields. Because of that, the byte order here differs from the Guid's text form.
			Guid guid = new Guid(array);
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pp);
			m_ConnectionPoint = pp;
			m_aEventSinkHelpers = new ArrayList();
		}

		public void add_ConnectivityChanged(INetworkListManagerEvents_ConnectivityChangedEventHandler handler)
		{
			// Locking on the provider itself makes add and remove on one instance run one at a
			// time. Any outside code that locks the same object also waits on this lock.
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					// Each handler gets its own sink, so adding the same handler twice creates two
					// registrations and the handler runs twice per event.
					INetworkListManagerEvents_SinkHelper iNetworkListManagerEvents_SinkHelper = new INetworkListManagerEvents_SinkHelper();
					int pdwCookie = 0;
					// If Advise throws, the sink never reaches the list, and the finally block
					// still releases the lock.
					m_ConnectionPoint.Advise(iNetworkListManagerEvents_SinkHelper, out pdwCookie);
					iNetworkListManagerEvents_SinkHelper.m_dwCookie = pdwCookie;
					iNetworkListManagerEvents_SinkHelper.m_ConnectivityChangedDelegate = handler;
					m_aEventSinkHelpers.Add(iNetworkListManagerEvents_SinkHelper);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Scans the sinks in the order they were added and removes only the first match.
		/// Delegate.Equals compares method and target, so a new delegate made from the same method
		/// and object still matches. A handler added twice must be removed twice.
		/// </summary>
		public void remove_ConnectivityChanged(INetworkListManagerEvents_ConnectivityChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					// A null list means no handler was ever added or the last one was removed. In
					// that case nothing happens.
					if (m_aEventSinkHelpers != null)
					{
						// Count is taken before RemoveAt, and the test below uses this original
						// value, not the shrunken list size.
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							while (true)
							{
								INetworkListManagerEvents_SinkHelper iNetworkListManagerEvents_SinkHelper = (INetworkListManagerEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iNetworkListManagerEvents_SinkHelper.m_ConnectivityChangedDelegate != null && iNetworkListManagerEvents_SinkHelper.m_ConnectivityChangedDelegate.Equals(handler))
								{
									m_aEventSinkHelpers.RemoveAt(num);
									m_ConnectionPoint.Unadvise(iNetworkListManagerEvents_SinkHelper.m_dwCookie);
									// For example, with two sinks count is 2, so removing one
									// keeps the connection point for the other. With one sink
									// count is 1, the list is now empty, and control falls through
									// to the release.
									if (count > 1)
									{
										break;
									}
									// ReleaseComObject drops this wrapper's reference to the
									// connection point. Nulling both fields makes the next add run
									// Init and look the point up again.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
									break;
								}
								// If no sink matches handler, the loop stops after count items and
								// nothing changes, so removing an unknown handler does nothing.
								num++;
								if (num >= count)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException if the source does not support
		/// IConnectionPointContainer. No connection is made until the first handler is added.
		/// </summary>
		public INetworkListManagerEvents_EventProvider(object eventSource)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)eventSource;
		}

		/// <summary>
		/// Runs Cleanup, then calls GC.SuppressFinalize so the runtime will not finalize this
		/// instance afterwards.
		/// </summary>
		public void Dispose()
		{
			Cleanup();
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// This sink has four delegate slots, but each add fills only one. The source may call all four
	/// methods on every sink, and the empty slots make those calls do nothing.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class INetworkEvents_SinkHelper : INetworkEvents
	{
		public INetworkEvents_NetworkAddedEventHandler m_NetworkAddedDelegate;

		public INetworkEvents_NetworkDeletedEventHandler m_NetworkDeletedDelegate;

		public INetworkEvents_NetworkConnectivityChangedEventHandler m_NetworkConnectivityChangedDelegate;

		public INetworkEvents_NetworkPropertyChangedEventHandler m_NetworkPropertyChangedDelegate;

		/// <summary>
		/// Holds the Advise cookie for this sink, which the matching remove passes to Unadvise.
		/// </summary>
		public int m_dwCookie;

		public void NetworkAdded(Guid networkId)
		{
			if (m_NetworkAddedDelegate != null)
			{
				m_NetworkAddedDelegate(networkId);
			}
		}

		public void NetworkDeleted(Guid networkId)
		{
			if (m_NetworkDeletedDelegate != null)
			{
				m_NetworkDeletedDelegate(networkId);
			}
		}

		/// <summary>
		/// The interop layer passes the network Guid and the connectivity value through unchanged.
		/// </summary>
		public void NetworkConnectivityChanged(Guid networkId, NLM_CONNECTIVITY connectivity)
		{
			if (m_NetworkConnectivityChangedDelegate != null)
			{
				m_NetworkConnectivityChangedDelegate(networkId, connectivity);
			}
		}

		public void NetworkPropertyChanged(Guid networkId, NLM_NETWORK_PROPERTY_CHANGE propertyChange)
		{
			if (m_NetworkPropertyChangedDelegate != null)
			{
				m_NetworkPropertyChangedDelegate(networkId, propertyChange);
			}
		}

		internal INetworkEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_NetworkAddedDelegate = null;
			m_NetworkDeletedDelegate = null;
			m_NetworkConnectivityChangedDelegate = null;
			m_NetworkPropertyChangedDelegate = null;
		}
	}

	internal sealed partial class INetworkEvents_EventProvider : INetworkEvents_Event, IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;

		private ArrayList m_aEventSinkHelpers;

		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Works like the other Init methods with a different interface ID. All four events of this
		/// provider share this one connection point and one sink list.
		/// </summary>
		private void Init()
		{
			IConnectionPoint pp = null;
			byte[] array = new byte[16];
			array[0] = 4;
			array[1] = 0;
			array[2] = 176;
			array[3] = 220;
			array[4] = 15;
			array[5] = 87;
			array[6] = 155;
			array[7] = 74;
			array[8] = 141;
			array[9] = 105;
			array[10] = 25;
			array[11] = 159;
			array[12] = 219;
			array[13] = 165;
			array[14] = 114;
			array[15] = 59;
			Guid guid = new Guid(array);
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pp);
			m_ConnectionPoint = pp;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Adding a handler for any of the four events connects on first use. Later adds, whatever
		/// their event, reuse the same connection point.
		/// </summary>
		public void add_NetworkAdded(INetworkEvents_NetworkAddedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = new INetworkEvents_SinkHelper();
					int pdwCookie = 0;
					m_ConnectionPoint.Advise(iNetworkEvents_SinkHelper, out pdwCookie);
					iNetworkEvents_SinkHelper.m_dwCookie = pdwCookie;
					iNetworkEvents_SinkHelper.m_NetworkAddedDelegate = handler;
					m_aEventSinkHelpers.Add(iNetworkEvents_SinkHelper);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_NetworkAdded(INetworkEvents_NetworkAddedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							while (true)
							{
								INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = (INetworkEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iNetworkEvents_SinkHelper.m_NetworkAddedDelegate != null && iNetworkEvents_SinkHelper.m_NetworkAddedDelegate.Equals(handler))
								{
									m_aEventSinkHelpers.RemoveAt(num);
									// Count includes sinks for all four events. Removing a
									// NetworkAdded handler therefore keeps the connection while
									// handlers for other events are still registered.
									m_ConnectionPoint.Unadvise(iNetworkEvents_SinkHelper.m_dwCookie);
									if (count > 1)
									{
										break;
									}
									// The release happens only when this was the only sink left of
									// any kind.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
									break;
								}
								num++;
								if (num >= count)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_NetworkDeleted(INetworkEvents_NetworkDeletedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = new INetworkEvents_SinkHelper();
					int pdwCookie = 0;
					m_ConnectionPoint.Advise(iNetworkEvents_SinkHelper, out pdwCookie);
					iNetworkEvents_SinkHelper.m_dwCookie = pdwCookie;
					iNetworkEvents_SinkHelper.m_NetworkDeletedDelegate = handler;
					m_aEventSinkHelpers.Add(iNetworkEvents_SinkHelper);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_NetworkDeleted(INetworkEvents_NetworkDeletedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							while (true)
							{
								INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = (INetworkEvents_SinkHelper)m_aEventSinkHelpers[num];
								// Only the NetworkDeleted slot is checked. Sinks created by the
								// other adds have null there and are skipped.
								if (iNetworkEvents_SinkHelper.m_NetworkDeletedDelegate != null && iNetworkEvents_SinkHelper.m_NetworkDeletedDelegate.Equals(handler))
								{
									m_aEventSinkHelpers.RemoveAt(num);
									m_ConnectionPoint.Unadvise(iNetworkEvents_SinkHelper.m_dwCookie);
									if (count > 1)
									{
										break;
									}
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
									break;
								}
								num++;
								// A handler that was never added, or was added for a different
								// event, leaves the list unchanged.
								if (num >= count)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_NetworkConnectivityChanged(INetworkEvents_NetworkConnectivityChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = new INetworkEvents_SinkHelper();
					int pdwCookie = 0;
					// Advise is called again for each connectivity handler, so every handler gets
					// its own cookie.
					m_ConnectionPoint.Advise(iNetworkEvents_SinkHelper, out pdwCookie);
					iNetworkEvents_SinkHelper.m_dwCookie = pdwCookie;
					iNetworkEvents_SinkHelper.m_NetworkConnectivityChangedDelegate = handler;
					m_aEventSinkHelpers.Add(iNetworkEvents_SinkHelper);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_NetworkConnectivityChanged(INetworkEvents_NetworkConnectivityChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							while (true)
							{
								INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = (INetworkEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iNetworkEvents_SinkHelper.m_NetworkConnectivityChangedDelegate != null && iNetworkEvents_SinkHelper.m_NetworkConnectivityChangedDelegate.Equals(handler))
								{
									m_aEventSinkHelpers.RemoveAt(num);
									m_ConnectionPoint.Unadvise(iNetworkEvents_SinkHelper.m_dwCookie);
									if (count > 1)
									{
										break;
									}
									// After this release, m_aEventSinkHelpers is null, so further
									// removes return at once until another add runs Init.
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
									break;
								}
								num++;
								if (num >= count)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_NetworkPropertyChanged(INetworkEvents_NetworkPropertyChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = new INetworkEvents_SinkHelper();
					int pdwCookie = 0;
					m_ConnectionPoint.Advise(iNetworkEvents_SinkHelper, out pdwCookie);
					iNetworkEvents_SinkHelper.m_dwCookie = pdwCookie;
					// Like the other adds, this fills one slot and leaves the other three null.
					iNetworkEvents_SinkHelper.m_NetworkPropertyChangedDelegate = handler;
					m_aEventSinkHelpers.Add(iNetworkEvents_SinkHelper);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_NetworkPropertyChanged(INetworkEvents_NetworkPropertyChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							while (true)
							{
								INetworkEvents_SinkHelper iNetworkEvents_SinkHelper = (INetworkEvents_SinkHelper)m_aEventSinkHelpers[num];
								// Matching uses the NetworkPropertyChanged slot only, so equal
								// delegates stored in other slots do not count.
								if (iNetworkEvents_SinkHelper.m_NetworkPropertyChangedDelegate != null && iNetworkEvents_SinkHelper.m_NetworkPropertyChangedDelegate.Equals(handler))
								{
									m_aEventSinkHelpers.RemoveAt(num);
									m_ConnectionPoint.Unadvise(iNetworkEvents_SinkHelper.m_dwCookie);
									if (count > 1)
									{
										break;
									}
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
									break;
								}
								num++;
								if (num >= count)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Only stores the source. Registration waits until a handler is added.
		/// </summary>
		public INetworkEvents_EventProvider(object eventSource)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)eventSource;
		}

		/// <summary>
		/// Finalization is suppressed after Cleanup returns. If Cleanup throws, SuppressFinalize is
		/// not reached.
		/// </summary>
		public void Dispose()
		{
			Cleanup();
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Has two delegate slots, one per event of the connection interface. An add fills only one of
	/// them.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class INetworkConnectionEvents_SinkHelper : INetworkConnectionEvents
	{
		public INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler m_NetworkConnectionConnectivityChangedDelegate;

		public INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler m_NetworkConnectionPropertyChangedDelegate;

		/// <summary>
		/// Set from the Advise result and read only when the sink is removed.
		/// </summary>
		public int m_dwCookie;

		public void NetworkConnectionConnectivityChanged(Guid connectionId, NLM_CONNECTIVITY connectivity)
		{
			if (m_NetworkConnectionConnectivityChangedDelegate != null)
			{
				m_NetworkConnectionConnectivityChangedDelegate(connectionId, connectivity);
			}
		}

		public void NetworkConnectionPropertyChanged(Guid connectionId, NLM_CONNECTION_PROPERTY_CHANGE propertyChange)
		{
			if (m_NetworkConnectionPropertyChangedDelegate != null)
			{
				m_NetworkConnectionPropertyChangedDelegate(connectionId, propertyChange);
			}
		}

		internal INetworkConnectionEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_NetworkConnectionConnectivityChangedDelegate = null;
			m_NetworkConnectionPropertyChangedDelegate = null;
		}
	}

	internal sealed partial class INetworkConnectionEvents_EventProvider : INetworkConnectionEvents_Event, IDisposable
	{
		private IConnectionPointContainer m_ConnectionPointContainer;

		private ArrayList m_aEventSinkHelpers;

		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Same steps as the other Init methods, with its own interface ID. Both events here share
		/// the resulting connection point and list.
		/// </summary>
		private void Init()
		{
			IConnectionPoint pp = null;
			byte[] array = new byte[16];
			array[0] = 7;
			array[1] = 0;
			array[2] = 176;
			array[3] = 220;
			array[4] = 15;
			array[5] = 87;
			array[6] = 155;
			array[7] = 74;
			array[8] = 141;
			array[9] = 105;
			array[10] = 25;
			array[11] = 159;
			array[12] = 219;
			array[13] = 165;
			array[14] = 114;
			array[15] = 59;
			Guid guid = new Guid(array);
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out pp);
			m_ConnectionPoint = pp;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// The lock covers Init as well as Advise. Two threads adding the first handlers at the
		/// same time cannot both run Init.
		/// </summary>
		public void add_NetworkConnectionConnectivityChanged(INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					INetworkConnectionEvents_SinkHelper iNetworkConnectionEvents_SinkHelper = new INetworkConnectionEvents_SinkHelper();
					int pdwCookie = 0;
					m_ConnectionPoint.Advise(iNetworkConnectionEvents_SinkHelper, out pdwCookie);
					iNetworkConnectionEvents_SinkHelper.m_dwCookie = pdwCookie;
					iNetworkConnectionEvents_SinkHelper.m_NetworkConnectionConnectivityChangedDelegate = handler;
					m_aEventSinkHelpers.Add(iNetworkConnectionEvents_SinkHelper);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_NetworkConnectionConnectivityChanged(INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							while (true)
							{
								INetworkConnectionEvents_SinkHelper iNetworkConnectionEvents_SinkHelper = (INetworkConnectionEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iNetworkConnectionEvents_SinkHelper.m_NetworkConnectionConnectivityChangedDelegate != null && iNetworkConnectionEvents_SinkHelper.m_NetworkConnectionConnectivityChangedDelegate.Equals(handler))
								{
									m_aEventSinkHelpers.RemoveAt(num);
									// Unadvise runs after the sink leaves the list. If Unadvise
									// throws, the sink is already gone from the list, and the
									// finally block still releases the lock.
									m_ConnectionPoint.Unadvise(iNetworkConnectionEvents_SinkHelper.m_dwCookie);
									if (count > 1)
									{
										break;
									}
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
									break;
								}
								num++;
								if (num >= count)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Sets only the property slot, so the handler receives property-change calls and ignores
		/// connectivity calls.
		/// </summary>
		public void add_NetworkConnectionPropertyChanged(INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_ConnectionPoint == null)
					{
						Init();
					}
					INetworkConnectionEvents_SinkHelper iNetworkConnectionEvents_SinkHelper = new INetworkConnectionEvents_SinkHelper();
					int pdwCookie = 0;
					m_ConnectionPoint.Advise(iNetworkConnectionEvents_SinkHelper, out pdwCookie);
					iNetworkConnectionEvents_SinkHelper.m_dwCookie = pdwCookie;
					iNetworkConnectionEvents_SinkHelper.m_NetworkConnectionPropertyChangedDelegate = handler;
					m_aEventSinkHelpers.Add(iNetworkConnectionEvents_SinkHelper);
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_NetworkConnectionPropertyChanged(INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				checked
				{
					if (m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int num = 0;
						if (0 < count)
						{
							while (true)
							{
								INetworkConnectionEvents_SinkHelper iNetworkConnectionEvents_SinkHelper = (INetworkConnectionEvents_SinkHelper)m_aEventSinkHelpers[num];
								if (iNetworkConnectionEvents_SinkHelper.m_NetworkConnectionPropertyChangedDelegate != null && iNetworkConnectionEvents_SinkHelper.m_NetworkConnectionPropertyChangedDelegate.Equals(handler))
								{
									m_aEventSinkHelpers.RemoveAt(num);
									m_ConnectionPoint.Unadvise(iNetworkConnectionEvents_SinkHelper.m_dwCookie);
									// For example, with one connectivity sink and one property
									// sink, count is 2, and removing either one leaves the
									// connection point open.
									if (count > 1)
									{
										break;
									}
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
									break;
								}
								num++;
								if (num >= count)
								{
									break;
								}
							}
						}
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The cast is the only check made here. A source without connection points fails at this
		/// line.
		/// </summary>
		public INetworkConnectionEvents_EventProvider(object eventSource)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)eventSource;
		}

		/// <summary>
		/// Ends the provider's lifetime by calling Cleanup, then removes it from the finalization
		/// queue.
		/// </summary>
		public void Dispose()
		{
			Cleanup();
			GC.SuppressFinalize(this);
		}
	}
}
