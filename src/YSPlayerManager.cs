using UnityEngine;

/// <summary>
/// 사용자 관리 매니저
/// </summary>
public class YSPlayerManager : MonoBehaviour
{
    public static YSPlayerManager Instance;

    protected int m_currentStageIdx;

    protected int m_bgmVolumeLevel;

    protected int m_fxVolumeLevel;
	

    /// <summary>
    /// 게스트 닉네임
    /// </summary>
    public string GuestNickName
    {
        get
        {
            // An empty string is returned when no name has been saved.
            return PlayerPrefs.GetString("GuestNickName", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("GuestNickName", value);
        }
    }

    /// <summary>
    /// 페이스북 닉네임
    /// </summary>
    public string FacebookNickName { get; set; }

    /// <summary>
    /// 현재 언어 타입
    /// </summary>
    public LanguageTypes CurrentLanguageType { get; set; }

    /// <summary>
    /// 페이스북 프로필 이미지 텍스쳐
    /// </summary>
    public Texture2D ProfileImageTexture { get; set; }

    /// <summary>
    /// 최초 초기화
    /// </summary>
    protected void Awake()
    {
        Instance = this;

        //현재 언어 타입 로드
        this.CurrentLanguageType = LoadLanguageType();
        
        //플레이어 저장 데이터 이전 것 삭제
        if (YSGameManager.Instance.DeletePreviousPlayerDataForTest)
        {
            // Both pref stores are wiped before Load, so Load starts from empty data.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
            PlayerPrefs.DeleteAll();
        }
        
        //로드
        YSPlayerData.Load();

        //후원자 정보 계산
        YSPlayerData.CalculateSupporters();
    }

    /// <summary>
    /// 저장된 언어 타입 로드(없을 경우 현재 OS의 언어셋 참조, 그래도 없을 경우 KO)
    /// </summary>
    /// <returns></returns>
    public LanguageTypes LoadLanguageType()
    {
        LanguageTypes loadLanguageType = LanguageTypes.KO;

        //현재 언어 타입이 설정 되어 있을 경우
        if (PlayerPrefs.HasKey("LanguageType"))
        {
            // Enum.Parse throws if the stored string no longer matches a LanguageTypes name.
            loadLanguageType = (LanguageTypes)System.Enum.Parse(typeof(LanguageTypes), PlayerPrefs.GetString("LanguageType"));
        }
        else
        {
            switch (Application.systemLanguage)
            {
                 
                case SystemLanguage.Korean:  //한국
                    loadLanguageType = LanguageTypes.KO;
                    break;

                default: //영어권
                    // Every system language currently maps to KO.
                    loadLanguageType = LanguageTypes.KO;
                    break;
            }
        }

        return loadLanguageType;
    }

    /// <summary>
    /// 현재 언어 타입 저장
    /// </summary>
    /// <param name="languageType"></param>
    public void SaveLanguageType(LanguageTypes languageType)
    {
        PlayerPrefs.SetString("LanguageType", languageType.ToString());
    }

    public bool IsFacebookAleadyShared()
	{
		// Only the key's presence is checked; the stored "Y" is never read.
		return PlayerPrefs.HasKey("facebook_aleady_shared");
	}

	public void SetFacebookShared()
	{
		PlayerPrefs.SetString("facebook_aleady_shared", "Y");
	}

	public bool IsIntroAleadyPlayed()
	{
		return PlayerPrefs.HasKey("intro_aleady_played");
	}
	public void SetIntroPlayed()
	{
		PlayerPrefs.SetString("intro_aleady_played", "Y");
	}

    /// <summary>
    /// 힌트 획득
    /// </summary>
    public void UseHint()
    {
    }
}
