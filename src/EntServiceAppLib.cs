/*
 * Declares the library's COM event interfaces, each with a GUID and dispatched through IDispatch.
 * For each one it also declares a managed _Event interface whose events use the delegates at the
 * end. ComEventInterface on an _Event interface ties the source interface to its provider type,
 * which Provider reads in order to build that provider on an event source. An EventSource keys its
 * connection points by these GUIDs, so it advises sinks for an interface only when it was built
 * with that interface's type.
 */
namespace EntServiceAppLib {

	/// <summary>
	/// The event interfaces of the type library: the source calls them on every advised sink.
	/// Each GUID is the one that its provider's Init passes to FindConnectionPoint.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("9B0EAE7F-9130-42B9-AA66-78D439966F4F")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IBasicServiceControlEvents
	{
		/// <summary>
		/// The only event here with a bool argument; a handler that stores it in an object list
		/// boxes it.
		/// </summary>
		void OnOnlineChanged(bool online);
		/// <summary>
		/// Object parameters carry whatever the caller gives: the example passes strings, and the
		/// tests pass plain objects and compare them by reference.
		/// </summary>
		void OnNewRTSession(System.Object session);
		void OnConnectedToProject(System.Object project);
		void OnDisconnectedFromProject(System.Object project);
	}

	/// <summary>
	/// All three methods share one signature taking the redline as an object, so one method group
	/// such as List&lt;object&gt;.Add fits each delegate.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("EDE4B6EA-2CDC-46B7-AD14-59B7A3468BD8")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IRedlinesCollectionEvents
	{
		void OnRedlineAdded(System.Object redline);
		void OnRedlineRemoved(System.Object redline);
		void OnRedlineChanged(System.Object redline);
	}

	/// <summary>
	/// Mixes an object event with an int one, which is why the tests bind the two handlers
	/// differently.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("1F31FC93-E09A-49F8-AC79-53C05B6175DB")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IRealTimeSessionEvents
	{
		void OnData(System.Object data);
		void OnStatus(int status);
	}

	/// <summary>
	/// An event interface with no methods: a source can be built for it and a provider built on it,
	/// but there is nothing to add a handler to.
	/// </summary>
	[System.Runtime.InteropServices.ComImport]
	[System.Runtime.InteropServices.Guid("73D103CC-089B-4E29-9735-6FA75C918049")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IRedlineEvents
	{
	}

	/// <summary>
	/// The managed events of each event interface. ComEventInterface names the provider that the
	/// runtime builds on a COM object when a caller adds a handler to one of these events.
	/// </summary>
	[System.Runtime.InteropServices.ComEventInterface(typeof(EntServiceAppLib._IBasicServiceControlEvents), typeof(EntServiceAppLib._IBasicServiceControlEvents_EventProvider))]
	public interface _IBasicServiceControlEvents_Event
	{
		/// <summary>
		/// Each event's delegate type matches the signature of the interface method of the same
		/// name.
		/// </summary>
		event EntServiceAppLib._IBasicServiceControlEvents_OnOnlineChangedEventHandler OnOnlineChanged;
		event EntServiceAppLib._IBasicServiceControlEvents_OnNewRTSessionEventHandler OnNewRTSession;
		event EntServiceAppLib._IBasicServiceControlEvents_OnConnectedToProjectEventHandler OnConnectedToProject;
		event EntServiceAppLib._IBasicServiceControlEvents_OnDisconnectedFromProjectEventHandler OnDisconnectedFromProject;
	}

	/// <summary>
	/// Three events, all with object-taking delegates.
	/// </summary>
	[System.Runtime.InteropServices.ComEventInterface(typeof(EntServiceAppLib._IRedlinesCollectionEvents), typeof(EntServiceAppLib._IRedlinesCollectionEvents_EventProvider))]
	public interface _IRedlinesCollectionEvents_Event
	{
		event EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineAddedEventHandler OnRedlineAdded;
		event EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineRemovedEventHandler OnRedlineRemoved;
		event EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineChangedEventHandler OnRedlineChanged;
	}

	/// <summary>
	/// One object event and one int event.
	/// </summary>
	[System.Runtime.InteropServices.ComEventInterface(typeof(EntServiceAppLib._IRealTimeSessionEvents), typeof(EntServiceAppLib._IRealTimeSessionEvents_EventProvider))]
	public interface _IRealTimeSessionEvents_Event
	{
		event EntServiceAppLib._IRealTimeSessionEvents_OnDataEventHandler OnData;
		event EntServiceAppLib._IRealTimeSessionEvents_OnStatusEventHandler OnStatus;
	}

	/// <summary>
	/// Names a provider even though the interface has no events; Provider needs the attribute
	/// present to build it.
	/// </summary>
	[System.Runtime.InteropServices.ComEventInterface(typeof(EntServiceAppLib._IRedlineEvents), typeof(EntServiceAppLib._IRedlineEvents_EventProvider))]
	public interface _IRedlineEvents_Event
	{
	}

	/// <summary>
	/// The delegates that the sink helpers store, one for each event method.
	/// </summary>
	public delegate void _IBasicServiceControlEvents_OnOnlineChangedEventHandler(bool online);
	/// <summary>
	/// Each delegate's name joins the event interface and the method, and its parameter list copies
	/// that method's exactly.
	/// </summary>
	public delegate void _IBasicServiceControlEvents_OnNewRTSessionEventHandler(System.Object session);
	public delegate void _IBasicServiceControlEvents_OnConnectedToProjectEventHandler(System.Object project);
	public delegate void _IBasicServiceControlEvents_OnDisconnectedFromProjectEventHandler(System.Object project);
	public delegate void _IRedlinesCollectionEvents_OnRedlineAddedEventHandler(System.Object redline);
	public delegate void _IRedlinesCollectionEvents_OnRedlineRemovedEventHandler(System.Object redline);
	public delegate void _IRedlinesCollectionEvents_OnRedlineChangedEventHandler(System.Object redline);
	public delegate void _IRealTimeSessionEvents_OnDataEventHandler(System.Object data);
	/// <summary>
	/// Takes an int, unlike the object-taking delegates around it, so List&lt;object&gt;.Add cannot
	/// be bound to it as a method group; the tests wrap it in a lambda instead.
	/// </summary>
	public delegate void _IRealTimeSessionEvents_OnStatusEventHandler(int status);
}
