/*
 * Runs one shared pop-up dialog in three layouts: confirm with cancel, cancel with a second
 * action, or a single OK. Each opening call opens the base panel, fills in the title and body,
 * sets the button captions, shows only that layout's buttons and swaps in new callbacks. Each
 * click handler runs its callback, if one is set, and then closes the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class YSDialogPanel : YSPopUpPanel
{
    /// <summary>
    /// Points at whichever panel ran Awake last; other code reaches the dialog through it.
    /// </summary>
    public static YSDialogPanel Instance;
    [SerializeField] private Text m_titleText;
    [SerializeField] private Text m_contentText;
    [SerializeField] private Button m_confirmButton;
    [SerializeField] private Button m_cancelButton;
    [SerializeField] private Text m_confirmText;
    [SerializeField] private Text m_cancelText;
    [SerializeField] private Button m_okButton;
    [SerializeField] private Button m_doubleButton;
    [SerializeField] private Text m_doubleText;
    [SerializeField] private Text m_okText;

    /// <summary>
    /// Each open call clears these, so a callback from an earlier layout never fires on a later
    /// one.
    /// </summary>
    private Action OnConfirm;
    private Action OnCancel;
    private Action OnOk;
    private Action OnDouble;

    protected new void Awake()
    {
        // The base Awake is hidden by new, so it is called here explicitly before the instance is
        // registered.
        base.Awake();
        Instance = this;
    }

    public void Open(string title, string content, string confirmMsg, Action confirmMethod, string cancelMsg, Action cancelMethod = null)
    {
        base.Open();
        m_titleText.text = title;
        m_contentText.text = content;
        m_confirmText.text = confirmMsg;
        m_cancelText.text = cancelMsg;
        m_okText.text = string.Empty;
        m_doubleText.text = string.Empty;

        m_confirmButton.gameObject.SetActive(true);
        m_cancelButton.gameObject.SetActive(true);
        m_okButton.gameObject.SetActive(false);
        m_doubleButton.gameObject.SetActive(false);

        // A null cancelMethod leaves OnCancel null after this reset, so Cancel then only closes
        // the panel.
        OnConfirm = null;
        OnCancel = null;
        OnOk = null;
        OnDouble = null;
        OnConfirm = confirmMethod;
        if (cancelMethod != null)
        {
            OnCancel = cancelMethod;
        }
    }

    public void OpenWithDouble(string title, string content, string cancelMsg, Action cancelMethod, string doubleMsg, Action doubleMethod)
    {
        base.Open();
        m_titleText.text = title;
        m_contentText.text = content;
        m_confirmText.text = string.Empty;
        m_cancelText.text = cancelMsg;
        m_okText.text = string.Empty;
        m_doubleText.text = doubleMsg;

        m_confirmButton.gameObject.SetActive(false);
        m_cancelButton.gameObject.SetActive(true);
        m_okButton.gameObject.SetActive(false);
        m_doubleButton.gameObject.SetActive(true);

        OnConfirm = null;
        OnOk = null;
        OnDouble = null;
        OnCancel = cancelMethod;
        OnDouble = doubleMethod;
    }


    /// <summary>
    /// This overload is chosen over the confirm overload by argument count; if okMethod is omitted,
    /// the OK button only closes the panel.
    /// </summary>
    public void Open(string title, string content, string okMsg, Action okMethod = null)
    {
        base.Open();
        m_titleText.text = title;
        m_contentText.text = content;
        m_confirmText.text = string.Empty;
        m_cancelText.text = string.Empty;
        m_okText.text = okMsg;
        m_doubleText.text = string.Empty;

        m_confirmButton.gameObject.SetActive(false);
        m_cancelButton.gameObject.SetActive(false);
        m_okButton.gameObject.SetActive(true);
        m_doubleButton.gameObject.SetActive(false);

        OnConfirm = null;
        OnCancel = null;
        OnOk = null;
        OnDouble = null;
        OnOk = okMethod;
    }

    public void OnConfirmButtonClicked()
    {
        // The callback runs before Close, while the panel is still open.
        if (null != OnConfirm) OnConfirm();
        Close();
    }

    public void OnCancelButtonClicked()
    {
        if (null != OnCancel) OnCancel();
        Close();
    }

    public void OnOkButtonClicked()
    {
        if (null != OnOk) OnOk();
        Close();
    }

    public void OnDoubleButtonClicked()
    {
        if (null != OnDouble) OnDouble();
        Close();
    }
}
