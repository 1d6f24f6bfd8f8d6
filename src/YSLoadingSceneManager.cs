/*
 * Loads every localization table and game data file in Awake, then checks the running version
 * against a remote minimum before leaving the loading screen. Start fetches an app info JSON,
 * reads min_execute_version from it, waits one second, and then either shows the update prompt or
 * switches to the main scene. The update button opens the store install page.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 로딩 씬 매니저
/// </summary>
public class YSLoadingSceneManager : YSSceneManager
{
    /// <summary>
    /// Hidden in Awake; shown only when the running version is below the fetched minimum.
    /// </summary>
    public Text m_updateAskText;
    public Button m_updateButton;

    /// <summary>
    /// 최초 초기화
    /// </summary>
    protected new void Awake()
    {
        // Resets the shared scene-change flag so that the later ChangeScene call is not ignored.
        base.Awake();

        //로컬라이징 데이터 로드
        YSLocalizationManager.LoadData(LanguageTypes.EN, "Localizations/localization_en");
        YSLocalizationManager.LoadData(LanguageTypes.KO, "Localizations/localization_ko");

        //마켓 데이터 로드
        YSMarketDataManager.LoadData("Data/market_data");
        

        YSHeroDataManager.LoadDataFile("Data/hero_data");
        YSSupporterDataManager.LoadDataFile("Data/supporter_data");
        YSStaffShowDataManager.LoadDataFile("Data/staffshow_data");
        YSChannelDataManager.LoadDataFile("Data/channel_data");
        YSTeacherDataManager.LoadDataFile("Data/teacher_data");
        YSGearDataManager.LoadDataFile("Data/gear_data");
        
        YSStudioDataManager.LoadDataFile("Data/studio_data");
        YSFanMeetingDataManager.LoadDataFile("Data/fan_meeting_data");
        YSItemDataManager.LoadDataFile("Data/item_data");
        YSAchievementDataManager.LoadDataFile("Data/achievement_data");
        YSStoryDataManager.LoadDataFile("Data/story_data");

        this.m_updateAskText.gameObject.SetActive(false);
        this.m_updateButton.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// 시작
    /// </summary>
    /// <returns></returns>
    protected IEnumerator Start()
    {
        int minVersion = 0;
        bool isAppInfoLoadingSuccess = false;
        string appInfoString = string.Empty;

        // Appending the current tick count makes each request URL different.
        WWW www = new WWW(YSGameManager.Instance.AppInfoFileUrl + "?" + System.DateTime.Now.Ticks.ToString());
        yield return www;

        // On a network error minVersion stays 0, so any app version passes the check.
        if(string.IsNullOrEmpty(www.error))
        {
            isAppInfoLoadingSuccess = true;
            appInfoString = www.text;
        }


        if(isAppInfoLoadingSuccess)
        {
            Hashtable allDataHash = YSMiniJSON.JsonDecode(appInfoString) as Hashtable;
            if (allDataHash != null)
                minVersion = int.Parse(allDataHash["min_execute_version"].ToString());
        }

        //플레이어 저장 데이터 이전 것 삭제
        if (YSGameManager.Instance.DeletePreviousPlayerDataForTest)
        {
            PlayerPrefs.DeleteAll();
        }

        // Keeps the loading screen up for one more second after the fetch, whatever its result.
        yield return new WaitForSeconds(1.0f);

        // Example: with version 3 and a minimum of 5, the prompt appears and the scene stays; with
        // 5 and 5, the main scene loads.
        if(YSGameManager.Instance.AppExecuteVersion < minVersion)
        {
            this.m_updateAskText.gameObject.SetActive(true);
            this.m_updateButton.gameObject.SetActive(true);
        }
        else
        {
            //메인 씬으로
            ChangeScene(SceneCodes.MainScene);
        }
    }

    /// <summary>
    /// Update 버튼 클릭시 처리
    /// </summary>
    public void OnUpdateButtonClicked()
    {
        // The install URL is chosen by the configured market and sales country.
        Application.OpenURL(YSMarketDataManager.GetInstallUrl(YSGameManager.Instance.MarketType, YSGameManager.Instance.SalesCountryType));
    }
}
