using UnityEngine;
using Nas;

/// <summary>
/// offwall 매니져
/// </summary>
public class YSOffwallManager : MonoBehaviour
{
	/// <summary>
	/// 인스턴스
	/// </summary>
    public static YSOffwallManager Instance;

	/// <summary>
	/// handerNameNAS
	/// </summary>
	public string handerNameNAS;

	/// <summary>
	/// appKeyNAS
	/// </summary>
	public string appKeyNAS;

	/// <summary>
	/// 테스트 모드 여부
	/// </summary>
    public bool testMode;

	/// <summary>
	/// 유저아이디
	/// </summary>
    private string userID;

	/// <summary>
	/// 초기화 여부
	/// </summary>
	private bool isInit;

	/// <summary>
	/// ui 오픈 여부
	/// </summary>
    private bool isOpen;
	
	/// <summary>
	/// NAS 아이템 아이디
	/// </summary>
	private string NASItemID = "832";

    /// <summary>
    /// 인스턴스 초기화
    /// </summary>
    void Awake()
    {
        Instance = this;
        isInit = false;
        // This clears the open flag so the first NASOpen call is not blocked.
        closeUI();

    }

	/// <summary>
	/// 초기화
	/// </summary>
    void Start()
    {       
        // The device unique identifier serves as the plugin user ID, both for init and for opening
        // the wall.
        userID = SystemInfo.deviceUniqueIdentifier;
		Nas.Plugin.Instance.init(testMode, userID, handerNameNAS);
        // Set only after init, so pause callbacks before Start do nothing.
        isInit = true;
    }
    
	/// <summary>
	/// 앱 정지 처리(재개 처리)
	/// </summary>
	/// <param name="status">앱 실행 상태</param>
	void OnApplicationPause(bool status) {
		if(!isInit)
            return;

		if (status)
		{
		}else{            
            // On each resume this queries points, which starts the point query, purchase, and mana
            // grant chain.
            NASReward_Start();
        }
    }

	/// <summary>
	/// ui 클로즈 처리
	/// </summary>
	public void closeUI()
    {
        isOpen = false;
    }

	/// <summary>
	/// ui 오픈
	/// </summary>
    public void NASOpen()
    {
        // This blocks a second open until OnNASWallClose calls closeUI.
        if (isOpen)
            return;
        Nas.Plugin.Instance.open(userID);

        isOpen = true;
    }
		
	/// <summary>
	/// 보상 시작 처리 함수: 재접속시 getUserPoint() 함수 호출. 사용자의 포인트 현황을 조회 성공 후 EventHandler의 onUserPointSuccess api 함수 호출.
	/// </summary>
	public void NASReward_Start()
	{
		Nas.Plugin.Instance.getUserPoint();
	}

	/// <summary>
	/// 포인트 사용 함수 
	/// </summary>
	/// <param name="_rewardValue">리워드 값.</param>
	public void NASReward_UsePoint(int _rewardValue)
	{
        if (_rewardValue <= 0)
            return;

        // The purchase count equals the reward value, so all queried points are spent in one call.
        Nas.Plugin.Instance.purchaseItem(NASItemID, _rewardValue);
	}

	/// <summary>
	/// 포인트 사용 성공 시 실행 처리 함수
	/// </summary>
	/// <param name="_rewardValue">리워드 값.</param>
	public void NASReward_Success(int _rewardValue){
        if (_rewardValue <= 0)
            return;

        // Each purchased unit gives one mana.
        YSPlayerData.AddMana(_rewardValue);
        
        if (YSDialogPanel.Instance)
            YSDialogPanel.Instance.Open(
		        YSLocalizationManager.GetText("Dialog.OffwallRewared.Title"),
		        string.Format(YSLocalizationManager.GetText("Dialog.OffwallRewared.Content"), _rewardValue),
		        YSLocalizationManager.GetText("Dialog.OK"), null
	        );
    }
}
