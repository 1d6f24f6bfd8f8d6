/// <summary>
/// Singleton that turns the saved hero level in YSPlayerData into a cached tap income and level-up
/// price. Reset recomputes both at Start and after each LevelUp, which increments and saves the
/// level. Tap income is 1+2+…+level, so level 4 gives 10 and levels 0 or 1 give 1. The price is
/// m_basePrice grown 5% per level and truncated to long: base 100 at level 2 goes 105, then 110.25,
/// giving 110. While L is held, the hero levels up every frame.
/// </summary>
public class YSHero : UnityEngine.MonoBehaviour
{
    public static YSHero Instance;

    public long m_baseMoneyPerTap;
    public long m_additionalMoneyPerLevel;
    private long m_moneyPerTap;

    private long m_levelUpPrice;
    public long m_basePrice;

    private int tapCountInCurrentStage = 0;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Reset();
    }

    private void Update()
    {
        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.L))
        {
            LevelUp();
            Reset();
            YSHeroMenuPanel.Instance.RefreshAll();
        }
    }

    public void Reset()
    {
        m_moneyPerTap = (long)RecursiveSumMoneyPerTap(YSPlayerData.m_heroLevel);
        m_levelUpPrice = (long)RecursiveSumLevelUpPrice(YSPlayerData.m_heroLevel, m_basePrice);
    }

    public void LevelUp()
    {
        YSPlayerData.m_heroLevel++;
        YSPlayerData.Save();
        Reset();
    }

    public long GetMoneyPerTap()
    {
        return m_moneyPerTap;
    }

    private double RecursiveSumMoneyPerTap(double value)
    {
        if (value <= 1)
        {
            return 1;
        }
        return value + RecursiveSumMoneyPerTap(value - 1);
    }

    public long GetLevelUpPrice()
    {
        return m_levelUpPrice;
    }

    private double RecursiveSumLevelUpPrice(int level, double value)
    {
        if (level == 0)
        {
            return value;
        }
        return RecursiveSumLevelUpPrice(level - 1, value + value * 0.05f);
    }
}
