/*
 * Checks the rules for adding and removing handlers that hold across providers, using the service
 * control and real-time providers and the shared Provider from EventTests. Handlers are instance
 * methods that log to m_Calls. Two adds of the same method group give equal delegates, yet each
 * still gets its own sink. A remove drops one sink per call, a remove with no match changes
 * nothing, and re-adding after the last remove works. An add on a source lacking the interface
 * throws CONNECT_E_NOCONNECTION.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EntServiceAppLib;
using Stubs;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The add and remove rules that every provider shares, each checked on one of them.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so each test starts with an empty log.
		/// </summary>
		private readonly List<string> m_Calls = new List<string>();

		private void Online(bool online)
		{
			m_Calls.Add("online " + online);
		}

		private void Project(object project)
		{
			m_Calls.Add("project " + project);
		}

		[Fact]
		public void EachAddAdvisesItsOwnSinkForItsOwnEvent()
		{
			EventSource source = new EventSource(typeof(_IBasicServiceControlEvents));
			_IBasicServiceControlEvents_Event events = EventTests.Provider<_IBasicServiceControlEvents_Event>(source);
			// Two adds of the same method make two sinks; with Project's, the source holds three.
			events.OnOnlineChanged += Online;
			events.OnOnlineChanged += Online;
			events.OnConnectedToProject += Project;

			// Fires only OnConnectedToProject, and only Project's sink reacts, so "project A" is
			// logged before any online entry.
			foreach(_IBasicServiceControlEvents sink in source.Sinks<_IBasicServiceControlEvents>())
			{
				sink.OnConnectedToProject("A");
			}
			// Both Online sinks react, so "online False" is logged twice.
			foreach(_IBasicServiceControlEvents sink in source.Sinks<_IBasicServiceControlEvents>())
			{
				sink.OnOnlineChanged(false);
			}

			Assert.Equal(new[] { "project A", "online False", "online False" }, m_Calls);
			// One remove drops one of the two Online sinks, leaving the other one and Project's.
			events.OnOnlineChanged -= Online;
			Assert.Equal(2, source.Sinks<_IBasicServiceControlEvents>().Length);
			events.OnOnlineChanged -= Online;
			Assert.Single(source.Sinks<_IBasicServiceControlEvents>());
		}

		[Fact]
		public void RemovingAHandlerNotAddedToThatEventLeavesEverySink()
		{
			EventSource source = new EventSource(typeof(_IBasicServiceControlEvents));
			_IBasicServiceControlEvents_Event events = EventTests.Provider<_IBasicServiceControlEvents_Event>(source);
			// A remove before any add has nothing to drop.
			events.OnConnectedToProject -= Project;
			events.OnConnectedToProject += Project;

			// Online was never added, and Project was added to a different event, so neither
			// remove touches Project's sink.
			events.OnOnlineChanged -= Online;
			events.OnDisconnectedFromProject -= Project;

			Assert.Single(source.Sinks<_IBasicServiceControlEvents>());
		}

		[Fact]
		public void AnAddAfterTheLastRemoveIsAdvisedAfresh()
		{
			EventSource source = new EventSource(typeof(_IRealTimeSessionEvents));
			_IRealTimeSessionEvents_Event events = EventTests.Provider<_IRealTimeSessionEvents_Event>(source);
			List<int> received = new List<int>();
			_IRealTimeSessionEvents_OnStatusEventHandler status = received.Add;
			events.OnStatus += status;
			events.OnStatus -= status;

			// After the last remove, this add advises a new sink, so exactly one sink fires and 3
			// is logged once.
			events.OnStatus += status;
			foreach(_IRealTimeSessionEvents sink in source.Sinks<_IRealTimeSessionEvents>())
			{
				sink.OnStatus(3);
			}

			Assert.Equal(new[] { 3 }, received);
			Assert.Single(source.Sinks<_IRealTimeSessionEvents>());
		}

		[Fact]
		public void AddOnASourceWithoutTheInterfaceThrowsAndAdvisesNothing()
		{
			EventSource source = new EventSource(typeof(_IRedlinesCollectionEvents));
			// The source holds only the redline collection interface; building the provider
			// succeeds, and the add is what throws.
			_IBasicServiceControlEvents_Event events = EventTests.Provider<_IBasicServiceControlEvents_Event>(source);

			COMException error = Assert.Throws<COMException>(() => events.OnOnlineChanged += Online);

			Assert.Equal(EventSource.CONNECT_E_NOCONNECTION, error.ErrorCode);
			// Asks for the redline collection interface because Sinks on an interface the source
			// lacks throws KeyNotFoundException from its dictionary lookup.
			Assert.Empty(source.Sinks<_IRedlinesCollectionEvents>());
		}
	}
}
