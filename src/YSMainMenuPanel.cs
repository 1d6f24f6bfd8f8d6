/*
 * Drives the main screen's HUD. RefreshAll writes money, mana, earning rates, the subscriber gauge
 * and the badge from player data and the scene manager, while Update calls Refresh each frame to
 * track ad readiness and item cooldowns. Click handlers open other menu panels through their
 * static instances, or pass an item index to the scene manager. The reward-ad flow keeps the
 * rolled reward in rewardValuePre across the ad callback, the result dialog and an optional second
 * ad, and OnADRewardFinish is the single place that pays it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSMainMenuPanel : YSPanel
{
	/// <summary>
	/// Set in Awake so other code can reach the panel; if several instances awake, the last one is
	/// kept.
	/// </summary>
	public static YSMainMenuPanel Instance;

	public Text m_totalMoneyText;
	public Text m_baseEarningPerTapText;
	public Text m_bonusPercentagePerTapText;
	public Text m_baseEarningPerSecText;
	public Text m_bonusPercentagePerSecText;

	/// <summary>
	/// Both arrays are indexed by ItemTypes and need at least ItemTypes.Count entries.
	/// </summary>
	public Button[] m_itemButtonList;
	public Image[] m_itemButtonLockFilterList;

	public Text m_totalManaText;

	public Button m_adButton;

	public Text m_appVersionText;

	public Image m_subscriberGaugeBar;
	public Text m_totalSubscriberCountText;
	public Image m_badgeImage;

	public AudioClip m_couponRewardFx;
	/// <summary>
	/// True only while the second, doubling ad is in progress; OnADRewardFinish resets it.
	/// </summary>
	bool isADDouble = false;
	/// <summary>
	/// Reward rolled by the first ad and held until OnADRewardFinish pays it; zero means nothing is
	/// pending.
	/// </summary>
	int rewardValuePre;

	/// <summary>
	/// Indexed in step with the game manager's badge threshold list, so it needs at least as many
	/// entries.
	/// </summary>
	public Sprite[] m_badgeSpriteList;
	public Text m_earningWhenTapText;

	#region Base
	protected void Awake()
	{
		base.Awake();

		Instance = this;
		m_earningWhenTapText.text = string.Empty;
		m_appVersionText.text = "Ver." + YSGameManager.Instance.AppVersionToShow;
	}

	void Update()
	{
		Refresh();
	}
	#endregion

	#region Public
	public void RefreshAll()
	{
		m_totalMoneyText.text = YSGlobal.GetMoneyString(YSPlayerData.m_money);

		m_totalManaText.text = YSPlayerData.m_mana.ToString() + "장";

		//아이템 버튼 활성/비활성
		for (int i = 0; i < (int)ItemTypes.Count; i++)
		{
			// Only mana decides here, but Refresh runs every frame and also disables buttons whose
			// item is still active, so its result prevails.
			if (YSPlayerData.m_mana >= YSItemDataManager.GetItemInfo((ItemTypes)i).m_price)
				m_itemButtonList[i].interactable = true;
			else
				m_itemButtonList[i].interactable = false;
		}

		//탭시 획득 버프
		long tapTotalEarning = (long)(YSHero.Instance.GetMoneyPerTap() * YSMainSceneManager.Instance.m_additionalTapBonusRate);
		// The item rate multiplies only when positive, so a zero rate leaves the earning
		// unchanged. For example, 100 per tap times a 1.5 tap rate gives 150, and an item rate of
		// 2 then gives 300.
		if (YSMainSceneManager.Instance.m_itemAdditionalBonusRatePerTap > 0)
			tapTotalEarning = (long)(tapTotalEarning * YSMainSceneManager.Instance.m_itemAdditionalBonusRatePerTap);

		//초당 획득 버프
		long secTotalEarning = YSMainSceneManager.Instance.GetTotalEarningPerSec();
		if (YSMainSceneManager.Instance.m_itemAdditionalBonusRatePerSec > 0)
			secTotalEarning = (long)(secTotalEarning * YSMainSceneManager.Instance.m_itemAdditionalBonusRatePerSec);

		m_baseEarningPerTapText.text = YSGlobal.GetMoneyString(tapTotalEarning) + "/탭";
		m_baseEarningPerSecText.text = YSGlobal.GetMoneyString(secTotalEarning) + "/초";

		// The 0,0 pattern groups thousands and pads to at least two digits: a rate of 0.05 shows
		// 05, and 12.5 shows 1,250.
		m_bonusPercentagePerSecText.text = "초당 추가 보너스 % : " + string.Format("{0:0,0}", (YSMainSceneManager.Instance.m_itemAdditionalBonusRatePerSec * 100f));
		m_bonusPercentagePerTapText.text = "탭 추가 보너스 % : " + string.Format("{0:0,0}", (YSMainSceneManager.Instance.m_additionalTapBonusRate * 100f) + (YSMainSceneManager.Instance.m_itemAdditionalBonusRatePerTap * 100f)) + "%";

		RefreshSubscriberGauge();
		RefreshBadge();
	}

	void Refresh()
	{
		//광고가 준비되지 않았다면 버튼 비활성
		if (!YSGameManager.Instance.SkipUnityAds && YSUnityAdsManager.Instance.IsReadyRewardVideoAd())
			m_adButton.interactable = true;
		else
			m_adButton.interactable = false;

		//아이템 버튼 활성/비활성
		for (int i = 0; i < (int)ItemTypes.Count; i++)
		{
			// Fill is the remaining share of the item's effect time, so 15 s left of 30 gives 0.5,
			// and an inactive item shows an empty overlay.
			m_itemButtonLockFilterList[i].fillAmount = YSMainSceneManager.Instance.RemainItemTimeList[i] / YSItemDataManager.GetItemInfo((ItemTypes)i).m_effectTime;

			if (YSMainSceneManager.Instance.RemainItemTimeList[i] > 0f || YSPlayerData.m_mana < YSItemDataManager.GetItemInfo((ItemTypes)i).m_price)
                m_itemButtonList[i].interactable = false;
            else
                m_itemButtonList[i].interactable = true;
		}
	}

	public void RefreshSubscriberGauge()
	{
        // The float casts keep the fraction, so 30 of 100 taps fills 0.3 where integer division
        // would give 0.
        m_subscriberGaugeBar.fillAmount = (float)YSMainSceneManager.Instance.m_tapCountForSubscriber / (float)YSGameManager.Instance.m_tapCountForGetSubscriber;
		m_totalSubscriberCountText.text = YSPlayerData.m_totalSubscriberCount.ToString();
	}

	public void RefreshBadge()
	{
		// Below the first threshold the badge is hidden.
		if (YSPlayerData.m_totalSubscriberCount >= YSGameManager.Instance.m_subscriberCountForBadgeList[0])
		{
			m_badgeImage.gameObject.SetActive(true);

			// Every threshold that is met overwrites the sprite, so the highest met index wins.
			// With thresholds 10, 100 and 1000, a count of 250 picks sprite 1.
			for (int i = 0; i < YSGameManager.Instance.m_subscriberCountForBadgeList.Length; i++)
			{
				if (YSPlayerData.m_totalSubscriberCount >= YSGameManager.Instance.m_subscriberCountForBadgeList[i])
					m_badgeImage.sprite = m_badgeSpriteList[i];
			}
		}
		else
			m_badgeImage.gameObject.SetActive(false);
	}
	#endregion

	#region ClickEvent
	public void OnTestBonusButtonClicked()
	{
		YSPlayerData.AddMoney(1000000000000000000);
	}

	public void OnHeroButtonClicked()
	{
		YSHeroMenuPanel.Instance.Open();
	}

	public void OnSupporterButtonClicked()
	{
		YSSupporterMenuPanel.Instance.Open();
	}

	public void OnStaffShowButtonClicked()
	{
		YSStaffShowMenuPanel.Instance.Open();
	}

	public void OnChannelButtonClicked()
	{
		YSChannelMenuPanel.Instance.Open();
	}

	public void OnTeacherButtonClicked()
	{
		YSTeacherMenuPanel.Instance.Open();
	}
	
	public void OnStockButtonClicked()
	{
		YSStockMenuPanel.Instance.Open();
	}

	public void OnStudioButtonClicked()
	{
		YSStudioMenuPanel.Instance.Open();
	}

	public void OnGearButtonClicked()
	{
		YSGearMenuPanel.Instance.Open();
	}

	public void OnAchievementButtonClicked()
	{
		YSAchievementMenuPanel.Instance.Open();
	}

	public void OnSpaceshipButtonClicked()
	{
		YSFanMeetingMenuPanel.Instance.Open();
	}

	public void OnShopButtonClicked()
	{
		YSItemMenuPanel.Instance.Open();
	}

	public void OnInventoryButtonClicked()
	{
		YSInventoryMenuPanel.Instance.Open();
	}

	public void OnItemButtonClicked(int idx)
	{
		// The index comes from the button event and is cast straight to ItemTypes.
		YSMainSceneManager.Instance.UseItem((ItemTypes)idx);
	}
	
	public void OnAdButtonClicked()
	{
		// When no ad is ready, OnADRewardFinish runs at once. After a doubling request, this pays
		// the first reward without the increase.
		if (!YSGameManager.Instance.SkipUnityAds && YSUnityAdsManager.Instance.IsReadyRewardVideoAd())
            YSUnityAdsManager.Instance.ShowRewardVideoAd(OnRewardAdFinished, OnRewardAdSkippedOrFailed);
		else
			OnADRewardFinish();
	}

	private void OnADRewardReClicked()
	{
		// Marks the next ad completion as the doubling one before another ad is shown.
		isADDouble = true;
		OnAdButtonClicked();
	}

	/// <summary>
	/// This grants the stored reward once and then clears the state, so a later ad starts fresh. It
	/// runs on OK, on a failed or skipped ad, when no ad is ready, and after a doubled reward.
	/// </summary>
	private void OnADRewardFinish()
	{
		if (rewardValuePre > 0)
		{
			YSPlayerData.AddMana(rewardValuePre);
			YSSoundManager.Instance.PlayFx(m_couponRewardFx);
		}

		isADDouble = false;
		rewardValuePre = 0;
	}

	void OnRewardAdFinished()
	{
		int RewardValue = 1;

		// Random.Range with ints excludes 100, so rate runs from 0 to 99. The branches then give
		// 2, 4, 6, 8 or 10 mana with chances of 40, 30, 15, 10 and 5 percent.
		int rate = Random.Range(0, 100);
        if (rate < 40) //0~39
			RewardValue = 2;
		else if (rate < 70) //40~69
			RewardValue = 4;
		else if (rate < 85) //70~84
			RewardValue = 6;
		else if (rate < 95) //85~94
			RewardValue = 8;
		else
			RewardValue = 10;

		if (isADDouble)
		{
			// The stored reward is tripled, so 4 becomes 12, and OnADRewardFinish pays it right
			// after the dialog opens.
			rewardValuePre = rewardValuePre + rewardValuePre * 2;
			YSDialogPanel.Instance.Open(YSLocalizationManager.GetText("Dialog.AdRewared.Title"), string.Format(YSLocalizationManager.GetText("Dialog.AdRewared.Content"), rewardValuePre), YSLocalizationManager.GetText("Dialog.OK"), null);

			OnADRewardFinish();
		}
		else
		{
			// Kept pending: the dialog's OK pays it, and its double button leads to a second ad.
			rewardValuePre = RewardValue;
			YSDialogPanel.Instance.OpenWithDouble(YSLocalizationManager.GetText("Dialog.AdRewared.Title"), string.Format(YSLocalizationManager.GetText("Dialog.AdRewared.Content"), RewardValue), YSLocalizationManager.GetText("Dialog.OK"), OnADRewardFinish, YSLocalizationManager.GetText("Dialog.YesDouble"), OnADRewardReClicked);
		}

		RefreshAll();
	}

	void OnRewardAdSkippedOrFailed()
	{
		OnADRewardFinish();
	}

	public void ShowTapEarningText(string text)
	{
		m_earningWhenTapText.text = text;
		// Snapping alpha to 1 in zero time first makes every call restart the 0.5 s fade from
		// full, even mid-fade.
		m_earningWhenTapText.CrossFadeAlpha(1f, 0f, false);
		m_earningWhenTapText.CrossFadeAlpha(0f, 0.5f, false);
	}

	public void OnBadgeButtonClicked()
	{
		// Signed-in players submit their subscriber count before the leaderboard opens; anyone
		// else is only sent to sign in.
		if (YSSocialManager.Instance.IsLoggedIn)
		{
			YSSocialManager.Instance.ReportProgress(YSPlayerData.m_totalSubscriberCount);
			YSSocialManager.Instance.ShowLeaderboard();
		}
		else
			YSSocialManager.Instance.Login();
	}
	#endregion
}
