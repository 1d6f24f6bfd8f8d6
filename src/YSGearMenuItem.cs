/*
 * One buy/sell row for a gear type. SetGearInfo stores the type, fetches its YSGearInfo and picks
 * the icon, so it has to run before RefreshAll or Refresh use m_info. RefreshAll chooses the
 * bought or for-sale layout. Refresh, throttled by m_refreshIntervalTime, updates the sell price
 * or whether the buy button is enabled. Buying and selling change YSPlayerData, then ask
 * YSMainSceneManager to refresh the scene, which redraws this row.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSGearMenuItem : YSMenuItem {
	public Image m_icon;
	public Image m_lockIcon;
	public Text m_titleText;
	public Button m_buyButton;
	public Button m_sellButton;
	public Text m_buyPriceText;
	public Text m_sellPriceText;

    public AudioClip m_successFx;

    [SerializeField]
	public Sprite[] m_iconSpriteList;

	GearTypes m_gearType;
	YSGearInfo m_info;

	public float m_refreshIntervalTime;

	/// <summary>
	/// Counts down by frame time and resets to m_refreshIntervalTime each time Refresh runs;
	/// starting at 0, the first refresh happens on the first frame.
	/// </summary>
	float m_remainRefreshIntervalTime;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		m_remainRefreshIntervalTime -= Time.deltaTime;
		// Example: with an interval of 0.5, Refresh runs about twice a second.
		if (m_remainRefreshIntervalTime < 0.0f)
		{
			m_remainRefreshIntervalTime = m_refreshIntervalTime;

            Refresh();
        }
	}

	public void SetGearInfo(GearTypes gearType)
	{
		m_gearType = gearType;
        m_info = YSGearDataManager.GetGearInfo(m_gearType);
		
		// The sprite list is indexed by the enum value, so it needs an entry for every gear type
		// used.
		m_icon.sprite = m_iconSpriteList[(int)m_gearType];
    }

	public void OnBuyButtonClicked()
	{
		if (YSPlayerData.m_money >= m_info.m_price)
        {
            YSPlayerData.ReduceMoney((long)m_info.m_price);
            YSPlayerData.BuyGear(m_gearType);
            YSMainSceneManager.Instance.RefreshAll();

            // Opens the "<GearType>_Get" story titled with the gear's localized name; Enum.Parse
            // throws if that story code is not defined.
            YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), m_gearType.ToString() + "_Get"), YSLocalizationManager.GetText("Gear." + m_gearType.ToString() + ".Name"));
            YSSoundManager.Instance.PlayFx(m_successFx);
        }
    }

	public void OnSellButtonClicked()
	{
		// The sell price depends on the bought time, so it is computed before SellGear is called.
		YSPlayerData.AddMoney(m_info.GetSellPrice(YSPlayerData.GetGearBoughtTime(m_gearType)));
		YSPlayerData.SellGear(m_gearType);
		YSMainSceneManager.Instance.RefreshAll();
        YSSoundManager.Instance.PlayFx(m_successFx);
    }

	public override void RefreshAll()
	{
		m_titleText.text = YSLocalizationManager.GetText("Gear." + m_gearType.ToString() + ".Name");

		// The lock icon is hidden in both layouts.
		m_lockIcon.enabled = false;
			
		if (YSPlayerData.IsGearBought(m_gearType))
		{
			m_buyButton.gameObject.SetActive(false);
			m_sellButton.gameObject.SetActive(true);
			m_buyPriceText.text = YSLocalizationManager.GetText("Common.BoughtPrice") + " : " + YSGlobal.GetMoneyString((long)m_info.m_price);
			m_sellPriceText.text = YSLocalizationManager.GetText("Common.SellPrice") + " : " + YSGlobal.GetMoneyString(m_info.GetSellPrice (YSPlayerData.GetGearBoughtTime (m_gearType)));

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

	public void Refresh()
	{
		if (YSPlayerData.IsGearBought(m_gearType))
		{
			// For bought gear only the sell price text is updated; it is recomputed each tick
			// because it is derived from the bought time.
			m_sellPriceText.text = YSLocalizationManager.GetText("Common.SellPrice") + " : " + YSGlobal.GetMoneyString(m_info.GetSellPrice (YSPlayerData.GetGearBoughtTime (m_gearType)));
		}
		else if (YSPlayerData.m_money >= (long)m_info.m_price)
		{
			// For unbought gear the buy button is enabled when money covers the price.
			m_buyButton.interactable = true;
		}
		else
		{
			m_buyButton.interactable = false;
		}
	}
}
