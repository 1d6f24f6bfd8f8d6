using System;
using UnityEngine;

using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class YSMainSceneManager : YSSceneManager
{
    /// <summary>
    /// 인스턴스
    /// </summary>
    public static YSMainSceneManager Instance;

    /// <summary>
    /// 후원자 리스트(탭수 기본 보상 관련)
    /// </summary>
    public GameObject[] m_supporterList;

    /// <summary>
    /// 강사진 리스트
    /// </summary>
    public GameObject[] m_teacherList;

    /// <summary>
    /// 건물 리스트
    /// </summary>
    public GameObject[] m_buildingList;



    /// <summary>
    /// 남은 예능 방송 시간
    /// </summary>
    private float m_remainEarningTime;

    /// <summary>
    /// 남은 아이템 시간 리스트 - UI 산출용
    /// </summary>
    private float[] m_remainItemTimeList = new float[(int)ItemTypes.Count];

    /// <summary>
    /// 남은 아이템 시간 리스트 - 임시 산출용
    /// </summary>
    private float[] m_remainItemTimeListSub = new float[(int)ItemTypes.Count];

    /// <summary>
    /// 탭 당 추가 보너스율
    /// </summary>
	[Header("NGUI 한글 폰트 용도 - 원본은 10.0f, 탭당 돈 증가율")]
    public float m_additionalTapBonusRate;

    /// <summary>
    /// 아이템 사용으로 추가된 탭당 보너스율
    /// </summary>
	[Header("NGUI 한글 폰트 용도 - 원본은 0.0f, 아이템에 의한 탭당 골드 추가 보너스")]
    public float m_itemAdditionalBonusRatePerTap;

    /// <summary>
    /// 아이템 사용으로 추가된 초당 보너스율
    /// </summary>
	[Header("NGUI 한글 폰트 용도 - 원본은 0.0f, 아이템에 의한 초당 골드 추가 보너스")]
    public float m_itemAdditionalBonusRatePerSec;



    /// <summary>
    /// BGM
    /// </summary>
    public AudioClip m_bgm;

    /// <summary>
    /// 탭 효과음
    /// </summary>
    public AudioClip m_tapFx;

    /// <summary>
    /// 구독자 획득 효과음
    /// </summary>
    public AudioClip m_subscriberGetFx;

    /// <summary>
    /// 탭 이펙트 프리팹
    /// </summary>
    public GameObject m_tapEffectPrefab;

    /// <summary>
    /// 탭 시 구독자 획득 탭 카운트
    /// </summary>
    public int m_tapCountForSubscriber;

    /// <summary>
    /// 탭 이펙트 위치 트랜스폼
    /// </summary>
    public Transform m_tapEffectPointTransform;

    /// <summary>
    /// 아이템 사용 효과음
    /// </summary>
    public AudioClip m_itemUseFx;




    public float[] RemainItemTimeList
    {
        get
        {
            return this.m_remainItemTimeList;
        }
    }

    /// <summary>
    /// 최초 초기화
    /// </summary>
    protected new void Awake()
    {
        base.Awake();

        Instance = this;

        // With multitouch on, each finger's Began phase in Update counts as its own tap.
        Input.multiTouchEnabled = true;
    }

    /// <summary>
    /// 시작
    /// </summary>
    protected new void Start()
    {
        base.Start();

        YSSoundManager.Instance.PlayBGM(m_bgm);

        if (PlayerPrefs.HasKey("equipped_residence_type"))
        {
            YSStudioManager.Instance.SetResidence((StudioTypes)PlayerPrefs.GetInt("equipped_residence_type"));
        }
        
        // These totals are calculated before RefreshAll so the first refresh shows the calculated
        // values.
        YSPlayerData.CalculateSupporters();
        YSPlayerData.CalculateResidences();
        YSPlayerData.CalculateTeachers();

        YSPlayerData.CalculateTapBonusRate();
        
        this.RefreshAll();
        
        // First Intro
        if (!PlayerPrefs.HasKey("AleadyPrologue"))
        {
            // The flag is written right after opening, so the intro shows only once even if the
            // player leaves it early.
            YSStoryDetailPanel.Instance.Open(StoryCodes.Intro, "인트로");
            PlayerPrefs.SetString("AleadyPrologue", "Y");
        }

        YSGAManager.Instance.LogScreen("Main");
        YSGAManager.Instance.LogEvent("Main", "Start", string.Empty, 0);
    }
    
    /// <summary>
    /// 탭 이펙트 표시
    /// </summary>
    private void ShowTapEffect()
    {
        Instantiate(this.m_tapEffectPrefab, this.m_tapEffectPointTransform.position, Quaternion.identity);
    }

    /// <summary>
    /// 탭 처리
    /// </summary>
    private void Tap()
    {
        // Every tap adds to the counter, and one subscriber is granted when it reaches the game
        // manager threshold, after which the counter restarts at 0.
        ++this.m_tapCountForSubscriber;

        if (this.m_tapCountForSubscriber >= YSGameManager.Instance.m_tapCountForGetSubscriber)
        {
            YSPlayerData.m_totalSubscriberCount += 1;
            YSMainMenuPanel.Instance.RefreshBadge();
            YSSoundManager.Instance.PlayFx(this.m_subscriberGetFx);

            YSPlayerData.CheckAchievement(AchievementTypes.TotalSubscriberCount, YSPlayerData.m_totalSubscriberCount);

            YSSocialManager.Instance.ReportProgress(YSPlayerData.m_totalSubscriberCount);

            this.m_tapCountForSubscriber = 0;
        }

        YSMainMenuPanel.Instance.RefreshSubscriberGauge();

        //돈 증가
        long addedMoney = (long)(YSHero.Instance.GetMoneyPerTap() * Instance.m_additionalTapBonusRate);

        if (this.m_itemAdditionalBonusRatePerTap > 0)
        {
            // Example: 50 per tap × bonus 10 = 500, and with both tap items active (10 + 100 =
            // 110) the result is 55,000. With no item active the multiplier is 0 and this step is
            // skipped.
            addedMoney = (long)(addedMoney * this.m_itemAdditionalBonusRatePerTap);
        }

        //상점에서 검색하지 않고 바로 데이터 추가
        YSPlayerData.AddMoney(addedMoney);
        YSMainMenuPanel.Instance.RefreshAll();
        YSMainMenuPanel.Instance.ShowTapEarningText("+" + addedMoney.ToString());
        
        
        // Money is credited on every tap, but the effect and sound play only when pointer 0 is not
        // over a UI element.
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            ShowTapEffect();
            YSSoundManager.Instance.PlayFx(this.m_tapFx);
        }
    }
    
    /// <summary>
    /// 업데이트
    /// </summary>
    protected new void Update()
    {
        base.Update();

        //모든 터치를 검색한다.
        for (int i = 0; i < Input.touchCount; i++)
        {
            //처음 터치시
            if (Input.touches[i].phase == TouchPhase.Began)
            {
                Tap();
            }
        }

        // The Space key counts as one tap, the same as a touch.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Tap();
        }


        //오토 타이핑
        m_remainEarningTime -= Time.deltaTime;
        if (m_remainEarningTime <= 0.0f)
        {
            // Every 0.5 s this credits one GetTotalEarningPerSec amount, checks achievements, and
            // saves.
            m_remainEarningTime = 0.5f;

            //초당 돈 증가
            long addedMoney = this.GetTotalEarningPerSec();

            if (m_itemAdditionalBonusRatePerSec > 0.0f)
            {
                addedMoney = (long)(addedMoney * this.m_itemAdditionalBonusRatePerSec);
            }

            //상점에서 검색하지 않고 바로 데이터 추가
            YSPlayerData.AddMoney(addedMoney);
            YSMainMenuPanel.Instance.RefreshAll();
            YSPlayerData.CheckAchievement(AchievementTypes.MoneyPerTap, YSHero.Instance.GetMoneyPerTap());
            YSPlayerData.CheckAchievement(AchievementTypes.MoneyPerSecond, this.GetTotalEarningPerSec());

            YSPlayerData.Save();
        }

        // Refresh item adding rate setting
        m_itemAdditionalBonusRatePerTap = 0.0f;
        // The item multipliers are rebuilt each frame from the active timers below. Taps from
        // touches earlier in this frame used the previous frame's values.
        m_itemAdditionalBonusRatePerSec = 0.0f;

        // 모든 타임 값을 차감한다.
        for (int i = 0; i < this.m_remainItemTimeList.Length; i++)
        {
            // Timers keep falling below zero; any value of zero or less counts as inactive.
            this.m_remainItemTimeList[i] -= Time.deltaTime;
        }

        // 탭 10배
        if (this.m_remainItemTimeList[0] > 0.0f)
        {
            // Item timers are indexed by position: 0 = tap ×10, 1 = per second ×10, 2 = tap ×100,
            // 3 = per second ×100, 4 = auto tap. Active items of the same kind add together.
            m_itemAdditionalBonusRatePerTap += 10;
        }

        // 초당 10배
        if (this.m_remainItemTimeList[1] > 0.0f)
        {
            m_itemAdditionalBonusRatePerSec += 10;
        }

        // 탭 100배
        if (this.m_remainItemTimeList[2] > 0.0f)
        {
            m_itemAdditionalBonusRatePerTap += 100;
        }

        // 초당 100배
        if (this.m_remainItemTimeList[3] > 0.0f)
        {
            m_itemAdditionalBonusRatePerSec += 100;
        }

        // 매니저의 자동 터치
        if (this.m_remainItemTimeList[4] > 0.0f)
        {
            int index = 4;
            this.m_remainItemTimeListSub[index] -= Time.deltaTime;
            if (this.m_remainItemTimeListSub[index] <= 0.0f)
            {
				// Auto tap interval is 1 / m_effectRate; for example, a rate of 5 gives one tap
				// every 0.2 s. The sub timer starts at 0, so the first auto tap comes right away.
				this.m_remainItemTimeListSub[index] = 1.0f / YSItemDataManager.GetItemInfo((ItemTypes)index).m_effectRate;
				Tap();
            }
        }
    }

    /// <summary>
    /// 모든 것 갱신
    /// </summary>
    public override void RefreshAll()
    {
        this.RefreshAllUI();
        this.RefreshResidence();
        this.RefreshSupporters();
        this.RefreshTeachers();
        this.RefreshChannels();
        this.RefreshCars();
    }

    /// <summary>
    /// 모든 UI 갱싱
    /// </summary>
    public override void RefreshAllUI()
    {
        YSMainMenuPanel.Instance.RefreshAll();
        YSMainMenuPanel.Instance.RefreshSubscriberGauge();
        YSStudioMenuPanel.Instance.RefreshAll();
        YSSupporterMenuPanel.Instance.RefreshAll();
        YSTeacherMenuPanel.Instance.RefreshAll();
        YSChannelMenuPanel.Instance.RefreshAll();
        YSGearMenuPanel.Instance.RefreshAll();
        YSInventoryMenuPanel.Instance.RefreshAll();
        YSFanMeetingMenuPanel.Instance.RefreshAll();
    }

    /// <summary>
    /// 후원자 갱신
    /// </summary>
    public void RefreshSupporters()
    {
        //모든 후원자 비활성화
        for (int i = 0; i < 9; i++)
        {
            //산 후원자만 보여준다.
            if (YSPlayerData.IsSupporterBought((SupporterTypes)i))
            {
                // m_supporterList must hold at least 9 entries, one per bought flag checked here.
                this.m_supporterList[i].gameObject.SetActive(true);
            }
            else
            {
                this.m_supporterList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 강사진 갱신
    /// </summary>
    public void RefreshTeachers()
    {
        //모든 강사 비활성화
        for (int i = 0; i < 9; i++)
        {
            //산 강사만 보여준다.
            if (YSPlayerData.IsTeacherBought((TeacherTypes)i) == true)
            {
                // m_teacherList must hold at least 9 entries.
                this.m_teacherList[i].SetActive(true);
            }
            else
            {
                this.m_teacherList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 채널 갱신
    /// </summary>
    public void RefreshChannels()
    {
        //모든 채널 비활성화
        for (int i = 0; i < 9; i++)
        {
            //산 채널만 보여준다.
            if (YSPlayerData.IsChannelBought((ChannelTypes)i))
            {
                // m_buildingList must hold at least 9 entries, one per channel.
                this.m_buildingList[i].SetActive(true);
            }
            else
            {
                this.m_buildingList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 차량 갱신
    /// </summary>
    public void RefreshCars()
    {
    }

    public void RefreshResidence()
    {
    }

    /// <summary>
    /// 방송 갱신
    /// </summary>
    public void RefreshStaffShows()
    {
    }

    /// <summary>
    /// 초당 돈 획득량 반환
    /// </summary>
    /// <returns></returns>
    public long GetTotalEarningPerSec()
    {
        long retEarningPerSec = 0;
        
        //후원자
        retEarningPerSec += YSPlayerData.GetTotalSupportersEarningPerSec();

        //거주지
        retEarningPerSec += YSPlayerData.GetTotalResidencesEarningPerSec();

        //강사진
        retEarningPerSec += YSPlayerData.GetTotalTeachersEarningPerSec();

        return retEarningPerSec;
    }
    /// <summary>
    /// 아이템 사용
    /// </summary>
    /// <param name="itemType"></param>
    public bool UseItem(ItemTypes itemType)
    {
        //자동 수익 스탭이 없을 경우 실패
        if (itemType == ItemTypes.Item01 || itemType == ItemTypes.Item03)
        {
            // Item01 and Item03 cannot be used while per second earnings are zero or less.
            if (0 >= this.GetTotalEarningPerSec())
            {
                return false;
            }
        }

        //남은 시간이 0초 이하다.
        if (this.m_remainItemTimeList[(int)itemType] <= 0.0f && YSPlayerData.m_mana >= YSItemDataManager.GetItemInfo(itemType).m_price)
        {
            // 마나를 아이템 구입 가격 만큼 없애자.
            YSPlayerData.ReduceMana(YSItemDataManager.GetItemInfo(itemType).m_price);
            
            //숫자 세팅
            this.m_remainItemTimeList[(int)itemType] = YSItemDataManager.GetItemInfo(itemType).m_effectTime;

            YSSoundManager.Instance.PlayFx(this.m_itemUseFx);

            this.RefreshAllUI();

            return true;
        }

        return false;
    }

    protected void OnApplicationQuit()
    {
        // The quit time is stored under the same key that the resume branch reads for offline
        // earnings.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("PauseTime", DateTime.Now.Ticks);
    }

    //앱 일시 정지, 재개 처리( true = background , false = foreground )
    protected void OnApplicationPause(bool status)
    {
        if(status)
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetLong("PauseTime", DateTime.Now.Ticks);
        }
        else
        {
            ObscuredLong pauseTime = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong("PauseTime", 0);            
            // With no stored time the value is 0 and no offline income is granted.
            if(pauseTime > 0)
            {                
                //최대 3시간
                TimeSpan idleTimeSpan = DateTime.Now - new System.DateTime(pauseTime);
                // Example: 20 per second away for 1 hour gives 72,000. The cap of 3 hours (10,800
                // s) limits it to 216,000.
                long tempIdleMoney = (long)(this.GetTotalEarningPerSec() * idleTimeSpan.TotalSeconds);

                if(tempIdleMoney > this.GetTotalEarningPerSec() * (60 * 60 * 3))
                {
                    tempIdleMoney = this.GetTotalEarningPerSec() * (60 * 60 * 3); 
                }

                //상점에서 검색하지 않고 바로 데이터 추가
                YSPlayerData.AddMoney(tempIdleMoney);

                YSPlayerData.Save();

                // The dialog shows only after more than 30 s away with more than 100 earned, but
                // the money is added in every case.
                if(idleTimeSpan.TotalSeconds > 30 && tempIdleMoney > 100)
                {                 
                    YSDialogPanel.Instance.Open("부재 중 수입", string.Format("스탭들이 {0}를 벌어놓았습니다", YSGlobal.GetMoneyString(tempIdleMoney)), "확인");
                }
            }
        }
    }
}
