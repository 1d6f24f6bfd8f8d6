/*
 * Row for one consumable item paid for with mana. SetItemInfo stores the type, fetches its
 * YSItemInfo, sets the icon and fills the texts. Update calls Refresh each frame to disable the
 * use button while the item's effect is still running or while the player lacks the mana.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSItemMenuItem : YSMenuItem {
	public Image m_icon;
	public Text m_titleText;
	public Text m_descText;
	public Button m_useButton;
    public Text m_useButtonText;

    [SerializeField]
	public Sprite[] m_iconSpriteList;

	ItemTypes m_itemType;
	YSItemInfo m_info;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        Refresh();
    }

	public void SetItemInfo(ItemTypes itemType)
	{
		m_itemType = itemType;
		m_info = YSItemDataManager.GetItemInfo(m_itemType);

		// Icon index is the enum value, so the sprite list needs an entry for every item type.
		m_icon.sprite = m_iconSpriteList[(int)m_itemType];
        RefreshAll();
    }

	public void OnUseButtonClicked()
	{
		YSMainSceneManager.Instance.UseItem(m_itemType);
        RefreshAll();
    }

	public override void RefreshAll()
	{
        m_titleText.text = YSLocalizationManager.GetText("Item." + m_itemType.ToString() + ".Name");
        // The description format gets the effect time as {0} and the effect rate as {1}; the use
        // button format below gets the price as {0}.
        m_descText.text = string.Format(YSLocalizationManager.GetText("Item." + m_itemType.ToString() + ".Desc"), YSItemDataManager.GetItemInfo(m_itemType).m_effectTime, YSItemDataManager.GetItemInfo(m_itemType).m_effectRate);
        m_useButtonText.text = string.Format(YSLocalizationManager.GetText("Item.Use"), YSItemDataManager.GetItemInfo(m_itemType).m_price);
    }

    void Refresh()
    {
        // A positive remaining time in YSMainSceneManager.RemainItemTimeList means the effect is
        // active, so reuse is blocked even with enough mana.
        if ((YSMainSceneManager.Instance.RemainItemTimeList[(int)m_itemType] > 0.0f))
        {
            m_useButton.interactable = false;
        }
        else if (YSPlayerData.m_mana >= YSItemDataManager.GetItemInfo(m_itemType).m_price)
        {
            m_useButton.interactable = true;
        }
        else
        {
            m_useButton.interactable = false;
        }
    }


}
