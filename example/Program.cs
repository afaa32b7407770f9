/*
 * Walks each event interface through the cycle a client sees. It builds an EventSource for one
 * interface, has Provider build that interface's event provider on it, and adds a console handler
 * per event. It then fires every event by calling it on each advised sink, removes the handlers
 * and prints how many sinks remain. The provider advises and unadvises sinks on the same source
 * that Main reads back to fire events. Last, it builds a provider on a source that lacks the
 * requested interface and prints the COMException that the first add raises.
 */
using System;
using System.Runtime.InteropServices;
using EntServiceAppLib;
using Stubs;

namespace Example
{
	internal static class Program
	{
		/// <summary>
		/// The runtime's part when a handler is added to a COM object's event: build the provider
		/// that the _Event interface's ComEventInterface names, on that object.
		/// </summary>
		private static T Provider<T>(object source)
		{
			// GetCustomAttribute returns null when T carries no ComEventInterface, so T must be
			// one of the _Event interfaces; any other type fails on attr.EventProvider.
			ComEventInterfaceAttribute attr = (ComEventInterfaceAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(ComEventInterfaceAttribute));
			// Creates the provider through its constructor that takes one object, here the source;
			// the cast requires that provider type to implement T.
			return (T)Activator.CreateInstance(attr.EventProvider, source);
		}

		private static void Main()
		{
			// The source holds a connection point for this interface's GUID only, so Sinks and the
			// provider's lookups work for this interface alone.
			EventSource control = new EventSource(typeof(_IBasicServiceControlEvents));
			_IBasicServiceControlEvents_Event controlEvents = Provider<_IBasicServiceControlEvents_Event>(control);
			_IBasicServiceControlEvents_OnOnlineChangedEventHandler online = value => Console.WriteLine("OnOnlineChanged: " + value);
			_IBasicServiceControlEvents_OnNewRTSessionEventHandler session = value => Console.WriteLine("OnNewRTSession: " + value);
			_IBasicServiceControlEvents_OnConnectedToProjectEventHandler connected = value => Console.WriteLine("OnConnectedToProject: " + value);
			_IBasicServiceControlEvents_OnDisconnectedFromProjectEventHandler disconnected = value => Console.WriteLine("OnDisconnectedFromProject: " + value);
			// The tests expect each add to advise a sink of its own, so after these four adds
			// Sinks returns four sinks, in the order added.
			controlEvents.OnOnlineChanged += online;
			controlEvents.OnNewRTSession += session;
			controlEvents.OnConnectedToProject += connected;
			controlEvents.OnDisconnectedFromProject += disconnected;
			// Every event is called on every sink, but a sink reacts only to the event its handler
			// was added for, so each line prints once, in cookie order: online first, then the
			// session, then the two project lines.
			foreach(_IBasicServiceControlEvents sink in control.Sinks<_IBasicServiceControlEvents>())
			{
				sink.OnOnlineChanged(true);
				sink.OnNewRTSession("session 1");
				sink.OnConnectedToProject("project Harbour");
				sink.OnDisconnectedFromProject("project Harbour");
			}
			// Each remove unadvises the sink its add created, so the count printed below is 0.
			controlEvents.OnOnlineChanged -= online;
			controlEvents.OnNewRTSession -= session;
			controlEvents.OnConnectedToProject -= connected;
			controlEvents.OnDisconnectedFromProject -= disconnected;
			Console.WriteLine("service control sinks left: " + control.Sinks<_IBasicServiceControlEvents>().Length);

			EventSource redlines = new EventSource(typeof(_IRedlinesCollectionEvents));
			_IRedlinesCollectionEvents_Event redlineEvents = Provider<_IRedlinesCollectionEvents_Event>(redlines);
			_IRedlinesCollectionEvents_OnRedlineAddedEventHandler added = value => Console.WriteLine("OnRedlineAdded: " + value);
			_IRedlinesCollectionEvents_OnRedlineRemovedEventHandler removed = value => Console.WriteLine("OnRedlineRemoved: " + value);
			_IRedlinesCollectionEvents_OnRedlineChangedEventHandler changed = value => Console.WriteLine("OnRedlineChanged: " + value);
			redlineEvents.OnRedlineAdded += added;
			redlineEvents.OnRedlineRemoved += removed;
			redlineEvents.OnRedlineChanged += changed;
			foreach(_IRedlinesCollectionEvents sink in redlines.Sinks<_IRedlinesCollectionEvents>())
			{
				sink.OnRedlineAdded("redline 1");
				sink.OnRedlineRemoved("redline 1");
				sink.OnRedlineChanged("redline 1");
			}
			redlineEvents.OnRedlineAdded -= added;
			redlineEvents.OnRedlineRemoved -= removed;
			redlineEvents.OnRedlineChanged -= changed;
			Console.WriteLine("redline collection sinks left: " + redlines.Sinks<_IRedlinesCollectionEvents>().Length);

			EventSource realTime = new EventSource(typeof(_IRealTimeSessionEvents));
			_IRealTimeSessionEvents_Event realTimeEvents = Provider<_IRealTimeSessionEvents_Event>(realTime);
			_IRealTimeSessionEvents_OnDataEventHandler data = value => Console.WriteLine("OnData: " + value);
			_IRealTimeSessionEvents_OnStatusEventHandler status = value => Console.WriteLine("OnStatus: " + value);
			realTimeEvents.OnData += data;
			realTimeEvents.OnStatus += status;
			foreach(_IRealTimeSessionEvents sink in realTime.Sinks<_IRealTimeSessionEvents>())
			{
				sink.OnData("reading 42.5");
				sink.OnStatus(2);
			}
			realTimeEvents.OnData -= data;
			realTimeEvents.OnStatus -= status;
			Console.WriteLine("real-time session sinks left: " + realTime.Sinks<_IRealTimeSessionEvents>().Length);

			// _IRedlineEvents has no methods, so its _Event interface has no events; the provider
			// is built and discarded, and no sink is advised.
			Provider<_IRedlineEvents_Event>(new EventSource(typeof(_IRedlineEvents)));
			Console.WriteLine("redline events provider built; it has no events to add");

			// A mistake the provider checks for: this source does not source the service control events.
			_IBasicServiceControlEvents_Event wrong = Provider<_IBasicServiceControlEvents_Event>(redlines);
			// Building the provider on the wrong source does not throw; the error comes on the
			// first add, when the source finds no connection point for the service control GUID.
			try
			{
				wrong.OnOnlineChanged += online;
			}
			catch(COMException error)
			{
				// ErrorCode is the HRESULT as an int; X8 prints the negative
				// CONNECT_E_NOCONNECTION as 80040200.
				Console.WriteLine("COMException 0x" + error.ErrorCode.ToString("X8") + ": " + error.Message);
			}
		}
	}
}
