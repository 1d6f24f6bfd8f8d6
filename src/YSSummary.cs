/// <summary>
/// Clickable summary entry. Awake caches the Button on the same object, which SetInteractable
/// relies on. ShowIcon, ShowName and ShowBonus fill the icon, chosen by index into
/// m_iconSpriteList, and the two texts. A click sends m_callFunctionName upward with m_idx as its
/// argument, so any ancestor component with a method of that name receives the index. If no
/// ancestor has one, the message is dropped silently.
/// </summary>
public class YSSummary : UnityEngine.MonoBehaviour
{
    public int m_idx;
    public UnityEngine.UI.Image m_icon;
    public UnityEngine.UI.Text m_nameText, m_bonusText;
    public string m_callFunctionName;

    public UnityEngine.Sprite[] m_iconSpriteList;

    private UnityEngine.GameObject m_parent;
    private UnityEngine.UI.Button m_button;

    private void Awake()
    {
        m_button = GetComponent<UnityEngine.UI.Button>();
    }

    #region ### Set ###
    public void SetIdx(int idx)
    {
        m_idx = idx;
    }

    public void SetInteractable(bool enable)
    {
        m_button.interactable = enable;
    }

    #region ### Show ###
    public void ShowIcon(int iconIdx)
    {
        m_icon.sprite = m_iconSpriteList[iconIdx];
    }

    public void ShowName(string text)
    {
        m_nameText.text = text;
    }

    public void ShowBonus(string text)
    {
        m_bonusText.text = text;
    }
    #endregion ### Show ###

    /// <summary>
    /// Button Callbacks
    /// </summary>
    public void OnButtonClicked()
    {
        SendMessageUpwards(m_callFunctionName, m_idx, UnityEngine.SendMessageOptions.DontRequireReceiver);
    }
    #endregion ### Set ###
}
