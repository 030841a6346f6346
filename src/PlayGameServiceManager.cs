/*
 * Connects the game to Google Play Games. Awake activates the platform with saved games enabled,
 * Start signs the user in, and the public methods report achievements and scores, save and load
 * the cloud slot, and query YouTube subscriptions. SaveGame and LoadGame both open the same named
 * slot through ReadSaveGame. SaveGame then commits a snapshot of Constants through WriteSaveGame,
 * while LoadGame reads the slot's bytes back into Constants. Save-game calls reach the platform
 * only while Social.localUser is authenticated. The APIKey chosen in Awake and the reusable
 * strBuilder created in Start are both needed to build the YouTube request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP.SecureProtocol.Asn1.Pkcs;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using BestHTTP;

public class PlayGameServiceManager : Singleton<PlayGameServiceManager>
{
    /// <summary>
    /// Per-platform keys; Awake trims whichever one matches the running platform and stores it in
    /// APIKey.
    /// </summary>
    public string androidApiKey;
    public string iOSApiKey;
    /// <summary>
    /// Appended as the access_token parameter of the YouTube request.
    /// </summary>
    private string accessToken = string.Empty;

    /// <summary>
    /// Created in Start and cleared before each use, so CheckYoutubeSubscription must not run
    /// before Start.
    /// </summary>
    private StringBuilder strBuilder;
    private string APIKey;


    private float time = 0;

    /// <summary>
    /// Metadata of the slot most recently opened by SaveGame or LoadGame.
    /// </summary>
    private ISavedGameMetadata currentGame;
    private float CheckInfoIntervalTime = 1.0f;


    private void Awake()
    {
        // Keeps this manager alive across scene loads, so the platform is activated only once.
        DontDestroyOnLoad(gameObject);

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();

        // InitializeInstance must come before Activate so the saved-games configuration is in
        // effect; Activate makes Play Games the Social.Active implementation, so the Social.*
        // calls below are routed to it.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        // Only iPhonePlayer uses the iOS key; every other platform, the editor included, falls
        // back to the Android key.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            APIKey = iOSApiKey.Trim();
        }
        else
        {
            APIKey = androidApiKey.Trim();
        }
    }

    // Use this for initialization
    private void Start()
    {
        //Log in Google Play 
        Social.localUser.Authenticate(success => { Debug.Log("Login Google Play : " + success); });
        // Only after this line can CheckYoutubeSubscription build a URL.
        strBuilder = new StringBuilder();
    }


    private void Update()
    {
    }

    /// <summary>
    /// The callback receives the sign-in result from Social.localUser.
    /// </summary>
    public void Authenticate(Action<bool> callback)
    {
        Social.localUser.Authenticate(callback);
    }

    /// <summary>
    /// Maps ids 1 to 15 to fixed achievement strings; any other id leaves achievementId empty and
    /// still reports it. The default 100 marks the achievement as fully complete.
    /// </summary>
    public void UpdateAchievement(int id, float progressPercent = 100.0f, Action<bool> callback = null)
    {
        Debug.Log("call UpdateAchievement : ");
        var achievementId = string.Empty;
        switch (id)
        {
            case 1:
                achievementId = "YOUR_ACHIEVEMENT_ID_1";
                break;
            case 2:
                achievementId = "YOUR_ACHIEVEMENT_ID_2";
                break;
            case 3:
                achievementId = "YOUR_ACHIEVEMENT_ID_3";
                break;
            case 4:
                achievementId = "YOUR_ACHIEVEMENT_ID_4";
                break;
            case 5:
                achievementId = "YOUR_ACHIEVEMENT_ID_5";
                break;
            case 6:
                achievementId = "YOUR_ACHIEVEMENT_ID_6";
                break;
            case 7:
                achievementId = "YOUR_ACHIEVEMENT_ID_7";
                break;
            case 8:
                achievementId = "YOUR_ACHIEVEMENT_ID_8";
                break;
            case 9:
                achievementId = "YOUR_ACHIEVEMENT_ID_9";
                break;
            case 10:
                achievementId = "YOUR_ACHIEVEMENT_ID_10";
                break;
            case 11:
                achievementId = "YOUR_ACHIEVEMENT_ID_11";
                break;
            case 12:
                achievementId = "YOUR_ACHIEVEMENT_ID_12";
                break;
            case 13:
                achievementId = "YOUR_ACHIEVEMENT_ID_13";
                break;
            case 14:
                achievementId = "YOUR_ACHIEVEMENT_ID_14";
                break;
            case 15:
                achievementId = "YOUR_ACHIEVEMENT_ID_15";
                break;
        }

        // The callback is optional, so the result is forwarded only when one was given.
        Social.ReportProgress(achievementId, progressPercent, b => { if (callback != null) callback.Invoke(b); });
    }

    /// <summary>
    /// Matches Action&lt;bool&gt;, so it can be passed as the callback to UpdateAchievement or
    /// Authenticate.
    /// </summary>
    public void AchievementProgressCallback(bool result)
    {
        Debug.Log("update achievement Poregress : " + result);
    }


    /// <summary>
    /// Requests up to 100 public all-time scores centred on the signed-in player.
    /// </summary>
    public void GetLeaderboardData()
    {
        PlayGamesPlatform.Instance.LoadScores(
            "YOUR_LEADERBOARD_ID",
            LeaderboardStart.PlayerCentered,
            100,
            LeaderboardCollection.Public,
            LeaderboardTimeSpan.AllTime,
            data =>
            {
            });
    }

    /// <summary>
    /// Reports the score to the leaderboard; the success flag is ignored.
    /// </summary>
    public void SaveHighScore(int newHighscore)
    {
        Social.ReportScore(newHighscore, "YOUR_LEADERBOARD_ID",
            success => { });
    }


    /// <summary>
    /// Opens or creates the named slot, serving a cached copy when one exists. If versions
    /// conflict, the one with the longest playtime is kept. When the user is not signed in, the
    /// callback is never invoked.
    /// </summary>
    private void ReadSaveGame(string filename, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
    {
        if (Social.localUser.authenticated)
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork,
                ConflictResolutionStrategy.UseLongestPlaytime, callback);
        }
    }

    /// <summary>
    /// Game must be metadata from a successful open, since CommitUpdate needs an opened slot.
    /// </summary>
    private void WriteSaveGame(ISavedGameMetadata game, byte[] savedData,
        Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
    {
        if (Social.localUser.authenticated)
        {
            SavedGameMetadataUpdate updatedMetadata;
            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
            // Adds one minute of playtime on each commit, so a slot at 12.5 minutes is saved as
            // 13.5. A device that saved more often therefore wins the UseLongestPlaytime
            // resolution in ReadSaveGame.
            updatedMetadata = builder
                .WithUpdatedPlayedTime(TimeSpan.FromMinutes(game.TotalTimePlayed.TotalMinutes + 1))
                .WithUpdatedDescription("Saved at: " + System.DateTime.Now)
                .Build();

            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            savedGameClient.CommitUpdate(game, updatedMetadata, savedData, callback);
        }
    }

    /// <summary>
    /// Collects the current progress from Constants, opens the slot, and on a successful open
    /// commits the serialized snapshot. Each status reaches the three callbacks below only as a log
    /// line.
    /// </summary>
    public void SaveGame()
    {
        if (Social.localUser.authenticated)
        {
            Action<SavedGameRequestStatus, ISavedGameMetadata> writeCallback = (status, game) =>
            {
                switch (status)
                {
                    case SavedGameRequestStatus.Success:
                        Debug.Log("writeCallback success");
                        break;
                    case SavedGameRequestStatus.BadInputError:
                        Debug.Log("writeCallback BadInputError");
                        break;
                    case SavedGameRequestStatus.InternalError:
                        Debug.Log("writeCallback InternalError");
                        break;
                    case SavedGameRequestStatus.TimeoutError:
                        Debug.Log("writeCallback TimeoutError");
                        break;
                    case SavedGameRequestStatus.AuthenticationError:
                        Debug.Log("writeCallback AuthenticationError");
                        break;
                }
            };

            Action<SavedGameRequestStatus, byte[]> readBinaryCallback = (status, data) =>
            {
                switch (status)
                {
                    case SavedGameRequestStatus.Success:
                        Debug.Log("readBinaryCallback success");
                        break;
                    case SavedGameRequestStatus.BadInputError:
                        Debug.Log("readBinaryCallback BadInputError");
                        break;
                    case SavedGameRequestStatus.InternalError:
                        Debug.Log("readBinaryCallback InternalError");
                        break;
                    case SavedGameRequestStatus.TimeoutError:
                        Debug.Log("readBinaryCallback TimeoutError");
                        break;
                    case SavedGameRequestStatus.AuthenticationError:
                        Debug.Log("readBinaryCallback AuthenticationError");
                        break;
                }
            };

            // On a successful open, this also remembers the slot and starts a binary read, whose
            // result is only logged.
            Action<SavedGameRequestStatus, ISavedGameMetadata> readCallback =
                (SavedGameRequestStatus status, ISavedGameMetadata game) =>
                {
                    switch (status)
                    {
                        case SavedGameRequestStatus.Success:
                            Debug.Log("readCallback success");
                            break;
                        case SavedGameRequestStatus.BadInputError:
                            Debug.Log("readCallback BadInputError");
                            break;
                        case SavedGameRequestStatus.InternalError:
                            Debug.Log("readCallback InternalError");
                            break;
                        case SavedGameRequestStatus.TimeoutError:
                            Debug.Log("readCallback TimeoutError");
                            break;
                        case SavedGameRequestStatus.AuthenticationError:
                            Debug.Log("readCallback AuthenticationError");
                            break;
                    }

                    if (status == SavedGameRequestStatus.Success)
                    {
                        currentGame = game;
                        PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, readBinaryCallback);
                    }
                };

            // The snapshot is taken now, before the asynchronous open; it is turned into bytes
            // only when the open succeeds.
            SaveData saveData = new SaveData
            {
                rocket = Constants.GetRocket(),
                shield = Constants.GetShield(),
                support = Constants.GetSupport(),
                levelCompleted = Constants.GetLevelCompleted(),
                highScore = Constants.GetTotalHighScore(),
                gold = Constants.GetGold(),
                energy = Constants.GetEnergy(),
                crystal = Constants.GetCrystal(),
                levelMissile = Constants.GetLevelMissile(),
                levelSupport = Constants.GetLevelSupport(),
                levelShield = Constants.GetLevelShield(),
            };
            // Ten planes and sixty levels; LoadGame indexes exactly these counts, so the two
            // methods must change together.
            saveData.levelPlane = new int[10];
            saveData.lockPlane = new int[10];
            saveData.levelScore = new int[60];
            saveData.starLevel = new int[60];
            for (int i = 0; i < 10; i++)
            {
                saveData.levelPlane[i] = Constants.GetLevelPlane(i);
                saveData.lockPlane[i] = Constants.GetLockPlane(i);
            }

            for (int i = 0; i < 60; i++)
            {
                saveData.levelScore[i] = Constants.GetHighScore(i);
                saveData.starLevel[i] = Constants.GetLevelStar(i);
            }

            // Must match the slot name in LoadGame, or loading reads a different slot.
            const string filename = "MySaveGame";
            // readCallback runs first, then the write is committed to the same opened metadata; a
            // failed open writes nothing.
            ReadSaveGame(filename, (status, game) =>
            {
                readCallback(status, game);
                if (status == SavedGameRequestStatus.Success) WriteSaveGame(game, SaveData.ToBytes(saveData), writeCallback);
            });
        }
    }

    /// <summary>
    /// Reads the slot and applies it to Constants. LoadFinishcallback gets the binary read status,
    /// or InternalError when the data read cannot be applied.
    /// It is never called when the user is not signed in or the slot fails to open.
    /// </summary>
    public void LoadGame(Action<SavedGameRequestStatus> LoadFinishcallback)
    {
        // Swallows any exception thrown while the read is being started; LoadFinishcallback is not
        // called in that case.
        try
        {
            if (Social.localUser.authenticated)
            {
                Action<SavedGameRequestStatus, byte[]> readBinaryCallback = (status, data) =>
                {
                    if (status == SavedGameRequestStatus.Success)
                    {
                        try
                        {
                            // If parsing or indexing throws, fields applied before the failure
                            // keep their new values, and the callback receives InternalError.
                            SaveData saveData = SaveData.FromBytes(data);

                            // Gold, crystal and energy are assigned to their value holders first,
                            // and only then are SaveCoin, SaveCrystal and SaveEnergy called.
                            Constants.SetRocket(saveData.rocket);
                            Constants.SetShield(saveData.shield);
                            Constants.SetSupport(saveData.support);
                            Constants.lastCoin.Value = saveData.gold;
                            Constants.lastCrystal.Value = saveData.crystal;
                            Constants.energyToPlay.Value = saveData.energy;
                            Constants.SaveCoin();
                            Constants.SaveCrystal();
                            Constants.SaveEnergy();

                            Constants.SetTotalHighScore(saveData.highScore);
                            Constants.SetLevelCompleted(saveData.levelCompleted);

                            Constants.SetLevelMissile(saveData.levelMissile);
                            Constants.SetLevelSupport(saveData.levelSupport);
                            Constants.SetLevelShield(saveData.levelShield);

                            // The ten plane entries and sixty level entries mirror the array sizes
                            // SaveGame writes. A shorter array throws and is reported as
                            // InternalError.
                            for (var i = 0; i < 10; i++)
                            {
                                Constants.SetLevelPlane(i, saveData.levelPlane[i]);
                                Constants.SetLockPlane(i, saveData.lockPlane[i]);
                            }

                            for (int i = 0; i < 60; i++)
                            {
                                Constants.SetHighScore(i, saveData.levelScore[i]);
                                Constants.SetLevelStar(i, saveData.starLevel[i]);
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("Failed to read binary data: " + e);
                            // Overwrites the lambda's own status, so the single call below reports
                            // the failure instead of Success.
                            status = SavedGameRequestStatus.InternalError;
                        }
                    }

                    // Any status other than Success is passed through unchanged.
                    LoadFinishcallback(status);
                };

                Action<SavedGameRequestStatus, ISavedGameMetadata> readCallback =
                    (SavedGameRequestStatus status, ISavedGameMetadata game) =>
                    {
                        if (status == SavedGameRequestStatus.Success)
                        {
                            currentGame = game;
                            PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, readBinaryCallback);
                        }
                    };


                const string filename = "MySaveGame";
                ReadSaveGame(filename, readCallback);
            }
        }
        catch
        {
        }
    }


    /// <summary>
    /// Fetches metadata for every slot, using the cache when possible. PlayerPrefs "LoadSaveGame"
    /// is set to 1 as soon as the fetch is started, before any result, or to 0 when the user is not
    /// signed in. Exceptions are dropped.
    /// </summary>
    public void GetAllSavedGames(
        Action<SavedGameRequestStatus, List<ISavedGameMetadata>> getAllSavedGameCallback)
    {
        try
        {
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.SavedGame.FetchAllSavedGames(DataSource.ReadCacheOrNetwork,
                    getAllSavedGameCallback);
                PlayerPrefs.SetInt("LoadSaveGame", 1);
            }
            else
            {
                PlayerPrefs.SetInt("LoadSaveGame", 0);
            }
        }
        catch
        {
        }
    }


    /// <summary>
    /// Builds a GET request to the YouTube Data API subscriptions endpoint that asks whether the
    /// signed-in account (mine=true) subscribes to channelId. It authenticates with APIKey and
    /// accessToken, and the answer is only logged by the callback.
    /// </summary>
    public void CheckYoutubeSubscription(string channelId)
    {
        // Setting Length to 0 empties the shared builder, so no text from an earlier URL is left
        // behind.
        strBuilder.Length = 0;
        strBuilder.Append("https://www.googleapis.com/youtube/v3/subscriptions?part=id&forChannelId=");
        strBuilder.Append(channelId);
        strBuilder.Append("&mine=true");
        strBuilder.Append("&key=");
        strBuilder.Append(APIKey);
        strBuilder.Append("&access_token=");
        strBuilder.Append(accessToken);
        Debug.Log("CheckYoutubeSubscription channelId :" + channelId);
        HTTPRequest request =
            new HTTPRequest(new Uri(strBuilder.ToString()), HTTPMethods.Get, CheckYoutubeSubscriptionCallback);
        request.Send();
    }

    private void CheckYoutubeSubscriptionCallback(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
        // No response when the request failed to connect or timed out.
        if (response == null)
        {
            Debug.Log("CheckYoutubeSubscriptionCallback : " + request.Exception);
            return;
        }
        // Logs the success flag, status code and raw body; nothing is parsed or stored.
        Debug.Log("CheckYoutubeSubscriptionCallback : " + response.IsSuccess + " : Message : " +
                  response.Message + "StatusCode: " + response.StatusCode + "Data: " + response.DataAsText);
    }
}
