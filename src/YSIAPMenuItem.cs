/*
 * Store row for one in-app purchase. YSItemMenuPanel sets its product id, its index into
 * YSIAPManager.m_iapItemInfoList, its icon and its localized price. RefreshAll runs every frame
 * from Update and builds the title from the item's base amount, plus its extra amount when that is
 * present.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSIAPMenuItem : YSMenuItem {
    public Image m_icon;
    public Text m_titleText;
    public Text m_descText;
    public Button m_buyButton;
    public Text m_buyButtonText;

    public string m_iapItemId;

    /// <summary>
    /// Index into YSIAPManager.Instance.m_iapItemInfoList; it stays 0 until SetItemIdx runs.
    /// </summary>
    int m_itemIdx;

    public AudioClip m_buttonFx;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        RefreshAll();

    }

    public void SetItemIdx(int idx)
    {
        m_itemIdx = idx;
    }

    public void SetIcon(Sprite iconSprite)
    {
        m_icon.sprite = iconSprite;
    }

    public void SetItemPriceText(string priceText)
    {
        m_buyButtonText.text = priceText;
    }

    public void OnBuyButtonClicked()
    {
        // The purchase goes through YSIAPManager by product id, and the sound plays whatever the
        // result.
        YSIAPManager.Instance.BuyProductID(m_iapItemId);
        YSSoundManager.Instance.PlayFx(m_buttonFx);
    }

    public override void RefreshAll()
    {
        // An extra amount above zero selects the "Coupon.TitleExtra" format with base and extra
        // amounts; otherwise "Coupon.Title" gets the base amount alone.
        if (YSIAPManager.Instance.m_iapItemInfoList[m_itemIdx].IAPItemExtraAmount > 0)
        {
            m_titleText.text = string.Format(YSLocalizationManager.GetText("Coupon.TitleExtra"), YSIAPManager.Instance.m_iapItemInfoList[m_itemIdx].IAPItemBaseAmount, YSIAPManager.Instance.m_iapItemInfoList[m_itemIdx].IAPItemExtraAmount);
        }
        else
        {
            m_titleText.text = string.Format(YSLocalizationManager.GetText("Coupon.Title"), YSIAPManager.Instance.m_iapItemInfoList[m_itemIdx].IAPItemBaseAmount);
        }
    }
}
