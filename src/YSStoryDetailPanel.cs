/*
 * Pages through a story as images loaded from Resources, one sprite per page, with the OK, skip,
 * previous and next buttons chosen by page count. Open resets to page 0. The previous and next
 * handlers move m_storyPageIdx, reload the sprite and call RefreshAll. Close also stops the
 * panel's audio source.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSStoryDetailPanel : YSPopUpPanel
{
	public static YSStoryDetailPanel Instance;

    public Text m_titleText;
    public Image m_storyImage;
    public Text m_commentText;
    public Button m_skipButton;
    public Button m_prevButton;
    public Button m_nextButton;
	public Button m_okButton;

	[HideInInspector] public StoryCodes m_storyCode;
    [HideInInspector] public int m_storyPageIdx;

	public AudioSource m_audioSource;

    #region Base
    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }
    #endregion

    #region Public
    public void Open(StoryCodes storyCode, string titleText)
    {
        base.Open();

        m_storyCode = storyCode;
        m_storyPageIdx = 0;
        // Page 0 is loaded here, so only later pages go through the prev and next handlers.
        m_storyImage.sprite = LoadPage(storyCode, 0);
        m_titleText.text = titleText;
        
		RefreshAll();
    }

	public void RefreshAll()
    {
		// A single-page story shows only OK. Longer ones show skip, previous and next, with
		// previous disabled on page 0.
		if (YSStoryDataManager.GetStoryInfo(m_storyCode).m_pageCount < 2)
            {
                m_skipButton.gameObject.SetActive(false);
                m_prevButton.gameObject.SetActive(false);
                m_nextButton.gameObject.SetActive(false);
                m_okButton.gameObject.SetActive(true);
            }
            else
            {
                m_skipButton.gameObject.SetActive(true);
                m_prevButton.gameObject.SetActive(true);
                m_nextButton.gameObject.SetActive(true);
                m_okButton.gameObject.SetActive(false);

                if (m_storyPageIdx == 0)
                    m_prevButton.interactable = false;
                else
                    m_prevButton.interactable = true;
            }
    }
    #endregion

    #region ClickEvent
    public void OnSkipButtonClicked()
    {
        Close();
    }

    private Sprite LoadPage(StoryCodes storyCode, int pageIdx)
    {
        // Pages are padded to two digits, so page 3 loads Stories/<code>/03 and page 12 loads
        // Stories/<code>/12.
        return (Sprite)Resources.Load("Stories/" + storyCode.ToString() + "/" + pageIdx.ToString().PadLeft(2, '0'), typeof(Sprite));
    }

    public void OnPrevButtonClicked()
    {
        // At page 0 nothing is loaded, and only the buttons are redrawn.
        if (m_storyPageIdx > 0)
        {
            m_storyPageIdx--;
            m_storyImage.sprite = LoadPage(m_storyCode, m_storyPageIdx);
        }

		RefreshAll();
    }

    public void OnNextButtonClicked()
    {
        m_storyPageIdx++;

        // Moving past the last page closes the panel, so a 3-page story closes when the index goes
        // from 2 to 3; RefreshAll still runs afterward.
        if (m_storyPageIdx >= YSStoryDataManager.m_storyInfoDict[m_storyCode].m_pageCount)
        {
            Close();
        }
        else
        {
            m_storyImage.sprite = LoadPage(m_storyCode, m_storyPageIdx);
        }

        RefreshAll();
    }

	public void OnOKButtonClicked()
	{
        Close();
	}
    #endregion

	public override void Close()
	{
		// Audio stops before the base close hides the panel and notifies the pop-up manager.
		m_audioSource.Stop();

		base.Close();
	}
}
