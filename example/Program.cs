// The library's start. It plays the COM runtime's part: each provider is created through the
// [ComEventInterface] of its _Event interface, with the stand-in host as its argument.
using System;
using System.Runtime.InteropServices;
using NETWORKLIST;
using Stubs;

internal static class Program
{
	/// <summary>
	/// Reads ComEventInterfaceAttribute from T, creates its EventProvider type with host as the
	/// single constructor argument, and casts the result back to T; if T carries no such attribute,
	/// attr is null and the next line throws.
	/// </summary>
	private static T Provider<T>(object host)
	{
		ComEventInterfaceAttribute attr = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
		return (T)Activator.CreateInstance(attr.EventProvider, host);
	}

	/// <summary>
	/// Fires each of the seven sink methods once, one Raise per call, in a fixed order, so the
	/// output of both rounds lines up.
	/// </summary>
	private static void RaiseAll(NetworkListHost host, Guid id)
	{
		// The enums declare no members, so values are cast from numbers and print as numbers: 0x40
		// prints as 64.
		host.Raise<INetworkListManagerEvents>(sink => sink.ConnectivityChanged((NLM_CONNECTIVITY)0x40));
		host.Raise<INetworkEvents>(sink => sink.NetworkAdded(id));
		host.Raise<INetworkEvents>(sink => sink.NetworkDeleted(id));
		host.Raise<INetworkEvents>(sink => sink.NetworkConnectivityChanged(id, (NLM_CONNECTIVITY)0x40));
		host.Raise<INetworkEvents>(sink => sink.NetworkPropertyChanged(id, (NLM_NETWORK_PROPERTY_CHANGE)1));
		host.Raise<INetworkConnectionEvents>(sink => sink.NetworkConnectionConnectivityChanged(id, (NLM_CONNECTIVITY)0x40));
		host.Raise<INetworkConnectionEvents>(sink => sink.NetworkConnectionPropertyChanged(id, (NLM_CONNECTION_PROPERTY_CHANGE)1));
	}

	private static void Main()
	{
		NetworkListHost host = new NetworkListHost();
		INetworkListManagerEvents_Event manager = Provider<INetworkListManagerEvents_Event>(host);
		INetworkEvents_Event networks = Provider<INetworkEvents_Event>(host);
		INetworkConnectionEvents_Event connections = Provider<INetworkConnectionEvents_Event>(host);

		INetworkListManagerEvents_ConnectivityChangedEventHandler connectivityChanged = c => Console.WriteLine("ConnectivityChanged " + c);
		manager.add_ConnectivityChanged(connectivityChanged);
		networks.add_NetworkAdded(g => Console.WriteLine("NetworkAdded " + g));
		networks.add_NetworkDeleted(g => Console.WriteLine("NetworkDeleted " + g));
		networks.add_NetworkConnectivityChanged((g, c) => Console.WriteLine("NetworkConnectivityChanged " + g + " " + c));
		networks.add_NetworkPropertyChanged((g, p) => Console.WriteLine("NetworkPropertyChanged " + g + " " + p));
		connections.add_NetworkConnectionConnectivityChanged((g, c) => Console.WriteLine("NetworkConnectionConnectivityChanged " + g + " " + c));
		connections.add_NetworkConnectionPropertyChanged((g, p) => Console.WriteLine("NetworkConnectionPropertyChanged " + g + " " + p));

		// A fixed id makes both rounds print the same Guid.
		Guid id = new Guid("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0");
		Console.WriteLine("The host raises each event:");
		RaiseAll(host, id);

		// The second round shows what still reaches a handler once the only ConnectivityChanged
		// handler is removed and the other two providers are disposed.
		manager.remove_ConnectivityChanged(connectivityChanged);
		((IDisposable)networks).Dispose();
		((IDisposable)connections).Dispose();
		Console.WriteLine("After remove and Dispose, the host raises each event again:");
		RaiseAll(host, id);
		Console.WriteLine("Done.");
	}
}
