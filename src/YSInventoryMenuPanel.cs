/*
 * Collection popup that shows which story entries the player has unlocked. Awake gives each slot
 * of the five summary arrays its index 0 to 8. Open runs RefreshAll, which enables each hero level
 * button whose level in YSGameManager.m_heroStoryShowLevelList has been reached and shows icons
 * for owned supporters, gear, staff shows, channels and teachers. The click handlers turn a slot
 * index into a StoryCodes name and open that story in YSStoryDetailPanel with a localized title.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSInventoryMenuPanel : YSPopUpPanel
{
    public static YSInventoryMenuPanel Instance;
    
    public Button m_introButton;

    public Button[] m_heroLevelButtonList;

    public YSSummary[] m_carSummaryList;
    public YSSummary[] m_supporterSummaryList;
    public YSSummary[] m_giftSummaryList;
    public YSSummary[] m_buildingSummaryList;
	public YSSummary[] m_teacherSummaryList;

    protected void Awake()
    {
        base.Awake();
        Instance = this;


        // Each of the five arrays is indexed 0 to 8 here, so each needs at least nine entries.
        for (int i = 0; i < 9; i++)
        {
            m_supporterSummaryList[i].SetIdx(i);
        }

        for (int i = 0; i < 9; i++)
        {
            m_carSummaryList[i].SetIdx(i);
        }

        for (int i = 0; i < 9; i++)
        {
            m_giftSummaryList[i].SetIdx(i);
        }

        for (int i = 0; i < 9; i++)
        {
            m_buildingSummaryList[i].SetIdx(i);
        }

        for (int i = 0; i < 9; i++)
        {
            m_teacherSummaryList[i].SetIdx(i);
        }

    }

    void Update()
    {
        Refresh();
    }

    public override void Open()
    {
        base.Open();

        RefreshAll();
    }

    public void RefreshAll()
    {
        // m_heroStoryShowLevelList must be at least as long as m_heroLevelButtonList; button i
        // unlocks once the hero level reaches entry i, e.g. entry 10 with level 12 enables it.
        for (int i = 0; i < m_heroLevelButtonList.Length; i++)
        {
            if (YSPlayerData.m_heroLevel >= YSGameManager.Instance.m_heroStoryShowLevelList[i])
            {
                m_heroLevelButtonList[i].interactable = true;
            }
            else
            {
                m_heroLevelButtonList[i].interactable = false;
            }
        }


        for (int i = 0; i < 9; i++)
        {
            // Owned slots get their icon and become clickable; unowned slots are only made
            // non-interactable.
            if (YSPlayerData.IsSupporterBought((SupporterTypes)i))
            {
                m_supporterSummaryList[i].ShowIcon(i);
                m_supporterSummaryList[i].SetInteractable(true);
            }
            else
            {
                m_supporterSummaryList[i].SetInteractable(false);
            }

        }

        for (int i = 0; i < 9; i++)
        {
            if (YSPlayerData.IsGearBought((GearTypes)i))
            {
                m_carSummaryList[i].ShowIcon(i);
                m_carSummaryList[i].SetInteractable(true);
            }
            else
            {
                m_carSummaryList[i].SetInteractable(false);
            }
        }

        // This loop runs to StaffShowTypes.Count rather than the fixed 9 used for the other
        // categories.
        for (int i = 0; i < (int)StaffShowTypes.Count; i++)
        {
            if (YSPlayerData.IsStaffShowBought((StaffShowTypes)i))
            {
                m_giftSummaryList[i].ShowIcon(i);
                m_giftSummaryList[i].SetInteractable(true);
            }
            else
            {
                m_giftSummaryList[i].SetInteractable(false);
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (YSPlayerData.IsChannelBought((ChannelTypes)i))
            {
                m_buildingSummaryList[i].ShowIcon(i);
                m_buildingSummaryList[i].SetInteractable(true);
            }
            else
            {
                m_buildingSummaryList[i].SetInteractable(false);
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (YSPlayerData.IsTeacherBought((TeacherTypes)i))
            {
                m_teacherSummaryList[i].ShowIcon(i);
                m_teacherSummaryList[i].SetInteractable(true);
            }
            else
            {
                m_teacherSummaryList[i].SetInteractable(false);
            }
        }
    }

    void Refresh()
    {
    }

    public void OnIntroButtonClicked()
    {
        YSStoryDetailPanel.Instance.Open(StoryCodes.Intro, "인트로");
    }

    public void OnHeroLevelButtonClicked(int idx)
    {
        // The Intro story is opened first, then the level story, with idx padded to two digits,
        // e.g. 7 gives "HeroLevelUp07", the same keys YSHeroMenuPanel opens on level-up.
        YSStoryDetailPanel.Instance.Open(StoryCodes.Intro, "인트로");
        YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), "HeroLevelUp" + idx.ToString().PadLeft(2, '0')), "인트로");
    }

	/// <summary>
	/// Each summary handler builds "&lt;EnumName&gt;_Get" from the slot index and parses it as a
	/// StoryCodes value, which throws ArgumentException if the name is not defined; the title comes
	/// from a localization key with that category's prefix.
	/// </summary>
	public void OnSupporterSummaryButtonClicked(int idx)
	{
		YSStoryDetailPanel.Instance.Open ((StoryCodes)System.Enum.Parse (typeof(StoryCodes), ((SupporterTypes)idx).ToString () + "_Get"), YSLocalizationManager.GetText ("Supporter." + ((SupporterTypes)idx).ToString () + ".Name"));
	}

	public void OnGiftSummaryButtonClicked(int idx)
	{
		YSStoryDetailPanel.Instance.Open ((StoryCodes)System.Enum.Parse (typeof(StoryCodes), ((StaffShowTypes)idx).ToString () + "_Get"), YSLocalizationManager.GetText ("Gift." + ((StaffShowTypes)idx).ToString () + ".Name"));
	}

	public void OnCarSummaryButtonClicked(int idx)
	{
		YSStoryDetailPanel.Instance.Open ((StoryCodes)System.Enum.Parse (typeof(StoryCodes), ((GearTypes)idx).ToString () + "_Get"), YSLocalizationManager.GetText ("Car." + ((GearTypes)idx).ToString () + ".Name"));
	}

	public void OnBuildingSummaryButtonClicked(int idx)
	{
		YSStoryDetailPanel.Instance.Open ((StoryCodes)System.Enum.Parse (typeof(StoryCodes), ((ChannelTypes)idx).ToString () + "_Get"), YSLocalizationManager.GetText ("Building." + ((ChannelTypes)idx).ToString () + ".Name"));
	}

	public void OnTeacherSummaryButtonClicked(int idx)
	{
		YSStoryDetailPanel.Instance.Open ((StoryCodes)System.Enum.Parse (typeof(StoryCodes), ((TeacherTypes)idx).ToString () + "_Get"), YSLocalizationManager.GetText ("Teacher." + ((TeacherTypes)idx).ToString () + ".Name"));
	}
}
