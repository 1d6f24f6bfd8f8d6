/// <summary>
/// One row in the teacher shop, with no unlock gating, so the lock icon is always hidden.
/// SetTeacherInfo must run first, because it caches the info and picks the icon by enum index.
/// RefreshAll shows the level plus one, with the level-up price and earnings from m_info for the
/// current level, once the teacher is bought; otherwise it shows m_unlockPrice. Update calls
/// Refresh every frame, which enables buttons only when they are affordable. Buying deducts the
/// unlock price, marks the teacher bought, refreshes the panel and the scene, plays the effect, and
/// opens the story named type+"_Get", which must exist in StoryCodes.
/// </summary>
public class YSTeacherMenuItem : YSMenuItem
{
    public UnityEngine.UI.Image m_icon, m_lockIcon;
    public UnityEngine.UI.Text m_titleText;
    public UnityEngine.UI.Button m_buyButton, m_levelUpButton;
    public UnityEngine.UI.Text m_priceText, m_earningText;
    public UnityEngine.AudioClip m_successFx;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite[] m_iconSpriteList;

    private TeacherTypes m_teacherType;
    private YSTeacherInfo m_info;

    private void Start()
    {
    }

    private void Update()
    {
        Refresh();
    }

    public void SetTeacherInfo(TeacherTypes teacherType)
    {
        m_teacherType = teacherType;
        m_info = YSTeacherDataManager.GetTeacherInfo(m_teacherType);
        m_icon.sprite = m_iconSpriteList[(int)m_teacherType];
    }

    public void OnBuyButtonClicked()
    {
        if (YSPlayerData.m_money >= m_info.m_unlockPrice)
        {
            YSPlayerData.ReduceMoney(m_info.m_unlockPrice);
            YSPlayerData.BuyTeacher(m_teacherType);
            YSTeacherMenuPanel.Instance.RefreshAll();
            YSMainSceneManager.Instance.RefreshTeachers();

            YSSoundManager.Instance.PlayFx(m_successFx);

            YSStoryDetailPanel.Instance.Open((StoryCodes)System.Enum.Parse(typeof(StoryCodes), m_teacherType.ToString() + "_Get"), YSLocalizationManager.GetText("Teacher." + m_teacherType.ToString() + ".Name"));
        }
    }

    public void OnLevelUpButtonClicked()
    {
        long price = m_info.GetLevelUpPrice(YSPlayerData.GetTeacherLevel(m_teacherType));

        if (YSPlayerData.m_money >= price)
        {
            YSPlayerData.ReduceMoney(price);
            YSPlayerData.LevelUpTeacher(m_teacherType);
            YSTeacherMenuPanel.Instance.RefreshAll();
            YSMainSceneManager.Instance.RefreshTeachers();

            YSSoundManager.Instance.PlayFx(m_successFx);
        }
    }

    public override void RefreshAll()
    {
        m_titleText.text = YSLocalizationManager.GetText("Teacher." + m_teacherType.ToString() + ".Name");
        m_lockIcon.enabled = false;

        if (YSPlayerData.IsTeacherBought(m_teacherType))
        {
            m_titleText.text += " Lv." + (YSPlayerData.GetTeacherLevel(m_teacherType) + 1).ToString();

            m_buyButton.gameObject.SetActive(false);
            m_levelUpButton.gameObject.SetActive(true);
            m_priceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString(m_info.GetLevelUpPrice(YSPlayerData.GetTeacherLevel(m_teacherType)));
            m_earningText.text = YSLocalizationManager.GetText("Common.EarningPerSec") + " : " + YSGlobal.GetMoneyString(m_info.GetEarningPerSec(YSPlayerData.GetTeacherLevel(m_teacherType)));

            m_boughtFrame.enabled = true;
            m_availableFrame.enabled = false;
        }
        else
        {
            m_buyButton.gameObject.SetActive(true);
            m_levelUpButton.gameObject.SetActive(false);
            m_priceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString(m_info.m_unlockPrice);
            m_earningText.text = string.Empty;

            m_boughtFrame.enabled = false;
            m_availableFrame.enabled = true;
        }
    }

    public void Refresh()
    {
        if (YSPlayerData.IsTeacherBought(m_teacherType))
        {
            if (YSPlayerData.m_money >= m_info.GetLevelUpPrice(YSPlayerData.GetTeacherLevel(m_teacherType)))
            {
                m_levelUpButton.interactable = true;
            }
            else
            {
                m_levelUpButton.interactable = false;
            }
        }
        else
        {
            if (YSPlayerData.m_money >= m_info.m_unlockPrice)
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
