using UnityEngine;

/// <summary>
/// 팝업 패널 매니저
/// </summary>
public class YSPopUpPanelManager : MonoBehaviour
{
    public static YSPopUpPanelManager Instance;

    /// <summary>
    /// 팝업 패널 스택
    /// </summary>
    protected YSStack m_panelStack = new YSStack();

    /// <summary>
    /// 패널 스택 카운트
    /// </summary>
    public int PanelStackCount
    {
        get
        {
            return this.m_panelStack.Count;
        }
    }

    /// <summary>
    /// 최초 초기화
    /// </summary>
    protected void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 시작
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// 업데이트
    /// </summary>
    private void Update()
    {
        //AND-Back
        if (Input.GetKeyDown(KeyCode.B))
        {
            // The B key runs the same back action as a touch on back.
            this.Back();
        }
    }

    /// <summary>
    /// 리셋
    /// </summary>
    public void Reset()
    {
        this.m_panelStack.Clear();
    }

    /// <summary>
    /// 팝업 패널 열기 처리
    /// </summary>
    public void OnOpenPopUpPanel(YSPopUpPanel panel)
    {
        m_panelStack.Push(panel, true);
    }

    /// <summary>
    /// 팝업 패널 닫기 처리
    /// </summary>
    public void OnClosePopUpPanel()
    {
        if (this.m_panelStack.Count > 0)
        {
            m_panelStack.Pop();
        }
    }

    /// <summary>
    /// 뒤로 가기
    /// </summary>
    public bool Back()
    {
        YSPopUpPanel currentPanel = null;

        //확인
        if (this.m_panelStack.Count > 0)
        {
            // Only the top panel is considered; a top panel that cannot be escaped makes Back
            // return false.
            currentPanel = (YSPopUpPanel)m_panelStack.Peek();
            //탈출 가능할 경우 해당 팝업 닫기
            if (currentPanel.IsEscapable)
            {
                currentPanel.Close();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 모든 종류의 팝업 닫기
    /// </summary>
	public void CloseAllPopUpPanels()
	{
		// The loop ends only when the stack is empty, so each Close call must take its panel off
		// the stack.
		while (true)
		{
			//패널이 없을 경우
			if (this.m_panelStack.Count <= 0)
			{
				break;
			}
			else
			{
				YSPopUpPanel popUpPanel = (YSPopUpPanel)this.m_panelStack.Peek();
				popUpPanel.Close();
			}
		}
	}
}
