// Stand-in for Google Play Games (GooglePlayGames, .BasicApi, .BasicApi.SavedGame): the Social user's saved games, kept in the accounts file's sent.json.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }
	public enum LeaderboardStart { PlayerCentered }
	public enum LeaderboardCollection { Public }
	public enum LeaderboardTimeSpan { AllTime }

	public class LeaderboardScoreData { }

	public class PlayGamesClientConfiguration
	{
		public bool SavedGamesEnabled { get; private set; }

		public class Builder
		{
			bool savedGames;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { SavedGamesEnabled = savedGames }; }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum ConflictResolutionStrategy { UseLongestPlaytime }
	public enum SavedGameRequestStatus { Success = 1, TimeoutError = -1, InternalError = -2, AuthenticationError = -3, BadInputError = -4 }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		TimeSpan TotalTimePlayed { get; }
	}

	public struct SavedGameMetadataUpdate
	{
		public TimeSpan? UpdatedPlayedTime { get; private set; }

		public struct Builder
		{
			TimeSpan? playedTime;
			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { playedTime = newPlayedTime; return this; }
			/// <summary>
			/// The description is dropped in this stub and never reaches the saved metadata, unlike
			/// the Play Games plugin, which stores it.
			/// </summary>
			public Builder WithUpdatedDescription(string newDescription) { return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { UpdatedPlayedTime = playedTime }; }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback);
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		class Metadata : ISavedGameMetadata
		{
			public bool IsOpen { get; set; }
			public string Filename { get; set; }
			public TimeSpan TotalTimePlayed { get; set; }
			public byte[] Data { get; set; } = new byte[0];
			public Metadata Copy(bool open) { Metadata m = (Metadata)MemberwiseClone(); m.IsOpen = open; return m; }
		}

		class SavedGameClient : ISavedGameClient
		{
			// The signed-in user's saved games (file name -> last committed save), kept by the service across launches.
			static string Key { get { return "games.saves." + Social.localUser.id; } }

			static Dictionary<string, Metadata> Mine() => Social.localUser.authenticated ? Account.Sent(Key, new Dictionary<string, Metadata>()) : null;

			/// <summary>
			/// Source and strategy are ignored here: each file keeps one saved version, so no
			/// conflict ever needs the resolution the real service does.
			/// </summary>
			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				StandIn.Later(() =>
				{
					Dictionary<string, Metadata> mine = Mine();
					if (mine == null) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
					if (!mine.ContainsKey(filename))
					{
						mine[filename] = new Metadata { Filename = filename };
						Account.Send(Key, mine);
					}
					callback(SavedGameRequestStatus.Success, mine[filename].Copy(true));
				});
			}

			public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				StandIn.Later(() =>
				{
					Dictionary<string, Metadata> mine = Mine();
					Metadata m = metadata as Metadata;
					if (mine == null) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
					if (m == null || !m.IsOpen || updatedBinaryData == null) { callback(SavedGameRequestStatus.BadInputError, null); return; }
					m.IsOpen = false;
					Metadata saved = m.Copy(false);
					saved.Data = (byte[])updatedBinaryData.Clone();
					saved.TotalTimePlayed = updateForMetadata.UpdatedPlayedTime ?? m.TotalTimePlayed;
					mine[m.Filename] = saved;
					Account.Send(Key, mine);
					callback(SavedGameRequestStatus.Success, saved.Copy(false));
				});
			}

			public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
			{
				StandIn.Later(() =>
				{
					Metadata m = metadata as Metadata;
					if (Mine() == null) completedCallback(SavedGameRequestStatus.AuthenticationError, null);
					else if (m == null || !m.IsOpen) completedCallback(SavedGameRequestStatus.BadInputError, null);
					else completedCallback(SavedGameRequestStatus.Success, (byte[])m.Data.Clone());
				});
			}

			public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
			{
				StandIn.Later(() =>
				{
					Dictionary<string, Metadata> mine = Mine();
					if (mine == null) callback(SavedGameRequestStatus.AuthenticationError, new List<ISavedGameMetadata>());
					else callback(SavedGameRequestStatus.Success, mine.Values.Select(m => (ISavedGameMetadata)m.Copy(false)).ToList());
				});
			}
		}

		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();
		/// <summary>
		/// Has no effect in this stub, where it switches the plugin's debug logging.
		/// </summary>
		public static bool DebugLogEnabled { get; set; }
		readonly SavedGameClient savedGame = new SavedGameClient();
		PlayGamesClientConfiguration configuration;
		public ISavedGameClient SavedGame { get { return configuration != null && configuration.SavedGamesEnabled ? savedGame : null; } }

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance.configuration = configuration; }

		/// <summary>
		/// Only returns the instance here; the plugin's Activate also makes it Social.Active, but
		/// Social in this program stays its own stub.
		/// </summary>
		public static PlayGamesPlatform Activate() { return Instance; }

		/// <summary>
		/// All arguments are ignored and the callback gets an empty score set, where the plugin
		/// loads the leaderboard's rows.
		/// </summary>
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			StandIn.Later(() => callback(new LeaderboardScoreData()));
		}

		internal static void Reset()
		{
			Instance = new PlayGamesPlatform();
		}
	}
}
