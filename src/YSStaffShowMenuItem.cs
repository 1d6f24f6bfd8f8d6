/*
 * One row in the staff-show list, unlocked once the supporter at the same enum index reaches the
 * game manager's level. RefreshAll sets every label, button and frame for the locked, for-sale or
 * owned state. Refresh runs on a timer and updates only the sell price or the buy button's state.
 * Buying or selling changes player data, then refreshes the whole panel and the scene's staff
 * shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSStaffShowMenuItem : YSMenuItem
{
	public Image m_icon;
	public Image m_lockIcon;
	public Text m_titleText;
	public Text m_descText;
	public Button m_buyButton;
	public Button m_sellButton;
	public Text m_buyPriceText;
	public Text m_sellPriceText;

	public AudioClip m_successFx;

	/// <summary>
	/// Indexed by StaffShowTypes, so the list needs one sprite per type used.
	/// </summary>
	[SerializeField]
	public Sprite[] m_iconSpriteList;
	
	private StaffShowTypes m_staffShowType;
	private YSStaffShowInfo m_info;

	public float m_refreshIntervalTime;
	/// <summary>
	/// Starts at 0, so the first Update already drops below zero and refreshes at once.
	/// </summary>
	private float m_remainRefreshIntervalTime;

	#region Base
	void Start()
	{
	}

	void Update()
	{
		m_remainRefreshIntervalTime -= Time.deltaTime;

		// Counts down frame time and refreshes once per interval, so 0.5 gives about two refreshes
		// a second.
		if (m_remainRefreshIntervalTime < 0f)
		{
			m_remainRefreshIntervalTime = m_refreshIntervalTime;
			Refresh();
		}
	}
	#endregion
	
	#region Public
	public void SetStaffShowInfo(StaffShowTypes staffShowType)
	{
		m_staffShowType = staffShowType;
		m_info = YSStaffShowDataManager.GetStaffShowInfo(m_staffShowType);
        // SetStaffShowInfo must run before any refresh or click, since m_info and the type are
        // read there.
        m_icon.sprite = m_iconSpriteList[(int)m_staffShowType];
	}
	#endregion

	#region ClickEvent
	public void OnBuyButtonClicked()
	{
		// A purchase happens only when money covers the price; otherwise the click does nothing.
		if (YSPlayerData.m_money >= m_info.m_price)
		{
			YSPlayerData.ReduceMoney((long)m_info.m_price);
            YSPlayerData.BuyStaffShow(m_staffShowType);

			YSStaffShowMenuPanel.Instance.RefreshAll();

		    YSMainSceneManager.Instance.RefreshStaffShows();

            // The story code is parsed from the type name plus _Get, so StoryCodes needs a
            // matching member or Enum.Parse throws.
            YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), m_staffShowType.ToString() + "_Get"), YSLocalizationManager.GetText("StaffShow." + m_staffShowType.ToString() + ".Name"));
            YSSoundManager.Instance.PlayFx(m_successFx);
		}
	}

	public void OnSellButtonClicked()
	{
        // The sell price is computed from the stored purchase time before SellStaffShow records
        // the sale.
        YSPlayerData.AddMoney(m_info.GetSellPrice(YSPlayerData.GetStaffShowBoughtTime(m_staffShowType)));
        YSPlayerData.SellStaffShow(m_staffShowType);

		YSStaffShowMenuPanel.Instance.RefreshAll();

        YSMainSceneManager.Instance.RefreshStaffShows();

        YSSoundManager.Instance.PlayFx(m_successFx);
	}
	#endregion

	public override void RefreshAll()
	{
		m_titleText.text = YSLocalizationManager.GetText("StaffShow." + m_staffShowType.ToString() + ".Name");
		m_descText.text = YSLocalizationManager.GetText("StaffShow." + m_staffShowType.ToString() + ".Desc");

        // The staff-show enum is cast to SupporterTypes, so the two enums must share ordinals.
        if (YSPlayerData.GetSupporterLevel((SupporterTypes)m_staffShowType) >= YSGameManager.Instance.m_supporterLevelToUnlockStaffShow)
		{
			m_lockIcon.enabled = false;

			if(YSPlayerData.IsStaffShowBought(m_staffShowType))
			{
				m_buyButton.gameObject.SetActive(false);

				m_sellButton.gameObject.SetActive(true);

				// Owned shows are described by the price paid and the current sell price.
				m_buyPriceText.text = YSLocalizationManager.GetText("Common.BoughtPrice") + " : " + YSGlobal.GetMoneyString((long)m_info.m_price);
				m_sellPriceText.text = YSLocalizationManager.GetText("Common.SellPrice") + " : " + YSGlobal.GetMoneyString(m_info.GetSellPrice(YSPlayerData.GetStaffShowBoughtTime(m_staffShowType)));

				m_boughtFrame.enabled = true;
				m_availableFrame.enabled = false;
			}
			else
			{
				m_buyButton.gameObject.SetActive(true);
				m_sellButton.gameObject.SetActive(false);

				m_buyPriceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString((long)m_info.m_price);
				m_sellPriceText.text = string.Empty;

				m_boughtFrame.enabled = false;
				m_availableFrame.enabled = true;
			}
		}
		else
		{
			m_lockIcon.enabled = true;

			// The lock message replaces the title and shows the required level plus one, so a
			// stored threshold of 4 reads as 5.
			m_titleText.text = string.Format(YSLocalizationManager.GetText("Common.NeedSupporterLevelForUnlock"), YSLocalizationManager.GetText("Supporter." + ((SupporterTypes)m_staffShowType).ToString() + ".Name"), YSGameManager.Instance.m_supporterLevelToUnlockStaffShow + 1);

			m_buyButton.gameObject.SetActive(false);
			m_sellButton.gameObject.SetActive(false);

			m_buyPriceText.text = string.Empty;
			m_sellPriceText.text = string.Empty;

			m_boughtFrame.enabled = false;
			m_availableFrame.enabled = false;
		}
	}

	/// <summary>
	/// Locked rows are left as RefreshAll drew them. Owned rows update only the sell price, and
	/// unowned rows only whether the buy button reacts to current money.
	/// </summary>
	public void Refresh()
	{
        if (YSPlayerData.GetSupporterLevel((SupporterTypes)m_staffShowType) >= YSGameManager.Instance.m_supporterLevelToUnlockStaffShow)
		{
			if(YSPlayerData.IsStaffShowBought(m_staffShowType))
			{
                m_sellPriceText.text = YSLocalizationManager.GetText("Common.SellPrice") + " : " + YSGlobal.GetMoneyString(m_info.GetSellPrice(YSPlayerData.GetStaffShowBoughtTime(m_staffShowType)));
			}
			else
			{
                if (YSPlayerData.m_money >= m_info.m_price)
					m_buyButton.interactable = true;
                else
                    m_buyButton.interactable = false;
            }
		}
	}
}
