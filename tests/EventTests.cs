/*
 * Checks each event interface: handlers added through its provider must receive exactly the
 * arguments the source fires. Removing every handler must leave the source with no sinks, and
 * disposing the provider must unadvise handlers still added. Provider mirrors the runtime step of
 * building an _Event interface's provider on a COM object, and RuleTests reuses it. Each test
 * fires events by calling every method on every sink. It relies on each sink reacting only to its
 * own event and on Sinks returning them in cookie order, which follows the order of the adds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EntServiceAppLib;
using Stubs;
using Xunit;

namespace Tests
{
	public class EventTests
	{
		/// <summary>
		/// The runtime's part when a caller adds a handler to a COM object's event: build the
		/// provider that the _Event interface's ComEventInterface names, on that object.
		/// </summary>
		public static T Provider<T>(object source)
		{
			// A null from GetCustomAttribute when T lacks the attribute makes the next line throw,
			// so T must be an _Event interface.
			ComEventInterfaceAttribute attr = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
			return (T)Activator.CreateInstance(attr.EventProvider, source);
		}

		[Fact]
		public void ServiceControlEventsReachTheirHandlers()
		{
			EventSource source = new EventSource(typeof(_IBasicServiceControlEvents));
			_IBasicServiceControlEvents_Event events = Provider<_IBasicServiceControlEvents_Event>(source);
			// One list collects every handler's argument, so its order records which sink reacted
			// when.
			List<object> received = new List<object>();
			_IBasicServiceControlEvents_OnOnlineChangedEventHandler online = value => received.Add(value);
			_IBasicServiceControlEvents_OnNewRTSessionEventHandler session = value => received.Add(value);
			_IBasicServiceControlEvents_OnConnectedToProjectEventHandler connected = value => received.Add(value);
			_IBasicServiceControlEvents_OnDisconnectedFromProjectEventHandler disconnected = value => received.Add(value);
			events.OnOnlineChanged += online;
			events.OnNewRTSession += session;
			events.OnConnectedToProject += connected;
			events.OnDisconnectedFromProject += disconnected;
			// Distinct plain objects make the assertion check identity: each must reach the
			// handler of the event it was passed to.
			object rtSession = new object(), project = new object(), otherProject = new object();

			// The online sink has the lowest cookie and comes first; since each sink handles only
			// its own event, received fills as true, rtSession, project, otherProject.
			foreach(_IBasicServiceControlEvents sink in source.Sinks<_IBasicServiceControlEvents>())
			{
				sink.OnOnlineChanged(true);
				sink.OnNewRTSession(rtSession);
				sink.OnConnectedToProject(project);
				sink.OnDisconnectedFromProject(otherProject);
			}

			Assert.Equal(new object[] { true, rtSession, project, otherProject }, received);
			events.OnOnlineChanged -= online;
			events.OnNewRTSession -= session;
			events.OnConnectedToProject -= connected;
			events.OnDisconnectedFromProject -= disconnected;
			// Each remove unadvised the sink its add created, so none are left.
			Assert.Empty(source.Sinks<_IBasicServiceControlEvents>());

			// Two handlers are added again, and the Dispose that follows must unadvise both sinks
			// for the source to end empty.
			events.OnOnlineChanged += online;
			events.OnConnectedToProject += connected;
			((IDisposable)events).Dispose();
			Assert.Empty(source.Sinks<_IBasicServiceControlEvents>());
		}

		[Fact]
		public void RedlineCollectionEventsReachTheirHandlers()
		{
			EventSource source = new EventSource(typeof(_IRedlinesCollectionEvents));
			_IRedlinesCollectionEvents_Event events = Provider<_IRedlinesCollectionEvents_Event>(source);
			List<object> received = new List<object>();
			// List<object>.Add binds directly to these object-taking delegates.
			_IRedlinesCollectionEvents_OnRedlineAddedEventHandler added = received.Add;
			_IRedlinesCollectionEvents_OnRedlineRemovedEventHandler removed = received.Add;
			_IRedlinesCollectionEvents_OnRedlineChangedEventHandler changed = received.Add;
			events.OnRedlineAdded += added;
			events.OnRedlineRemoved += removed;
			events.OnRedlineChanged += changed;
			object first = new object(), second = new object(), third = new object();

			foreach(_IRedlinesCollectionEvents sink in source.Sinks<_IRedlinesCollectionEvents>())
			{
				sink.OnRedlineAdded(first);
				sink.OnRedlineRemoved(second);
				sink.OnRedlineChanged(third);
			}

			Assert.Equal(new object[] { first, second, third }, received);
			events.OnRedlineAdded -= added;
			events.OnRedlineRemoved -= removed;
			events.OnRedlineChanged -= changed;
			Assert.Empty(source.Sinks<_IRedlinesCollectionEvents>());

			events.OnRedlineChanged += changed;
			((IDisposable)events).Dispose();
			Assert.Empty(source.Sinks<_IRedlinesCollectionEvents>());
		}

		[Fact]
		public void RealTimeSessionEventsReachTheirHandlers()
		{
			EventSource source = new EventSource(typeof(_IRealTimeSessionEvents));
			_IRealTimeSessionEvents_Event events = Provider<_IRealTimeSessionEvents_Event>(source);
			List<object> received = new List<object>();
			_IRealTimeSessionEvents_OnDataEventHandler data = received.Add;
			// The int delegate cannot bind List<object>.Add, so a lambda boxes the status before
			// adding it.
			_IRealTimeSessionEvents_OnStatusEventHandler status = value => received.Add(value);
			events.OnData += data;
			events.OnStatus += status;
			object payload = new object();

			foreach(_IRealTimeSessionEvents sink in source.Sinks<_IRealTimeSessionEvents>())
			{
				sink.OnData(payload);
				sink.OnStatus(7);
			}

			// The boxed 7 added by the lambda equals the boxed 7 in the expected array.
			Assert.Equal(new object[] { payload, 7 }, received);
			events.OnData -= data;
			events.OnStatus -= status;
			Assert.Empty(source.Sinks<_IRealTimeSessionEvents>());

			events.OnStatus += status;
			((IDisposable)events).Dispose();
			Assert.Empty(source.Sinks<_IRealTimeSessionEvents>());
		}

		[Fact]
		public void RedlineEventsProviderAdvisesNothing()
		{
			EventSource source = new EventSource(typeof(_IRedlineEvents));

			// The provider builds on a source for the empty interface, and Sinks stays empty
			// because there is no event to add.
			Assert.NotNull(Provider<_IRedlineEvents_Event>(source));
			Assert.Empty(source.Sinks<_IRedlineEvents>());
		}
	}
}
