/*
 * One skill row in the skill list. It shows title and description, an unlock button and price
 * while the skill is locked, and a level and upgrade price once it is unlocked. Update calls
 * RefreshAll every frame, so the row follows player data without external calls. SetSkillInfo must
 * run first, since m_info is read by the refresh and by both buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSSkillMenuItem : YSMenuItem
{
	public Text m_titleText;
	public Text m_descText;
	public Text m_levelText;
	public Button m_unlockButton;
	public Button m_upgradeButton;
	public Text m_unlockPriceText;
	public Text m_upgradePriceText;

	private SkillTypes m_skillType;
	private YSSkillInfo m_info;

	#region Base
	void Update()
	{
		// Full refresh each frame, including two localized lookups.
		RefreshAll();
	}
	#endregion
	
	#region Public
	public void SetSkillInfo(SkillTypes passiveType)
	{
        m_skillType = passiveType;
		m_info = YSHeroDataManager.GetHeroPassiveInfo(m_skillType);
	}
	#endregion

	#region ClickEvent
	public void OnUnlockButtonClicked()
	{
        // A purchase happens only when money covers the price; otherwise the click does nothing.
        if (YSPlayerData.m_money >= m_info.m_unlockPrice)
		{
			YSPlayerData.ReduceMoney(m_info.m_unlockPrice);
            YSPlayerData.UnlockSkill(m_skillType);

			RefreshAll();
		}
	}

	public void OnLevelUpButtonClicked()
	{
        // The price depends on the current stored level, read before LevelUpSkill changes it.
        long price = m_info.GetNextLevelUpPrice(YSPlayerData.GetSkillLevel(m_skillType));

        if (YSPlayerData.m_money >= price)
		{
			YSPlayerData.ReduceMoney(price);
            YSPlayerData.LevelUpSkill(m_skillType);

			RefreshAll();
		}
	}
	#endregion

	public override void RefreshAll()
	{
        m_titleText.text = YSLocalizationManager.GetText("Skill." + m_skillType.ToString() + ".Title");
        m_descText.text = YSLocalizationManager.GetText("Skill." + m_skillType.ToString() + ".Desc");

        if (YSPlayerData.IsSkillUnlocked(m_skillType))
		{
			m_unlockButton.gameObject.SetActive(false);
			m_upgradeButton.gameObject.SetActive(true);
            // The stored level counts from zero, so level 0 shows as Lv.1.
            m_levelText.text = "Lv." + (YSPlayerData.GetSkillLevel(m_skillType) + 1);
            m_upgradePriceText.text = m_info.GetNextLevelUpPrice(YSPlayerData.GetSkillLevel(m_skillType)).ToString();
			
			// The bought frame stays off in both states; only an unlocked skill shows the
			// available frame.
			m_boughtFrame.enabled = false;
			m_availableFrame.enabled = true;
		}
		else
		{			
			m_unlockButton.gameObject.SetActive(true);
			m_upgradeButton.gameObject.SetActive(false);
			m_levelText.text = string.Empty;
			m_unlockPriceText.text = m_info.m_unlockPrice.ToString();

			m_boughtFrame.enabled = false;
			m_availableFrame.enabled = false;
		}
	}
}
