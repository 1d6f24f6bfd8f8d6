/*
 * Hero stats popup. It shows the hero level and level-up price, money per tap and per second,
 * bonus totals, summary grids of owned supporters, staff shows and channels, and an effects
 * toggle. RefreshAll rebuilds everything on Open and after each level-up. Update calls Refresh
 * every frame only to flip the level-up button when affordability changes. A level-up spends
 * money, raises the hero level, reports it as an achievement and opens the story linked to the new
 * level in YSGameManager.m_heroStoryShowLevelList.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSHeroMenuPanel : YSPopUpPanel
{
	public static YSHeroMenuPanel Instance;

	public Text m_heroPowerText;
	public Text m_heroLevelUpPriceText;
	public Button m_levelUpButton;

    public AudioClip m_successFx;

    public Text m_moneyPerTapText;
    public Text m_moneyPerSecText;

	public Text m_totalSupporterLevelBonusText;
	public Text m_totalGiftBonusText;
    public Text m_totalBuildingBonusText;


    public Text[] m_giftNameTextList;
	public Text[] m_giftBonusTextList;

	public YSSummary[] m_supporterSummaryList;
	public YSSummary[] m_giftSummaryList;
	public YSSummary[] m_buildingSummaryList;

    public Toggle m_fxToggleButton;


    protected void Awake()
	{
		base.Awake ();
		Instance = this;
	}

	// Update is called once per frame
	void Update () 
	{
		Refresh ();
	}

	public override void Open()
	{
		base.Open();
		RefreshAll();
	}

	public void RefreshAll()
    {
        m_heroPowerText.text = "유튜버 파워 Lv." + YSPlayerData.m_heroLevel.ToString();

        // "{0:0,0}" groups thousands, e.g. 1234567 becomes "1,234,567"; a value below 10 still
        // prints two digits, e.g. 5 as "05".
        m_heroLevelUpPriceText.text = YSLocalizationManager.GetText("Common.Price") + " : " +  string.Format("{0:0,0}", YSHero.Instance.GetLevelUpPrice());

        m_moneyPerTapText.text = string.Format(YSLocalizationManager.GetText("HeroMenuPanel.HeroPower"), YSGlobal.GetMoneyString(YSHero.Instance.GetMoneyPerTap()));
        // Appends the tap income after the scene's additional tap bonus rate, truncated to long by
        // the cast, e.g. 100 per tap with rate 1.5 gives the values 100 and 150.
        m_moneyPerTapText.text += " => " + YSGlobal.GetMoneyString((long)(YSHero.Instance.GetMoneyPerTap() * YSMainSceneManager.Instance.m_additionalTapBonusRate));
        // Per-second income is the sum of the supporter, residence and teacher earnings.
        m_moneyPerSecText.text = string.Format(YSLocalizationManager.GetText("HeroMenuPanel.AllSupportersPower"), YSGlobal.GetMoneyString(YSPlayerData.GetTotalSupportersEarningPerSec()+ YSPlayerData.GetTotalResidencesEarningPerSec() + YSPlayerData.GetTotalTeachersEarningPerSec()));

        // The label shows break level + 1, and the rate as a percent rounded up, e.g. rate 0.123
        // gives 13%.
        m_totalSupporterLevelBonusText.text = "스탭 " + (YSGameManager.Instance.m_supporterLevelBreakLevel + 1).ToString() + "레벨 보너스 : " + Mathf.CeilToInt(YSPlayerData.GetTotalSupporterLevelBreakBonusRate() * 100.0f).ToString() + "%";
        m_totalGiftBonusText.text = "스탭의 콘텐츠 : " + Mathf.Ceil(YSPlayerData.GetTotalStaffShowBonusRate() * 100.0f).ToString() + "%";
        m_totalBuildingBonusText.text = "채널 인수 보너스 : " + Mathf.CeilToInt(YSPlayerData.GetTotalBuildingBonusRate() * 100.0f).ToString() + "%";

        // A supporter is listed only once it is bought and its level has reached
        // m_supporterLevelBreakLevel; the fixed bound of 9 means m_supporterSummaryList needs at
        // least nine entries.
        for (int i = 0; i < 9; i++)
        {
            if (YSPlayerData.IsSupporterBought((SupporterTypes)i))
            {
                if (YSPlayerData.GetSupporterLevel((SupporterTypes)i) >= YSGameManager.Instance.m_supporterLevelBreakLevel)
                {
                    m_supporterSummaryList[i].ShowIcon(i);
                    m_supporterSummaryList[i].ShowName(YSLocalizationManager.GetText("Supporter." + ((SupporterTypes)i).ToString() + ".Name"));
                    m_supporterSummaryList[i].ShowBonus(Mathf.CeilToInt(YSSupporterDataManager.GetSupporterInfo((SupporterTypes)i).m_additionalTapBonusRate * 100.0f).ToString() + "%");
                }
                else
                {
                    // Only name and bonus are blanked; ShowIcon is not called in these branches.
                    m_supporterSummaryList[i].ShowName(string.Empty);
                    m_supporterSummaryList[i].ShowBonus(string.Empty);
                }
            }
            else
            {
                m_supporterSummaryList[i].ShowName(string.Empty);
                m_supporterSummaryList[i].ShowBonus(string.Empty);
            }
        }

        // The bound is StaffShowTypes.Count, so m_giftSummaryList needs that many entries.
        for (int i = 0; i < (int)StaffShowTypes.Count; i++)
        {
            if (YSPlayerData.IsStaffShowBought((StaffShowTypes)i))
            {
                m_giftSummaryList[i].ShowIcon(i);
                m_giftSummaryList[i].ShowName(YSLocalizationManager.GetText("StaffShow." + ((StaffShowTypes)i).ToString() + ".Name"));
                m_giftSummaryList[i].ShowBonus(Mathf.CeilToInt(YSStaffShowDataManager.GetStaffShowInfo((StaffShowTypes)i).m_additionalTapBonusRate * 100.0f).ToString() + "%");
            }
            else
            {
                m_giftSummaryList[i].ShowName(string.Empty);
                m_giftSummaryList[i].ShowBonus(string.Empty);
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (YSPlayerData.IsChannelBought((ChannelTypes)i))
            {
                m_buildingSummaryList[i].ShowIcon(i);
                m_buildingSummaryList[i].ShowName(YSLocalizationManager.GetText("Channel." + ((ChannelTypes)i).ToString() + ".Name"));
                m_buildingSummaryList[i].ShowBonus(Mathf.CeilToInt(YSChannelDataManager.GetChannelInfo((ChannelTypes)i).m_additionalTapBonusRate * 100.0f).ToString() + "%");
            }
            else
            {
                m_buildingSummaryList[i].ShowName(string.Empty);
                m_buildingSummaryList[i].ShowBonus(string.Empty);
            }
        }

        // The toggle mirrors the effects volume only; any level above zero counts as on.
        if (YSSoundManager.Instance.FXVolumeLevel > 0)
        {
            m_fxToggleButton.isOn = true;
        }
        else
        {
            m_fxToggleButton.isOn = false;
        }
	}

	void Refresh()
	{
		// Writes interactable only when affordability flips, so an unchanged state leaves the
		// button alone each frame.
		if (m_levelUpButton.IsInteractable())
		{
			if (YSPlayerData.m_money < YSHero.Instance.GetLevelUpPrice())
			{
				m_levelUpButton.interactable = false;
			}
		}
		else
		{
			if (YSPlayerData.m_money >= YSHero.Instance.GetLevelUpPrice())
			{
				m_levelUpButton.interactable = true;
			}
		}
	}

	public void OnLevelUpHeroButtonClicked()
	{
        if (YSPlayerData.m_money >= YSHero.Instance.GetLevelUpPrice())
        {
            YSPlayerData.ReduceMoney(YSHero.Instance.GetLevelUpPrice());
            YSHero.Instance.LevelUp();
            // Called after LevelUp so the achievement check receives the new level.
            YSPlayerData.CheckAchievement(AchievementTypes.HeroLevel, YSPlayerData.m_heroLevel);

            RefreshAll();
            YSSoundManager.Instance.PlayFx(m_successFx);

            // Each index i whose listed level equals the new level opens story "HeroLevelUpNN",
            // with i padded to two digits, e.g. i = 3 gives "HeroLevelUp03".
            for (int i = 0; i < YSGameManager.Instance.m_heroStoryShowLevelList.Length; i++)
            {
                if (YSPlayerData.m_heroLevel == YSGameManager.Instance.m_heroStoryShowLevelList[i])
                {
                    YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), "HeroLevelUp" + i.ToString().PadLeft(2, '0')), "인트로");
                }
            }
        }
    }

    public void OnFxToggleButtonClicked()
    {
        if (m_fxToggleButton.isOn)
        {
            YSSoundManager.Instance.FXVolumeLevel = YSSoundManager.MaxVolumeLevel;
            YSSoundManager.Instance.BGMVolumeLevel = YSSoundManager.MaxVolumeLevel;
        }
        else
        {
            YSSoundManager.Instance.FXVolumeLevel = 0;
            YSSoundManager.Instance.BGMVolumeLevel = 0;
        }
        // Both volumes follow the toggle, max when on and zero when off, and are saved right away.
        YSSoundManager.Instance.SaveVolumeLevels();
    }
}
