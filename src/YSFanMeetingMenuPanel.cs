/*
 * Runs the fan meeting popup. It shows a row of meeting buttons gated by the player's fan meeting
 * level, a preview image, and a level-up button priced by YSFanMeetingDataManager. RefreshAll
 * rebuilds the gated buttons and the image at Start and after each purchase. Refresh runs every
 * frame from Update to keep the title, price and level-up button in step with the player's money.
 * A purchase spends money, raises the level through YSPlayerData.LevelUpSpaceship and opens a
 * meeting's story when the new level equals its unlock level.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSFanMeetingMenuPanel : YSPopUpPanel
{
	/// <summary>
	/// Assigned in Awake, so it holds whichever panel awoke last.
	/// </summary>
	public static YSFanMeetingMenuPanel Instance;

	public Text m_powerText;
	public Text m_priceText;
	public Button m_levelUpButton;
	public Button[] m_buttonList;
	public Text[] m_buttonTextList;
    public Image m_image;
    public Sprite[] m_spriteList;
    protected void Awake()
	{
		base.Awake ();
		Instance = this;
	}

    // Use this for initialization
    protected void Start ()
    {
        base.Start();
        RefreshAll();
    }

    protected void Update()
    {
        Refresh();
    }

    public void RefreshAll()
	{
		// Button index i is also the FanMeetingTypes value, so m_buttonTextList and m_spriteList
		// must be at least as long as m_buttonList.
		for (int i = 0; i < m_buttonList.Length; i++)
		{
			if (YSPlayerData.m_fanMeetingLevel >= YSFanMeetingDataManager.GetFanMeetingInfo((FanMeetingTypes)i).m_unlockLevel) 
			{
				m_buttonList [i].interactable = true;
			}
			else
			{
				m_buttonList [i].interactable = false;
			}
			// The label always shows the unlock level, locked or not, e.g. "Lv.5".
			m_buttonTextList [i].text = "Lv." + YSFanMeetingDataManager.GetFanMeetingInfo ((FanMeetingTypes)i).m_unlockLevel.ToString ();
		}
		// Later unlocked entries overwrite earlier ones, so the image ends up as the sprite of the
		// highest-index unlocked meeting; if none is unlocked, the sprite is left as it was.
		for (int i = 0; i < m_buttonList.Length; i++)
		{
            if (YSPlayerData.m_fanMeetingLevel >= YSFanMeetingDataManager.GetFanMeetingInfo((FanMeetingTypes)i).m_unlockLevel)
            {
                m_image.sprite = m_spriteList[i];
            }           
        }
        Refresh();
	}

	public void Refresh()
    {
        // Leveling stays closed until the eighth card of each of the five collections (supporter,
        // staff show, gear, channel, teacher) is bought; until then the labels show fixed text and
        // the button is disabled.
        if (!(YSPlayerData.IsSupporterBought(SupporterTypes.Supporter08) && YSPlayerData.IsStaffShowBought(StaffShowTypes.StaffShow08) && YSPlayerData.IsGearBought(GearTypes.Gear08) && YSPlayerData.IsChannelBought(ChannelTypes.Channel08) && YSPlayerData.IsTeacherBought(TeacherTypes.Teacher08)))
        {
            m_powerText.text = "팬 미팅";
            m_priceText.text = "모든 카드를 획득해야 오픈 할 수 있습니다.";
            m_levelUpButton.interactable = false;
        }
        else
        {
            m_powerText.text = "팬 미팅 Lv." + YSPlayerData.m_fanMeetingLevel.ToString();
            m_priceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString(YSFanMeetingDataManager.GetLevelUpPrice(YSPlayerData.m_fanMeetingLevel));

            // Example: money 1000 against a price of 1200 for the current level disables the
            // button.
            if (YSPlayerData.m_money >= YSFanMeetingDataManager.GetLevelUpPrice(YSPlayerData.m_fanMeetingLevel))
            {
                m_levelUpButton.interactable = true;
            }
            else
            {
                m_levelUpButton.interactable = false;
            }
        }
    }

	public void OnSpaceshipButtonClicked(int idx)
    {
        // Builds "<FanMeetingType>_Get" from the button index and parses it as a StoryCodes value;
        // Enum.Parse throws ArgumentException if no such story code exists.
        YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), ((FanMeetingTypes)idx).ToString() + "_Get"), "팬 미팅");
    }

	public void OnLevelUpButtonClicked()
    {
        // Money is checked again at click time instead of relying on the button state set by
        // Refresh.
        if (YSPlayerData.m_money >= YSFanMeetingDataManager.GetLevelUpPrice(YSPlayerData.m_fanMeetingLevel))
        {
            YSPlayerData.ReduceMoney(YSFanMeetingDataManager.GetLevelUpPrice(YSPlayerData.m_fanMeetingLevel));

            YSPlayerData.LevelUpSpaceship();

            // Checks the first six fan meeting types; break opens at most one story per level-up,
            // even if two types share an unlock level.
            for (int i = 0; i < 6; i++)
            {
                if (YSPlayerData.m_fanMeetingLevel == YSFanMeetingDataManager.GetFanMeetingInfo((FanMeetingTypes)i).m_unlockLevel)
                {
                    YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), ((FanMeetingTypes)i).ToString() + "_Get"), "팬 미팅");
                    break;
                }
            }
            // Runs after the level change so the newly unlocked button and image appear.
            RefreshAll();
        }
    }
}
