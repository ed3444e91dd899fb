// Stand-in for the Google Play Games plugin's type names that the project's plugin interfaces and
// ScratchOffManager use (no Play Games service here).
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { Success = 0 }

	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	// What a player's code hears from an in-process real-time room (see PlayGamesPlatform.RealTime).
	public interface RealTimeMultiplayerListener
	{
		void OnRoomSetupProgress(float percent);
		void OnRoomConnected(bool success);
		void OnLeftRoom();
		void OnParticipantLeft(Participant participant);
		void OnPeersConnected(string[] participantIds);
		void OnPeersDisconnected(string[] participantIds);
		void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
	}

	public class Participant
	{
		public string ParticipantId { get; set; }
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.Native.Cwrapper
{
	public static class Types { }
}
