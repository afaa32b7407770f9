/*
 * Bridges COM connection-point events to .NET delegates for several outgoing event interfaces. For
 * each interface, a sink class forwards each callback it implements to the delegate in its
 * matching field, and does nothing when that field is null. The matching provider class wraps a
 * COM object's IConnectionPointContainer. Adding a handler finds the connection point if needed,
 * creates a new sink that holds only that handler, advises it, and records it with its cookie in a
 * list. In the providers that declare events, removing the last recorded sink or calling Dispose
 * unadvises and releases the connection point, so a later add starts over. Every add, remove and
 * Dispose on one provider runs under a monitor lock on that provider.
 */
namespace EntServiceAppLib {

	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IBasicServiceControlEvents_SinkHelper : EntServiceAppLib._IBasicServiceControlEvents
	{
		/// <summary>
		/// Null until the provider's OnOnlineChanged add sets it. It stays null in sinks created
		/// for the other three events.
		/// </summary>
		public EntServiceAppLib._IBasicServiceControlEvents_OnOnlineChangedEventHandler m_OnOnlineChangedDelegate;
		public EntServiceAppLib._IBasicServiceControlEvents_OnNewRTSessionEventHandler m_OnNewRTSessionDelegate;
		public EntServiceAppLib._IBasicServiceControlEvents_OnConnectedToProjectEventHandler m_OnConnectedToProjectDelegate;
		public EntServiceAppLib._IBasicServiceControlEvents_OnDisconnectedFromProjectEventHandler m_OnDisconnectedFromProjectDelegate;


		/// <summary>
		/// Cookie returned by Advise for this sink. The provider passes it back to Unadvise when
		/// the handler is removed or the provider is disposed.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Forwards the online flag to the handler. A null delegate means this sink belongs to
		/// another event, so the call is ignored. The same check covers a call that arrives between
		/// Advise and the delegate assignment.
		/// </summary>
		public void OnOnlineChanged(bool online)
		{
			if(m_OnOnlineChangedDelegate != null)
			{
				m_OnOnlineChangedDelegate(online);
				return;
			}
		}

		/// <summary>
		/// Same forwarding rule as OnOnlineChanged: the session object passes through unchanged, or
		/// the call is dropped when this sink was not made for this event.
		/// </summary>
		public void OnNewRTSession(System.Object session)
		{
			if(m_OnNewRTSessionDelegate != null)
			{
				m_OnNewRTSessionDelegate(session);
				return;
			}
		}

		/// <summary>
		/// Passes the project object to the handler when this sink was made for
		/// OnConnectedToProject; otherwise does nothing.
		/// </summary>
		public void OnConnectedToProject(System.Object project)
		{
			if(m_OnConnectedToProjectDelegate != null)
			{
				m_OnConnectedToProjectDelegate(project);
				return;
			}
		}

		/// <summary>
		/// Passes the project object to the handler when this sink was made for
		/// OnDisconnectedFromProject; otherwise does nothing.
		/// </summary>
		public void OnDisconnectedFromProject(System.Object project)
		{
			if(m_OnDisconnectedFromProjectDelegate != null)
			{
				m_OnDisconnectedFromProjectDelegate(project);
				return;
			}
		}

		/// <summary>
		/// Internal, so only the providers in this assembly create sinks. The cookie stays 0 and
		/// all delegates stay null until the provider's add fills them in.
		/// </summary>
		internal _IBasicServiceControlEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnOnlineChangedDelegate = null;
			m_OnNewRTSessionDelegate = null;
			m_OnConnectedToProjectDelegate = null;
			m_OnDisconnectedFromProjectDelegate = null;
		}
	}

	/// <summary>
	/// Implements the event interface's add and remove accessors over a COM connection point. Each
	/// added handler gets its own sink and its own Advise cookie, rather than one sink shared by
	/// all handlers. The whole provider is locked on itself, so add, remove and Dispose never
	/// interleave.
	/// </summary>
	internal sealed class _IBasicServiceControlEvents_EventProvider : EntServiceAppLib._IBasicServiceControlEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Sinks for all four events share this one list. It is null before the first add and after
		/// a full teardown, and non-null whenever m_ConnectionPoint is set.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Found lazily by Init. It is released and reset to null when the last sink is removed or
		/// on Dispose, and that null value is what makes the next add call Init again.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		/// <summary>
		/// Set once by the constructor and never released here. Init uses it each time it runs.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;


		/// <summary>
		/// Runs under the caller's lock. It rebuilds both the connection point and an empty list.
		/// If FindConnectionPoint throws, m_ConnectionPoint is still null, so the next add retries
		/// the lookup.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// Interface ID of the outgoing event interface, given as 16 bytes in the order the
			// Guid byte-array constructor expects.
			System.Guid iid = new System.Guid(new byte[]
			{
				0x7F, 0xAE, 0x0E, 0x9B, 0x30, 0x91, 0xB9, 0x42, 0xAA, 0x66, 0x78, 0xD4, 0x39, 0x96, 0x6F, 0x4F
			});

			m_ConnectionPointContainer.FindConnectionPoint(ref iid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;

			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}


		public event EntServiceAppLib._IBasicServiceControlEvents_OnOnlineChangedEventHandler OnOnlineChanged
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					// A null connection point means Init has never run or everything was torn
					// down. Either way, Init must run before Advise can be called.
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper = new EntServiceAppLib._IBasicServiceControlEvents_SinkHelper();
					int cookie = 0;
					// If Advise throws, the sink is never added to the list, so remove and Dispose
					// will never try to unadvise it.
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnOnlineChangedDelegate = value;
					// The list entry keeps the sink and its cookie reachable for remove and
					// Dispose.
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					// A null list means nothing is subscribed, either because no add has run yet
					// or because the last remove or Dispose tore everything down. Removing a handler
					// then does nothing.
					if(m_aEventSinkHelpers != null)
					{
						// count is read once, before RemoveAt. The loop breaks right after
						// removing an item, so the stale count never indexes past the shortened
						// list.
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IBasicServiceControlEvents_SinkHelper);
								// Only sinks created by this event's add have this field set. A
								// match uses delegate equality, and only the first match is
								// removed, so a handler added twice needs two removes. A value
								// that was never added leaves everything unchanged.
								if(sinkHelper.m_OnOnlineChangedDelegate != null && sinkHelper.m_OnOnlineChangedDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									// count is the size before RemoveAt, so count <= 1 means the
									// list has just become empty. Example: with sink A for
									// OnOnlineChanged and sink B for OnNewRTSession, removing A
									// sees count 2 and keeps the connection point. Removing B then
									// sees count 1 and releases it.
									if(count <= 1)
									{
										// Drops this provider's reference to the connection point.
										// Both fields are then nulled, so the next add calls Init
										// and looks the connection point up again.
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same add and remove scheme as OnOnlineChanged, keyed on m_OnNewRTSessionDelegate. Sinks
		/// from every event share the single list and the single connection point.
		/// </summary>
		public event EntServiceAppLib._IBasicServiceControlEvents_OnNewRTSessionEventHandler OnNewRTSession
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper = new EntServiceAppLib._IBasicServiceControlEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnNewRTSessionDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					// Null list: nothing is subscribed, so removing does nothing.
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IBasicServiceControlEvents_SinkHelper);
								if(sinkHelper.m_OnNewRTSessionDelegate != null && sinkHelper.m_OnNewRTSessionDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									// The teardown counts sinks from all events, so the connection
									// point is kept while any handler of any event remains.
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same scheme, keyed on m_OnConnectedToProjectDelegate.
		/// </summary>
		public event EntServiceAppLib._IBasicServiceControlEvents_OnConnectedToProjectEventHandler OnConnectedToProject
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper = new EntServiceAppLib._IBasicServiceControlEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnConnectedToProjectDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IBasicServiceControlEvents_SinkHelper);
								// Only a sink whose OnConnectedToProject field equals value
								// matches. Only the first match is removed.
								if(sinkHelper.m_OnConnectedToProjectDelegate != null && sinkHelper.m_OnConnectedToProjectDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same scheme, keyed on m_OnDisconnectedFromProjectDelegate.
		/// </summary>
		public event EntServiceAppLib._IBasicServiceControlEvents_OnDisconnectedFromProjectEventHandler OnDisconnectedFromProject
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper = new EntServiceAppLib._IBasicServiceControlEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnDisconnectedFromProjectDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IBasicServiceControlEvents_SinkHelper);
								if(sinkHelper.m_OnDisconnectedFromProjectDelegate != null && sinkHelper.m_OnDisconnectedFromProjectDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									// Release happens only when this removal empties the list of
									// sinks shared by all four events.
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// The explicit cast throws if container does not implement IConnectionPointContainer. No
		/// connection point is looked up until the first add.
		/// </summary>
		public _IBasicServiceControlEvents_EventProvider(System.Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		/// <summary>
		/// Dispose unadvises the sinks of every handler still added and releases the connection
		/// point, as the last remove does. A later add looks the connection point up again.
		/// </summary>
		public void Dispose()
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if(m_ConnectionPoint != null)
				{
					// Unadvises every recorded sink, whichever event it was made for, using each
					// sink's own cookie.
					foreach(EntServiceAppLib._IBasicServiceControlEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
			// Called after the lock is released. It runs whether or not there was anything to tear
			// down.
			System.GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Sink for the redline-collection events. Each instance carries one of the three delegates
	/// below, set by the matching add in its provider.
	/// </summary>
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IRedlinesCollectionEvents_SinkHelper : EntServiceAppLib._IRedlinesCollectionEvents
	{
		public EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineAddedEventHandler m_OnRedlineAddedDelegate;
		public EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineRemovedEventHandler m_OnRedlineRemovedDelegate;
		public EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineChangedEventHandler m_OnRedlineChangedDelegate;


		/// <summary>
		/// Cookie from Advise, used later to unadvise this sink.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Forwards the redline object when this sink was made for OnRedlineAdded; otherwise
		/// ignores the call.
		/// </summary>
		public void OnRedlineAdded(System.Object redline)
		{
			if(m_OnRedlineAddedDelegate != null)
			{
				m_OnRedlineAddedDelegate(redline);
				return;
			}
		}

		/// <summary>
		/// Forwards the redline object when this sink was made for OnRedlineRemoved; otherwise
		/// ignores the call.
		/// </summary>
		public void OnRedlineRemoved(System.Object redline)
		{
			if(m_OnRedlineRemovedDelegate != null)
			{
				m_OnRedlineRemovedDelegate(redline);
				return;
			}
		}

		/// <summary>
		/// Forwards the redline object when this sink was made for OnRedlineChanged; otherwise
		/// ignores the call.
		/// </summary>
		public void OnRedlineChanged(System.Object redline)
		{
			if(m_OnRedlineChangedDelegate != null)
			{
				m_OnRedlineChangedDelegate(redline);
				return;
			}
		}

		/// <summary>
		/// Starts with no delegate and cookie 0 until the provider advises it.
		/// </summary>
		internal _IRedlinesCollectionEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnRedlineAddedDelegate = null;
			m_OnRedlineRemovedDelegate = null;
			m_OnRedlineChangedDelegate = null;
		}
	}

	/// <summary>
	/// Same per-handler sink and lazy connection-point scheme as the service-control provider, for
	/// three redline-collection events that share one list and one lock.
	/// </summary>
	internal sealed class _IRedlinesCollectionEvents_EventProvider : EntServiceAppLib._IRedlinesCollectionEvents_Event, System.IDisposable
	{
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;


		/// <summary>
		/// Recreates the connection point and an empty list. It runs on the first add and again
		/// after every full teardown.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// Interface ID of this provider's outgoing interface, given in Guid byte-array order.
			System.Guid iid = new System.Guid(new byte[]
			{
				0xEA, 0xB6, 0xE4, 0xED, 0xDC, 0x2C, 0xB7, 0x46, 0xAD, 0x14, 0x59, 0xB7, 0xA3, 0x46, 0x8B, 0xD8
			});

			m_ConnectionPointContainer.FindConnectionPoint(ref iid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;

			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}


		/// <summary>
		/// Each add advises a new sink, even when the same handler is already subscribed.
		/// </summary>
		public event EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineAddedEventHandler OnRedlineAdded
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper sinkHelper = new EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnRedlineAddedDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper);
								// Sinks for OnRedlineRemoved and OnRedlineChanged have this field
								// null, so they are skipped.
								if(sinkHelper.m_OnRedlineAddedDelegate != null && sinkHelper.m_OnRedlineAddedDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									// count counts sinks from all three events, so release waits
									// until none remain.
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same scheme, keyed on m_OnRedlineRemovedDelegate.
		/// </summary>
		public event EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineRemovedEventHandler OnRedlineRemoved
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper sinkHelper = new EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnRedlineRemovedDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper);
								if(sinkHelper.m_OnRedlineRemovedDelegate != null && sinkHelper.m_OnRedlineRemovedDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same scheme, keyed on m_OnRedlineChangedDelegate.
		/// </summary>
		public event EntServiceAppLib._IRedlinesCollectionEvents_OnRedlineChangedEventHandler OnRedlineChanged
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper sinkHelper = new EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnRedlineChangedDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper);
								if(sinkHelper.m_OnRedlineChangedDelegate != null && sinkHelper.m_OnRedlineChangedDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Stores the container. The cast throws if the object lacks IConnectionPointContainer.
		/// </summary>
		public _IRedlinesCollectionEvents_EventProvider(System.Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		/// <summary>
		/// Unadvises every remaining sink and releases the connection point. A later add starts
		/// again from Init.
		/// </summary>
		public void Dispose()
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if(m_ConnectionPoint != null)
				{
					// Iterates sinks from all three events, each with its own cookie.
					foreach(EntServiceAppLib._IRedlinesCollectionEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
			System.GC.SuppressFinalize(this);
		}
	}

	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IRealTimeSessionEvents_SinkHelper : EntServiceAppLib._IRealTimeSessionEvents
	{
		public EntServiceAppLib._IRealTimeSessionEvents_OnDataEventHandler m_OnDataDelegate;
		public EntServiceAppLib._IRealTimeSessionEvents_OnStatusEventHandler m_OnStatusDelegate;


		/// <summary>
		/// Cookie returned by Advise for this sink.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Passes the data object through to the handler when this sink was made for OnData.
		/// </summary>
		public void OnData(System.Object data)
		{
			if(m_OnDataDelegate != null)
			{
				m_OnDataDelegate(data);
				return;
			}
		}

		/// <summary>
		/// Passes the integer status through unchanged when this sink was made for OnStatus.
		/// </summary>
		public void OnStatus(int status)
		{
			if(m_OnStatusDelegate != null)
			{
				m_OnStatusDelegate(status);
				return;
			}
		}

		internal _IRealTimeSessionEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnDataDelegate = null;
			m_OnStatusDelegate = null;
		}
	}

	/// <summary>
	/// Same per-handler sink scheme for the two real-time session events, sharing one list, one
	/// connection point and one lock.
	/// </summary>
	internal sealed class _IRealTimeSessionEvents_EventProvider : EntServiceAppLib._IRealTimeSessionEvents_Event, System.IDisposable
	{
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;


		/// <summary>
		/// Runs under the caller's lock. If the lookup throws, the connection point stays null, so
		/// the next add retries.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			System.Guid iid = new System.Guid(new byte[]
			{
				0x93, 0xFC, 0x31, 0x1F, 0x9A, 0xE0, 0xF8, 0x49, 0xAC, 0x79, 0x53, 0xC0, 0x5B, 0x61, 0x75, 0xDB
			});

			m_ConnectionPointContainer.FindConnectionPoint(ref iid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;

			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}


		/// <summary>
		/// Adds a sink carrying only the OnData handler. The connection point is found first if
		/// none is held.
		/// </summary>
		public event EntServiceAppLib._IRealTimeSessionEvents_OnDataEventHandler OnData
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IRealTimeSessionEvents_SinkHelper sinkHelper = new EntServiceAppLib._IRealTimeSessionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnDataDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IRealTimeSessionEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IRealTimeSessionEvents_SinkHelper);
								// Only sinks made for OnData can match here. The first equal
								// delegate is removed.
								if(sinkHelper.m_OnDataDelegate != null && sinkHelper.m_OnDataDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									// Example: with one OnData sink and one OnStatus sink, the
									// first removal sees count 2 and keeps the connection point,
									// and the second sees count 1 and releases it.
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}
		/// <summary>
		/// Same scheme, keyed on m_OnStatusDelegate.
		/// </summary>
		public event EntServiceAppLib._IRealTimeSessionEvents_OnStatusEventHandler OnStatus
		{
			add
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_ConnectionPoint == null)
					{
						Init();
					}
					EntServiceAppLib._IRealTimeSessionEvents_SinkHelper sinkHelper = new EntServiceAppLib._IRealTimeSessionEvents_SinkHelper();
					int cookie = 0;
					m_ConnectionPoint.Advise(sinkHelper, out cookie);
					sinkHelper.m_dwCookie = cookie;
					sinkHelper.m_OnStatusDelegate = value;
					m_aEventSinkHelpers.Add(sinkHelper);
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
			remove
			{
				try
				{
					System.Threading.Monitor.Enter(this);
					if(m_aEventSinkHelpers != null)
					{
						int count = m_aEventSinkHelpers.Count;
						int i = 0;
						if(0 < count)
						{
							EntServiceAppLib._IRealTimeSessionEvents_SinkHelper sinkHelper;
							do
							{
								sinkHelper = (m_aEventSinkHelpers[i] as EntServiceAppLib._IRealTimeSessionEvents_SinkHelper);
								if(sinkHelper.m_OnStatusDelegate != null && sinkHelper.m_OnStatusDelegate.Equals(value))
								{
									m_aEventSinkHelpers.RemoveAt(i);
									m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
									if(count <= 1)
									{
										System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
										m_ConnectionPoint = null;
										m_aEventSinkHelpers = null;
									}
									break;
								}
								i++;
							}
							while(i < count);
						}
					}
				}
				finally
				{
					System.Threading.Monitor.Exit(this);
				}
			}
		}

		/// <summary>
		/// Stores the container for Init. The cast throws if the object lacks
		/// IConnectionPointContainer.
		/// </summary>
		public _IRealTimeSessionEvents_EventProvider(System.Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		/// <summary>
		/// Tears down every remaining sink, then releases the connection point and drops the list.
		/// </summary>
		public void Dispose()
		{
			try
			{
				System.Threading.Monitor.Enter(this);
				if(m_ConnectionPoint != null)
				{
					foreach(EntServiceAppLib._IRealTimeSessionEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
			System.GC.SuppressFinalize(this);
		}
	}

	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IRedlineEvents_SinkHelper : EntServiceAppLib._IRedlineEvents
	{
		public int m_dwCookie;

		internal _IRedlineEvents_SinkHelper()
		{
			m_dwCookie = 0;
		}
	}

	/// <summary>
	/// Holds a container and an Init like the other providers, but declares no event accessors.
	/// </summary>
	internal sealed class _IRedlineEvents_EventProvider : EntServiceAppLib._IRedlineEvents_Event, System.IDisposable
	{
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;


		/// <summary>
		/// Looks up this interface's connection point and creates an empty sink list, as in the
		/// other providers.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			System.Guid iid = new System.Guid(new byte[]
			{
				0xCC, 0x03, 0xD1, 0x73, 0x9B, 0x08, 0x29, 0x4E, 0x97, 0x35, 0x6F, 0xA7, 0x5C, 0x91, 0x80, 0x49
			});

			m_ConnectionPointContainer.FindConnectionPoint(ref iid, out connectionPoint);
			m_ConnectionPoint = connectionPoint;

			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}


		/// <summary>
		/// The cast throws if container does not implement IConnectionPointContainer.
		/// </summary>
		public _IRedlineEvents_EventProvider(System.Object container)
		{
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		/// <summary>
		/// Takes no lock and touches no connection state. It only calls GC.SuppressFinalize.
		/// </summary>
		public void Dispose()
		{
			System.GC.SuppressFinalize(this);
		}
	}
}
