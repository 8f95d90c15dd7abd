// Stand-in for the host's event source: the COM object of the operating system's network list
// service, which does not exist on these machines. It hands out one connection point per interface
// id as a COM object, keeps the sinks advised on it, and Raise plays the host firing an event.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Stubs
{
	public class NetworkListHost : IConnectionPointContainer
	{
		private readonly Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			ConnectionPoint point;
			if (!points.TryGetValue(riid, out point))
			{
				point = new ConnectionPoint();
				points[riid] = point;
			}
			IntPtr unknown = Marshal.GetIUnknownForObject(point);
			ppCP = (IConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, Type.GetType("System.__ComObject"));
			Marshal.Release(unknown);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// The host firing an event: calls call with every sink advised on the connection point of
		/// typeof(T).GUID, in the order they were advised.
		/// </summary>
		public void Raise<T>(Action<T> call)
		{
			ConnectionPoint point;
			if (points.TryGetValue(typeof(T).GUID, out point))
			{
				foreach (object sink in new List<object>(point.Sinks.Values))
				{
					call((T)sink);
				}
			}
		}

		private class ConnectionPoint : IConnectionPoint
		{
			internal readonly SortedDictionary<int, object> Sinks = new SortedDictionary<int, object>();

			private int lastCookie;

			public void Advise(object pUnkSink, out int pdwCookie)
			{
				pdwCookie = ++lastCookie;
				Sinks[pdwCookie] = pUnkSink;
			}

			public void Unadvise(int dwCookie)
			{
				Sinks.Remove(dwCookie);
			}

			public void GetConnectionInterface(out Guid pIID)
			{
				throw new NotImplementedException();
			}

			public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
			{
				throw new NotImplementedException();
			}

			public void EnumConnections(out IEnumConnections ppEnum)
			{
				throw new NotImplementedException();
			}
		}
	}
}
