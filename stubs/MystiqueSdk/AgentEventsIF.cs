// Stand-in for the MystiqueSdk agent SDK, which can't be had here: see README.md.
namespace MystiqueSdk
{
	/// <summary>
	/// What the agent tells the one listener that registered with it. Events may come on any thread.
	/// </summary>
	public interface AgentEventsIF
	{
		void OnLoggedIn();
		void OnLoggedOut();
		void OnReplicationStarted();
		void OnReplicationStopped(bool success);
		void OnAgentShutdown();
		void OnOnlineStateChanged(bool isOnline);
	}
}
