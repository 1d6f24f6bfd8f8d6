/*
 * Wraps Unity's Social API and the Google Play Games plugin to handle sign-in, profile lookups,
 * leaderboard reporting and display, score loading, and committing saved games with a screenshot
 * cover. Awake stores the singleton and activates Play Games, so the Social calls route through
 * that plugin. Most profile getters return null or an empty string while the local user is not
 * authenticated. SaveGame expects metadata from a saved game that is already open, and its result
 * arrives in OnSavedGameWritten.
 */
using UnityEngine;
using System;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;


public class YSSocialManager : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Set to whichever instance most recently ran Awake; other classes reach the manager through
    /// it.
    /// </summary>
    public static YSSocialManager Instance;
    #endregion

    #region Editor Variables
    [SerializeField]
    private string m_iosLeaderboardId;

    [SerializeField]
    private string m_googlePlayLeaderboardId;

    #endregion

    #region Game Variables

    /// <summary>
    /// Chosen by runtime platform: iPhone gets the iOS id, and every other platform, including the
    /// editor, gets the Google Play id.
    /// </summary>
    public string LeaderboardId => Application.platform == RuntimePlatform.IPhonePlayer ? m_iosLeaderboardId : m_googlePlayLeaderboardId;

    public bool IsLoggedIn => Social.localUser.authenticated;

    #endregion

    private void Awake()
    {
        Instance = this;

        // Activating makes Play Games the active Social platform, so Social.localUser and the
        // other Social calls below go through the plugin.
        PlayGamesPlatform.Activate();
    }

    // Use this for initialization
    private void Start()
    {
        PlayGamesPlatform.Activate();
    }

    public void Login()
    {
        Social.localUser.Authenticate(success =>
        {
        });
    }

    public void GetIdToken(Action<string> callback)
    {
        PlayGamesPlatform.Instance.GetIdToken(callback);
    }

    public void Logout()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    public void GetUsers(string[] userIdList, Action<IUserProfile[]> callback)
    {
        Social.LoadUsers(userIdList, callback);
    }

    public string GetUserEmail()
    {
        // Reads the email from the Play Games local user, so it works only while that plugin
        // supplies Social.localUser.
        return ((PlayGamesLocalUser)Social.localUser).Email;
    }

    public void ReportProgress(long score)
    {
        // Silently does nothing while signed out.
        if (!IsLoggedIn)
            return;

        // Reports to the Google Play id field directly, not through LeaderboardId, on every
        // platform.
        Social.ReportScore(score, m_googlePlayLeaderboardId, success =>
        {
        });
    }

    public void ShowAllLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowLeaderboard()
    {
        // Opens the Play Games UI on the one configured leaderboard, unlike ShowAllLeaderboard,
        // which shows the full list.
        PlayGamesPlatform.Instance.ShowLeaderboardUI(m_googlePlayLeaderboardId);
    }

    public Texture2D GetUserProfileImage()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
        }  
        else
        {
            return null;
        }
    }

    public Texture2D GetUserProfileImage(string userId)
    {
        return null;
    }

    public string GetUserProfileImageUrl()
    {
        if (Social.localUser.authenticated)
        {
            // The avatar URL comes from the Play Games profile that the local user is cast to.
            return ((PlayGamesUserProfile)Social.localUser).AvatarURL;
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetUserName()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }
        else
        {
            return string.Empty;
        }
    }

    //id는 별명같은 의미 실제 이메일로 가입하지 않는 이상 식별자값 이메일 대신 쓰일 수 있음
    public string GetUserId()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.id;
        }
        else
        {
            return string.Empty;
        }
    }

    public void GetScore(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collectionType, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
    {
        // The callback fires only when signed in and not on iPhone; in every other case the method
        // returns without ever calling it.
        if(Social.localUser.authenticated)
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                PlayGamesPlatform.Instance.LoadScores(leaderboardId, start, rowCount, collectionType, timeSpan, callback);
            }
        }
    }

    #region SaveGame

    public void ShowSelectUI()
    {
        // Shows at most five saves and lets the player delete one but not create a new one.
        uint maxNumToDisplay = 5;
        bool allowCreateNew = false;
        bool allowDelete = true;

        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
        savedGameClient.ShowSelectSavedGameUI("Select saved game",
                                              maxNumToDisplay,
                                              allowCreateNew,
                                              allowDelete,
                                              OnSavedGameSelected);
    }

    public  void OnSavedGameSelected(SelectUIStatus status, ISavedGameMetadata game)
    {

        if (status == SelectUIStatus.SavedGameSelected)
        {
        }
    }

    public void SaveGame(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
        // Each With call returns the builder, so it is reassigned; the description embeds the
        // local DateTime.Now string.
        builder = builder
            .WithUpdatedPlayedTime(totalPlaytime)
            .WithUpdatedDescription("Saved game at " + DateTime.Now);

        // Captured synchronously from the current frame's pixels.
        Texture2D savedImage = GetScreenshot();

        if (savedImage != null)
        {
            byte[] pngData = savedImage.EncodeToPNG();
            builder = builder.WithUpdatedPngCoverImage(pngData);
            // The texture is destroyed right after PNG encoding, so the screenshot does not stay
            // in memory.
            Destroy(savedImage);
        }


        SavedGameMetadataUpdate updatedMetadata = builder.Build();

        // The write is asynchronous, and its status is delivered to OnSavedGameWritten.
        savedGameClient.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
    }

    void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
        }
    }

    Texture2D GetScreenshot()
    {
        // Create a texture as wide as the screen, in the 1024x700 shape
        Texture2D screenshot =
            new Texture2D(Screen.width, Screen.width * 700 / 1024);


        // Copies from the active render target, starting at its bottom-left corner, into the
        // texture's origin.
        screenshot.ReadPixels(
            new Rect(0, 0,
                     Screen.width,
                     Screen.width * 700 / 1024), 0, 0);

        return screenshot;
    }
    #endregion
}
