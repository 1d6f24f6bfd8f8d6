using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 씬 매니저
/// </summary>
public class YSSceneManager : MonoBehaviour
{
    /// <summary>
    /// 씬 전환이 진행중인지 여부
    /// </summary>
    public static bool m_isDuringSceneChange;

    /// <summary>
    /// 현재 씬 매니저
    /// </summary>
    public static YSSceneManager CurrentSceneManager
    {
        get
        {
            // This searches the scene on every access and returns the first YSSceneManager found.
            return FindObjectOfType<YSSceneManager>();
        }
    }
    
    /// <summary>
    /// 최초 초기화
    /// </summary>
    protected void Awake()
    {
        // A newly loaded scene clears the flag set by the previous scene's change.
        m_isDuringSceneChange = false;
    }

    /// <summary>
    /// 시작
    /// </summary>
    protected void Start()
    {
    }

    /// <summary>
    /// 업데이트
    /// </summary>
    protected void Update()
    {
        //AND-Back
        if (Input.GetKeyDown(KeyCode.Escape) && !m_isDuringSceneChange && !YSPopUpPanelManager.Instance.Back())
        {
            // The quit dialog appears only when no change is in progress and Back closed nothing,
            // which includes a top panel that cannot be escaped.
            ShowQuitDialog();
        }
    }

    /// <summary>
    /// 어플리캐이션 종료시
    /// </summary>
    protected void OnApplicationQuit()
    {
    }

    /// <summary>
    /// 게임 종료 확인 팝업 표시
    /// </summary>
    protected virtual void ShowQuitDialog()
    {
        YSDialogPanel.Instance.Open(
           "EXIT",
           YSLocalizationManager.GetText("Dialog.Quit.Content"),
            YSLocalizationManager.GetText("Dialog.Yes"),
            delegate()
            {
                Application.Quit();
            },
            YSLocalizationManager.GetText("Dialog.No"));
    }

    /// <summary>
    /// 이전 씬으로 이동
    /// </summary>
    public void ToPrevScene()
    {
    }

    /// <summary>
    /// 모든 것 갱신
    /// </summary>
	public virtual void RefreshAll()
    {
    }

    /// <summary>
    /// 모든 UI 갱신
    /// </summary>
	public virtual void RefreshAllUI()
    {
    }

    /// <summary>
    /// 씬 전환
    /// </summary>
    /// <param name="sceneCode"></param>
    public void ChangeScene(SceneCodes sceneCode)
    {
        ChangeScene(sceneCode.ToString());
    }

    /// <summary>
    /// 씬 전환
    /// </summary>
    /// <param name="sceneName"></param>
    public void ChangeScene(string sceneName)
    {
        this.StartCoroutine(CoChangeScene(sceneName));
    }
    
    /// <summary>
    /// 씬 전환
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator CoChangeScene(string sceneName)
    {
        if (!m_isDuringSceneChange)
        {
            // The flag stays set until the next scene's Awake, so repeat calls in the meantime are
            // ignored.
            m_isDuringSceneChange = true;

            //씬으로
            SceneManager.LoadScene(sceneName);

            yield return null;
        }
    }
}
