/// <summary>
/// One row in the studio shop. SetStudioInfo must run before any refresh or click, because it
/// stores the type, caches its info and picks the icon by enum index. RefreshAll shows a lock and
/// the required hero level (m_unlockLevel plus one) until YSPlayerData.m_heroLevel reaches
/// m_unlockLevel. After that it shows either the price with a buy button, or the earnings with an
/// equip button that is disabled for the equipped studio. Update calls Refresh every frame, which
/// enables the buy button only when an unbought studio is affordable. Buying deducts the price,
/// marks the studio bought and equipped, then refreshes the studio, the panel and the main scene.
/// </summary>
public class YSStudioMenuItem : YSMenuItem
{
    public UnityEngine.UI.Image m_icon;
    public UnityEngine.UI.Image m_lockIcon;
    public UnityEngine.UI.Text m_titleText;
    public UnityEngine.UI.Button m_buyButton, m_equipButton;
    public UnityEngine.UI.Text m_buyPriceText, m_earningText;
    public UnityEngine.AudioClip m_successFx;
    [UnityEngine.SerializeField]
    public UnityEngine.Sprite[] m_iconSpriteList;

    private StudioTypes m_studioType;
    private YSStudioInfo m_info;

    private void Start()
    {
    }

    private void Update()
    {
        Refresh();
    }

    public void SetStudioInfo(StudioTypes residenceType)
    {
        m_studioType = residenceType;
        m_info = YSStudioDataManager.GetStudioInfo(m_studioType);
        m_icon.sprite = m_iconSpriteList[(int)residenceType];
    }

    public void OnBuyButtonClicked()
    {
        if (YSPlayerData.m_money >= m_info.m_buyPrice)
        {
            YSPlayerData.ReduceMoney((long)m_info.m_buyPrice);
            YSPlayerData.BuyResidence(m_studioType);
            YSPlayerData.EquipResidence(m_studioType);

            YSStudioManager.Instance.SetResidence(m_studioType);
            YSStudioMenuPanel.Instance.RefreshAll();
            YSMainSceneManager.Instance.RefreshResidence();

            YSSoundManager.Instance.PlayFx(m_successFx);
        }
    }

    public void OnEquipButtonClicked()
    {
        YSPlayerData.EquipResidence(m_studioType);

        YSStudioManager.Instance.SetResidence(m_studioType);
        YSPlayerData.Save();
        YSStudioMenuPanel.Instance.RefreshAll();
        YSMainSceneManager.Instance.RefreshResidence();

        YSSoundManager.Instance.PlayFx(m_successFx);
    }

    override public void RefreshAll()
    {
        if (YSPlayerData.m_heroLevel >= YSStudioDataManager.GetStudioInfo(m_studioType).m_unlockLevel)
        {
            m_titleText.text = YSLocalizationManager.GetText("Studio." + m_studioType.ToString() + ".Name");
            m_lockIcon.enabled = false;

            if (YSPlayerData.IsResidenceBought(m_studioType))
            {
                m_earningText.text = YSLocalizationManager.GetText("Common.EarningPerSec") + " : " + YSGlobal.GetMoneyString(YSStudioDataManager.GetStudioInfo(m_studioType).GetEarningPerSec());
                m_buyPriceText.text = string.Empty;
                m_buyButton.gameObject.SetActive(false);
                m_equipButton.gameObject.SetActive(true);

                if (m_studioType == YSPlayerData.m_equippedResidenceType)
                {
                    m_equipButton.interactable = false;
                }
                else
                {
                    m_equipButton.interactable = true;
                }

                m_boughtFrame.enabled = true;
                m_availableFrame.enabled = false;
            }
            else
            {
                m_earningText.text = string.Empty;
                m_buyPriceText.text = YSLocalizationManager.GetText("Common.Price") + " : " + YSGlobal.GetMoneyString((long)YSStudioDataManager.GetStudioInfo(m_studioType).m_buyPrice);
                m_buyButton.gameObject.SetActive(true);
                m_equipButton.gameObject.SetActive(false);

                m_boughtFrame.enabled = false;
                m_availableFrame.enabled = true;
            }
        }
        else
        {
            m_lockIcon.enabled = true;
            m_titleText.text = string.Format(YSLocalizationManager.GetText("Common.NeedHeroLevelForUnlock"), YSStudioDataManager.GetStudioInfo(m_studioType).m_unlockLevel + 1);
            m_earningText.text = string.Empty;
            m_buyPriceText.text = string.Empty;
            m_buyButton.gameObject.SetActive(false);
            m_equipButton.gameObject.SetActive(false);

            m_boughtFrame.enabled = false;
            m_availableFrame.enabled = false;
        }
    }

    public void Refresh()
    {
        if (YSPlayerData.IsResidenceBought(m_studioType))
        {
            return;
        }

        if (YSPlayerData.m_money >= m_info.m_buyPrice)
        {
            m_buyButton.interactable = true;
        }
        else
        {
            m_buyButton.interactable = false;
        }
    }
}
