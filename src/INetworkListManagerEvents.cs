using System.Runtime.InteropServices;
using System.Threading;

namespace NETWORKLIST
{
	[ComImport, Guid("DCB00001-570F-4A9B-8D69-199FDBA5723B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface INetworkListManagerEvents
	{
		void ConnectivityChanged(NLM_CONNECTIVITY connectivity);
	}

	public delegate void INetworkListManagerEvents_ConnectivityChangedEventHandler(NLM_CONNECTIVITY connectivity);

	/// <summary>
	/// The COM runtime finds and creates the provider through ComEventInterface.
	/// </summary>
	[ComEventInterface(typeof(INetworkListManagerEvents), typeof(INetworkListManagerEvents_EventProvider))]
	public interface INetworkListManagerEvents_Event
	{
		void add_ConnectivityChanged(INetworkListManagerEvents_ConnectivityChangedEventHandler handler);

		void remove_ConnectivityChanged(INetworkListManagerEvents_ConnectivityChangedEventHandler handler);
	}

	internal sealed partial class INetworkListManagerEvents_EventProvider
	{
		/// <summary>
		/// Detaches every sink still advised and releases the connection point, as remove does for
		/// the last sink. Nothing is held before the first add or after the last remove.
		/// </summary>
		private void Cleanup()
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					foreach (INetworkListManagerEvents_SinkHelper iNetworkListManagerEvents_SinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(iNetworkListManagerEvents_SinkHelper.m_dwCookie);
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
