// Stand-in for the COM server, which runs on Windows alone and can't be had here. It is one COM
// object's event source: a connection point container that sources the event interfaces it is
// built with, and lets its caller fire an event to the sinks advised for one of them.
namespace Stubs
{
	public sealed class EventSource : System.Runtime.InteropServices.ComTypes.IConnectionPointContainer
	{
		/// <summary>
		/// The HRESULT a COM server returns for an interface it does not source, or for an
		/// unknown cookie.
		/// </summary>
		public const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);

		private readonly System.Collections.Generic.Dictionary<System.Guid, ConnectionPoint> m_Points = new System.Collections.Generic.Dictionary<System.Guid, ConnectionPoint>();

		public EventSource(params System.Type[] eventInterfaces)
		{
			foreach(System.Type eventInterface in eventInterfaces)
			{
				m_Points[eventInterface.GUID] = new ConnectionPoint();
			}
		}

		/// <summary>
		/// The sinks advised now for the event interface T, in the order of their cookies; fire an
		/// event by calling it on each.
		/// </summary>
		public T[] Sinks<T>()
		{
			return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<T>(m_Points[typeof(T).GUID].m_Sinks.Values));
		}

		/// <summary>
		/// The point goes out wrapped as a COM object, as a real server's does, so that the
		/// provider's Marshal.ReleaseComObject can release it.
		/// </summary>
		public void FindConnectionPoint(ref System.Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
		{
			ConnectionPoint point;
			if(!m_Points.TryGetValue(riid, out point))
			{
				throw new System.Runtime.InteropServices.COMException("No connection point for " + riid, CONNECT_E_NOCONNECTION);
			}
			System.IntPtr pointer = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(point);
			try
			{
				ppCP = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)System.Runtime.InteropServices.Marshal.GetTypedObjectForIUnknown(pointer, typeof(ComObject));
			}
			finally
			{
				System.Runtime.InteropServices.Marshal.Release(pointer);
			}
		}

		public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
		{
			throw new System.NotImplementedException();
		}

		private sealed class ConnectionPoint : System.Runtime.InteropServices.ComTypes.IConnectionPoint
		{
			public readonly System.Collections.Generic.SortedDictionary<int, System.Object> m_Sinks = new System.Collections.Generic.SortedDictionary<int, System.Object>();
			private int m_LastCookie;

			public void Advise(System.Object pUnkSink, out int pdwCookie)
			{
				pdwCookie = ++m_LastCookie;
				m_Sinks.Add(pdwCookie, pUnkSink);
			}

			public void Unadvise(int dwCookie)
			{
				if(!m_Sinks.Remove(dwCookie))
				{
					throw new System.Runtime.InteropServices.COMException("No connection for cookie " + dwCookie, CONNECT_E_NOCONNECTION);
				}
			}

			public void GetConnectionInterface(out System.Guid pIID)
			{
				throw new System.NotImplementedException();
			}

			public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
			{
				throw new System.NotImplementedException();
			}

			public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
			{
				throw new System.NotImplementedException();
			}
		}

		/// <summary>
		/// The class a point is wrapped as: Mono's stack overflows when an interface type stands
		/// here.
		/// </summary>
		[System.Runtime.InteropServices.ComImport]
		[System.Runtime.InteropServices.Guid("BF9032D0-88D2-4803-9AAE-EC49868B4C9C")]
		private class ComObject
		{
		}
	}
}
