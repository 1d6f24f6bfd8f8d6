/*
 * Scroll row for one friend upgrade type; its title and description come from localization keys
 * built from the type's enum name, e.g. "FriendUpgrade.<Type>.Title".
 */
using UnityEngine;
using UnityEngine.UI;

public class YSFriendMenuItem : YSMenuItem
{
    public FriendUpgradeTypes m_upgradeType;

    public Text m_titleText;
    public Text m_descText;

    public void OnLevelUpButtonClicked()
    {

    }

    public override void RefreshAll()
    {
        m_titleText.text = YSLocalizationManager.GetText("FriendUpgrade." + m_upgradeType.ToString() + ".Title");
        m_descText.text = YSLocalizationManager.GetText("FriendUpgrade." + m_upgradeType.ToString() + ".Desc");
    }
}
