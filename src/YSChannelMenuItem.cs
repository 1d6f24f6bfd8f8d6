/*
 * Shows one channel row in one of three states: locked below the unlock hero level, owned with a
 * sell price, or available with a buy price. SetChannelInfo must run first. RefreshAll redraws the
 * whole row, while Refresh runs from Update every m_refreshIntervalTime and only updates the sell
 * price and whether the buy button can be afforded. Buying or selling changes YSPlayerData, then
 * refreshes the channel panel and the main scene's channels.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSChannelMenuItem : YSMenuItem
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

	ChannelTypes m_buildingType;
	YSChannelInfo m_info;
	[SerializeField]
	public Sprite[] m_iconSpriteList;
	
	public float m_refreshIntervalTime;
	float m_remainRefreshIntervalTime;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		// The countdown starts at 0, so the first frame already goes negative and triggers a
		// refresh; with an interval of 0.5 the row then refreshes about twice a second.
		m_remainRefreshIntervalTime -= Time.deltaTime;
		
		if (m_remainRefreshIntervalTime < 0)
		{
			m_remainRefreshIntervalTime = m_refreshIntervalTime;
			
			Refresh ();
		}
	}

	public void SetChannelInfo (ChannelTypes buildingType)
	{
		m_buildingType = buildingType;
		m_info = YSChannelDataManager.GetChannelInfo (m_buildingType);

		m_icon.sprite = m_iconSpriteList[(int)m_buildingType];
	}

	public void OnBuyButtonClicked ()
	{
		// A click does nothing when money is below the price.
		if (YSPlayerData.m_money >= m_info.m_price)
		{
			YSPlayerData.ReduceMoney ((long)m_info.m_price);
			YSPlayerData.BuyChannel (m_buildingType);
			
			YSChannelMenuPanel.Instance.RefreshAll ();
			YSMainSceneManager.Instance.RefreshChannels();
			YSSoundManager.Instance.PlayFx (m_successFx);

			// Opens the story whose StoryCodes member is named <type>_Get; Enum.Parse throws if
			// there is no such member.
			YSStoryDetailPanel.Instance.Open ((StoryCodes)System.Enum.Parse(typeof(StoryCodes), m_buildingType.ToString()+"_Get"), YSLocalizationManager.GetText ("Channel."+m_buildingType.ToString()+".Name"));
		}
	}
		
	public void OnSellButtonClicked ()
	{
		// The sell price depends on when the channel was bought, so it is computed before
		// SellChannel runs.
		YSPlayerData.AddMoney (m_info.GetSellPrice(YSPlayerData.GetChannelBoughtTime (m_buildingType)));
		YSPlayerData.SellChannel (m_buildingType);
		
		YSChannelMenuPanel.Instance.RefreshAll ();
		YSMainSceneManager.Instance.RefreshChannels();
		YSSoundManager.Instance.PlayFx (m_successFx);
	}
	
	public override void RefreshAll ()
	{
		m_titleText.text = YSLocalizationManager.GetText ("Channel."+m_buildingType.ToString()+".Name");
		m_descText.text = YSLocalizationManager.GetText ("Channel."+m_buildingType.ToString()+".Desc");
		
		if (YSPlayerData.m_heroLevel >= YSChannelDataManager.GetChannelInfo (m_buildingType).m_unlockLevel) 
		{
			m_lockIcon.enabled = false;
			
			if (YSPlayerData.IsChannelBought (m_buildingType)) 
			{
				m_buyButton.gameObject.SetActive (false);
				m_sellButton.gameObject.SetActive (true);
				m_buyPriceText.text = YSLocalizationManager.GetText ("Common.BoughtPrice")+" : "+YSGlobal.GetMoneyString ((long)m_info.m_price);
				m_sellPriceText.text = YSLocalizationManager.GetText ("Common.SellPrice")+" : "+YSGlobal.GetMoneyString (m_info.GetSellPrice(YSPlayerData.GetChannelBoughtTime(m_buildingType)));
				m_boughtFrame.enabled = true;
				m_availableFrame.enabled = false;
			} 
			else 
			{
				m_buyButton.gameObject.SetActive (true);
				m_sellButton.gameObject.SetActive (false);
				m_buyPriceText.text = YSLocalizationManager.GetText ("Common.Price")+" : "+YSGlobal.GetMoneyString ((long)m_info.m_price);
				m_sellPriceText.text = string.Empty;
				m_boughtFrame.enabled = false;
				m_availableFrame.enabled = true;
			}
		} 
		else 
		{
			m_lockIcon.enabled = true;
			// The level shown is the stored unlock level plus one, so a m_unlockLevel of 3 is
			// shown as 4.
			m_titleText.text = string.Format (YSLocalizationManager.GetText ("Common.NeedHeroLevelForUnlock"), YSChannelDataManager.GetChannelInfo (m_buildingType).m_unlockLevel + 1);
			m_buyButton.gameObject.SetActive (false);
			m_sellButton.gameObject.SetActive (false);
			m_buyPriceText.text = string.Empty;
			m_sellPriceText.text = string.Empty;
			m_boughtFrame.enabled = false;
			m_availableFrame.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Updates only the parts that change over time: the owned row's sell price and whether the buy
	/// button is interactable.
	/// </summary>
	public void Refresh ()
	{
		if (YSPlayerData.m_heroLevel >= YSChannelDataManager.GetChannelInfo (m_buildingType).m_unlockLevel) 
		{
			if (YSPlayerData.IsChannelBought (m_buildingType)) 
			{
				m_sellPriceText.text = YSLocalizationManager.GetText ("Common.SellPrice")+" : "+YSGlobal.GetMoneyString (m_info.GetSellPrice(YSPlayerData.GetChannelBoughtTime(m_buildingType)));
			} 
			else
			{
				if (YSPlayerData.m_money >= m_info.m_price) 
				{
					m_buyButton.interactable = true;
				}
				else
				{
					m_buyButton.interactable = false;
				}
			}
		}
	}

}
