/*
 * Tests the three event providers against NetworkListHost, creating each one through its
 * ComEventInterface attribute as Program does. Handlers append strings to calls, the host raises
 * events through Raise, and each test compares calls with the exact sequence expected. Together
 * they cover fan-out in add order and events reaching only their own handlers. They also cover
 * Dispose at any point, and giving up and looking up the connection point again across the last
 * remove. The last two cover duplicate handlers and removing a handler that was never added.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using NETWORKLIST;
using Stubs;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each provider is created as the COM runtime does it: through the [ComEventInterface] of its
	/// _Event interface, with the stand-in host as its argument.
	/// </summary>
	public class ProviderTests
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so every test starts with its own host, an
		/// empty calls list and a fresh random id.
		/// </summary>
		private readonly NetworkListHost host = new NetworkListHost();

		private readonly List<string> calls = new List<string>();

		private readonly Guid id = Guid.NewGuid();

		private T Provider<T>()
		{
			ComEventInterfaceAttribute attr = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
			return (T)Activator.CreateInstance(attr.EventProvider, host);
		}

		private void RaiseNetworkAdded()
		{
			host.Raise<INetworkEvents>(sink => sink.NetworkAdded(id));
		}

		/// <summary>
		/// Both handlers see 0x40 as "64"; they run first then second because the host keeps sinks
		/// sorted by their ascending cookies.
		/// </summary>
		[Fact]
		public void ConnectivityChangedReachesEveryAddedHandler()
		{
			INetworkListManagerEvents_Event manager = Provider<INetworkListManagerEvents_Event>();
			manager.add_ConnectivityChanged(c => calls.Add("first " + c));
			manager.add_ConnectivityChanged(c => calls.Add("second " + c));
			host.Raise<INetworkListManagerEvents>(sink => sink.ConnectivityChanged((NLM_CONNECTIVITY)0x40));
			Assert.Equal(new[] { "first 64", "second 64" }, calls);
		}

		/// <summary>
		/// Four raises give four entries, one per event, so no event reaches the handler of
		/// another, and the property change 2 prints as "2".
		/// </summary>
		[Fact]
		public void NetworkEventsReachOnlyTheirOwnHandlers()
		{
			INetworkEvents_Event networks = Provider<INetworkEvents_Event>();
			networks.add_NetworkAdded(g => calls.Add("added " + g));
			networks.add_NetworkDeleted(g => calls.Add("deleted " + g));
			networks.add_NetworkConnectivityChanged((g, c) => calls.Add("connectivity " + g + " " + c));
			networks.add_NetworkPropertyChanged((g, p) => calls.Add("property " + g + " " + p));
			RaiseNetworkAdded();
			host.Raise<INetworkEvents>(sink => sink.NetworkDeleted(id));
			host.Raise<INetworkEvents>(sink => sink.NetworkConnectivityChanged(id, (NLM_CONNECTIVITY)0x40));
			host.Raise<INetworkEvents>(sink => sink.NetworkPropertyChanged(id, (NLM_NETWORK_PROPERTY_CHANGE)2));
			Assert.Equal(new[] { "added " + id, "deleted " + id, "connectivity " + id + " 64", "property " + id + " 2" }, calls);
		}

		[Fact]
		public void ConnectionEventsReachOnlyTheirOwnHandlers()
		{
			INetworkConnectionEvents_Event connections = Provider<INetworkConnectionEvents_Event>();
			connections.add_NetworkConnectionConnectivityChanged((g, c) => calls.Add("connectivity " + g + " " + c));
			connections.add_NetworkConnectionPropertyChanged((g, p) => calls.Add("property " + g + " " + p));
			host.Raise<INetworkConnectionEvents>(sink => sink.NetworkConnectionConnectivityChanged(id, (NLM_CONNECTIVITY)0x40));
			host.Raise<INetworkConnectionEvents>(sink => sink.NetworkConnectionPropertyChanged(id, (NLM_CONNECTION_PROPERTY_CHANGE)1));
			Assert.Equal(new[] { "connectivity " + id + " 64", "property " + id + " 1" }, calls);
		}

		/// <summary>
		/// Dispose runs before any add, after two adds and again after raising; none throws, and
		/// neither raise reaches a handler.
		/// </summary>
		[Fact]
		public void DisposeDetachesEveryHandlerStillAddedAndNothingWhenNoneIs()
		{
			INetworkEvents_Event networks = Provider<INetworkEvents_Event>();
			((IDisposable)networks).Dispose();
			networks.add_NetworkAdded(g => calls.Add("added"));
			networks.add_NetworkDeleted(g => calls.Add("deleted"));
			((IDisposable)networks).Dispose();
			RaiseNetworkAdded();
			host.Raise<INetworkEvents>(sink => sink.NetworkDeleted(id));
			((IDisposable)networks).Dispose();
			Assert.Empty(calls);
		}

		/// <summary>
		/// Trace: after removing first, the raise gives "second"; removing second leaves no
		/// handler, then adding first again and raising gives "first".
		/// </summary>
		[Fact]
		public void LastRemoveReleasesTheConnectionPointAndTheNextAddLooksItUpAgain()
		{
			INetworkEvents_Event networks = Provider<INetworkEvents_Event>();
			INetworkEvents_NetworkAddedEventHandler first = g => calls.Add("first");
			INetworkEvents_NetworkAddedEventHandler second = g => calls.Add("second");
			networks.add_NetworkAdded(first);
			networks.add_NetworkAdded(second);
			networks.remove_NetworkAdded(first);
			RaiseNetworkAdded();
			// Unadvise and add would throw on a released connection point that was kept.
			networks.remove_NetworkAdded(second);
			networks.add_NetworkAdded(first);
			RaiseNetworkAdded();
			Assert.Equal(new[] { "second", "first" }, calls);
		}

		/// <summary>
		/// The same delegate added twice is listed twice: one remove leaves one, so the raise
		/// records one call. The second remove leaves none, so the count stays at one.
		/// </summary>
		[Fact]
		public void AHandlerAddedTwiceIsRemovedOneEntryPerCall()
		{
			INetworkEvents_Event networks = Provider<INetworkEvents_Event>();
			INetworkEvents_NetworkAddedEventHandler handler = g => calls.Add("added");
			networks.add_NetworkAdded(handler);
			networks.add_NetworkAdded(handler);
			networks.remove_NetworkAdded(handler);
			RaiseNetworkAdded();
			Assert.Single(calls);
			networks.remove_NetworkAdded(handler);
			RaiseNetworkAdded();
			Assert.Single(calls);
		}

		/// <summary>
		/// Each lambda here is a distinct delegate, so none of the removes matches the added
		/// handler, and removing from an event with no handlers does nothing.
		/// </summary>
		[Fact]
		public void RemovingAHandlerNeverAddedChangesNothing()
		{
			INetworkEvents_Event networks = Provider<INetworkEvents_Event>();
			networks.remove_NetworkAdded(g => calls.Add("never added"));
			networks.add_NetworkAdded(g => calls.Add("added"));
			networks.remove_NetworkAdded(g => calls.Add("never added"));
			networks.remove_NetworkDeleted(g => calls.Add("never added"));
			RaiseNetworkAdded();
			Assert.Equal(new[] { "added" }, calls);
		}
	}
}
