/*
 * Holds the player's game state in static fields (money, mana, levels of skills, supporters and
 * teachers, purchase times of channels, staff shows, gear and studios, and achievement progress)
 * and stores it in key/value prefs. Load reads each saved key back into these fields and Save
 * writes them out, using one key per slot built from a zero-padded index. Buy, level-up and sell
 * methods change the dictionaries and then call the Calculate methods, which refill the per-slot
 * earning arrays and the main scene's tap bonus multiplier. Load must run before Save or any
 * achievement method, because the two achievement lists start empty and only Load fills them.
 */
using UnityEngine;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so one copy of this state is shared by all callers and nothing is tied
/// to an instance.
/// </summary>
public class YSPlayerData
{
    // -----------------------------------------------
    // Const
    // -----------------------------------------------
    public const long MaxMoney = 9000000000000000000;
    
	// -----------------------------------------------
    // Filed
    // -----------------------------------------------
    public static ObscuredLong m_money;
    /// <summary>
    /// Mana is the currency that achievement rewards pay into through AddMana.
    /// </summary>
    public static ObscuredInt m_mana;
	/// <summary>
	/// A key present in this dictionary means the skill is unlocked, and its value is the level,
	/// starting at 0 when unlocked.
	/// </summary>
	public static Dictionary<SkillTypes, int> m_skillLevelDict = new Dictionary<SkillTypes, int>();
	/// <summary>
	/// Presence of a key means the supporter is bought, and its value is the level, starting at 0
	/// on purchase; slots 0 to 8 are the ones saved, loaded and summed.
	/// </summary>
	public static Dictionary<SupporterTypes, int> m_supporterLevelDict = new Dictionary<SupporterTypes, int>();
    /// <summary>
    /// Same layout as the supporter dictionary: presence means bought, and the value is the level
    /// starting at 0.
    /// </summary>
    public static Dictionary<TeacherTypes, int> m_teacherLevelDict = new Dictionary<TeacherTypes, int>();
    /// <summary>
    /// The value is the local time of purchase from DateTime.Now; Save stores it as Ticks and Load
    /// rebuilds it from those ticks.
    /// </summary>
    public static Dictionary<ChannelTypes, System.DateTime> m_channelBoughtDict = new Dictionary<ChannelTypes, System.DateTime>();
    public static Dictionary<StaffShowTypes, System.DateTime> m_staffShowBoughtDict = new Dictionary<StaffShowTypes, System.DateTime>();
    public static Dictionary<GearTypes, System.DateTime> m_gearBoughtDict = new Dictionary<GearTypes, System.DateTime>();
    public static Dictionary<StudioTypes, System.DateTime> m_residenceBoughtDict = new Dictionary<StudioTypes, System.DateTime>();
	/// <summary>
	/// Saved under "TotalSubscriberCount" and read back by Load.
	/// </summary>
	public static ObscuredInt m_totalSubscriberCount;
	public static int m_heroLevel;
	public static int m_fanMeetingLevel;
	
	protected static ObscuredFloat m_singlePlayHighScore;
	protected static ObscuredInt m_remainLifeCount;
	/// <summary>
	/// Fixed at five elements; the array itself is handed out by OwnedItemCountList.
	/// </summary>
	protected static ObscuredInt[] m_ownedItemCountList = new ObscuredInt[5] ;
	protected static ObscuredInt m_slotUnlockLevel;
    protected static ObscuredInt m_winningCount;
    /// <summary>
    /// Indexed by the integer value of AchievementTypes and holding either a running total or a
    /// best value, depending on the achievement's check type; Load always fills indices 0 to 9.
    /// </summary>
    private static List<ObscuredLong> m_achievedValueList = new List<ObscuredLong>();
    /// <summary>
    /// For each achievement, the index into its LevelInfoList of the next reward to claim; it
    /// reaches LevelInfoList.Count once all rewards are taken.
    /// </summary>
    private static List<int> m_nextAchievementLevelList = new List<int>();
    /// <summary>
    /// Per-slot cache indexed by supporter enum value; CalculateSupporters rewrites all nine
    /// entries, and unbought slots hold 0.
    /// </summary>
    private static long[] m_supporterEarningPerSecList = new long[9];
    /// <summary>
    /// Filled alongside the earning array by CalculateSupporters from each bought supporter's
    /// current level.
    /// </summary>
    private static long[] m_supporterLevelUpPriceList = new long[9];
    /// <summary>
    /// Per-slot earnings of bought studios; CalculateResidences rewrites it, with 0 for unbought
    /// slots.
    /// </summary>
    private static long[] m_residenceEarningPerSecList = new long[9];
    /// <summary>
    /// Per-slot earnings of bought teachers at their current level, rewritten by CalculateTeachers.
    /// </summary>
    private static long[] m_teacherEarningPerSecList = new long[9];
   
	/// <summary>
	/// EquipGear only sets this for gear present in the bought dictionary, but the field is public
	/// and can be assigned directly.
	/// </summary>
	public static GearTypes m_equippedCarType;
    /// <summary>
    /// Persisted with plain PlayerPrefs, unlike the other values; Load reads -1 when no key exists,
    /// giving an enum value outside the saved slots.
    /// </summary>
    public static StudioTypes m_equippedResidenceType;

	public static ObscuredFloat SinglePlayHighScore { get { return m_singlePlayHighScore ; } }
	public static ObscuredInt RemainLifeCount { get { return m_remainLifeCount; } }
	/// <summary>
	/// Returns the array reference itself, so callers can change item counts in place.
	/// </summary>
	public static ObscuredInt[] OwnedItemCountList { get { return m_ownedItemCountList ; } }
	protected static ObscuredInt SlotUnlockLevel { get { return m_slotUnlockLevel ; } }
    public static ObscuredInt WinningCount { get { return m_winningCount; } }
    /// <summary>
    /// Returns the cached array itself; its values are only current after CalculateSupporters has
    /// run since the last change.
    /// </summary>
    public static long[] SupporterEarningPerSecList
    {
        get { return m_supporterEarningPerSecList; }
    }
    public static long[] SupporterLevelUpPriceList
    {
        get { return m_supporterLevelUpPriceList; }
    }            
    public static long[] ResidenceEarningPerSecList
    {
        get { return m_residenceEarningPerSecList; }
    }
    public static long[] TeacherEarningPerSecList
    {
        get { return m_teacherEarningPerSecList; }
    }
    /// <summary>
    /// Public cache values that this class never computes; other code sets and reads them.
    /// </summary>
    public static long m_heroMoneyPerTap = 0L;
    public static long m_heroLevelUpPrice = 0L;
		
	private static long m_tempMoney;
    
	/// <summary>
	/// Writes all persisted state and commits it with one ObscuredPrefs.Save at the end, so the key
	/// writes before it go out together.
	/// </summary>
	public static void Save()
	{
		ObscuredPrefs.SetLong("Money", m_money);
		ObscuredPrefs.SetInt("Mana", m_mana);
		ObscuredPrefs.SetInt("TotalSubscriberCount", m_totalSubscriberCount);
		ObscuredPrefs.SetInt("HeroLevel", m_heroLevel);
        ObscuredPrefs.SetInt("FanMeetingLevel", m_fanMeetingLevel);
        // Stored as the enum's integer value; Load casts it back with the same PlayerPrefs API.
        PlayerPrefs.SetInt("EquippedResidenceType", (int)m_equippedResidenceType);

        // Keys use a two-digit index, so supporter 7 is saved as "supporter_level_07".
        for (int i = 0; i < 9; i++)
        {
            if (m_supporterLevelDict.ContainsKey((SupporterTypes)i))
            {
                ObscuredPrefs.SetInt("supporter_level_" + i.ToString().PadLeft(2, '0'), m_supporterLevelDict[(SupporterTypes)i]);
            }
        }

        // The staff show loop runs to StaffShowTypes.Count instead of a fixed nine, so it covers
        // however many shows the enum defines.
        for (int i = 0; i < (int)StaffShowTypes.Count; i++)
        {
            if (m_staffShowBoughtDict.ContainsKey((StaffShowTypes)i))
            {
                // A DateTime is saved as its tick count, for example new DateTime(t).Ticks == t,
                // which lets Load rebuild it exactly.
                ObscuredPrefs.SetLong("staffshow_bought_time" + i.ToString().PadLeft(2, '0'), m_staffShowBoughtDict[(StaffShowTypes)i].Ticks);
            }
            else
            {
                // Deleting the key of a show that is not owned stops a sold show from coming back
                // on the next Load.
                ObscuredPrefs.DeleteKey("staffshow_bought_time" + i.ToString().PadLeft(2, '0'));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (m_teacherLevelDict.ContainsKey((TeacherTypes)i))
            {
                ObscuredPrefs.SetInt("teacher_level_" + i.ToString().PadLeft(2, '0'), m_teacherLevelDict[(TeacherTypes)i]);
            }
            else
            {
                // Removing the key of a sold teacher keeps Load from restoring it.
                ObscuredPrefs.DeleteKey("teacher_level_" + i.ToString().PadLeft(2, '0'));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (m_channelBoughtDict.ContainsKey((ChannelTypes)i))
            {
                ObscuredPrefs.SetLong("channel_bought_time" + i.ToString().PadLeft(2, '0'), m_channelBoughtDict[(ChannelTypes)i].Ticks);
            }
            else
            {
                ObscuredPrefs.DeleteKey("channel_bought_time" + i.ToString().PadLeft(2, '0'));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (m_gearBoughtDict.ContainsKey((GearTypes)i))
            {
                ObscuredPrefs.SetLong("gear_bought_time" + i.ToString().PadLeft(2, '0'), m_gearBoughtDict[(GearTypes)i].Ticks);
            }
            else
            {
                ObscuredPrefs.DeleteKey("gear_bought_time" + i.ToString().PadLeft(2, '0'));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (m_residenceBoughtDict.ContainsKey((StudioTypes)i))
            {
                ObscuredPrefs.SetLong("studio_bought_time" + i.ToString().PadLeft(2, '0'), m_residenceBoughtDict[(StudioTypes)i].Ticks);
            }
        }

        // Achievement keys use three-digit padding, so index 4 becomes "achieved_value_004"; this
        // loop needs both lists to hold at least ten entries, which only Load provides.
        for (int i = 0; i < 10; i++)
        {
            ObscuredPrefs.SetLong("achieved_value_" + i.ToString().PadLeft(3, '0'), m_achievedValueList[i]);
            ObscuredPrefs.SetInt("next_achievement_level_" + i.ToString().PadLeft(3, '0'), m_nextAchievementLevelList[i]);
        }

		ObscuredPrefs.Save();
    }

	/// <summary>
	/// Clears the supporter dictionary and both achievement lists before refilling them; the other
	/// dictionaries are only overwritten for keys that exist in storage.
	/// </summary>
	public static void Load()
	{
        m_supporterLevelDict.Clear();
        m_achievedValueList.Clear();
        m_nextAchievementLevelList.Clear();

		// GetLong yields 0 when the key is missing, so on a first run the money starts from 0
		// before the check below.
		m_money = ObscuredPrefs.GetLong("Money");

		// A missing "Money" key marks a fresh save, and the starting money from the game manager
		// is added once.
		if (ObscuredPrefs.HasKey("Money") == false)
		{
			m_money += YSGameManager.Instance.InitialMoney;
		}

		m_mana = ObscuredPrefs.GetInt("Mana");
		m_totalSubscriberCount = ObscuredPrefs.GetInt("TotalSubscriberCount");
		m_heroLevel = ObscuredPrefs.GetInt("HeroLevel");
		m_fanMeetingLevel = ObscuredPrefs.GetInt("FanMeetingLevel");
        // The default -1 is used when no residence has ever been equipped.
        m_equippedResidenceType = (StudioTypes)PlayerPrefs.GetInt("EquippedResidenceType", -1);

        // Only slots with a saved key are restored, so a supporter without a key stays unbought.
        for (int i = 0; i < 9; i++)
        {
            if (ObscuredPrefs.HasKey("supporter_level_" + i.ToString().PadLeft(2, '0')))
            {
                m_supporterLevelDict[(SupporterTypes)i] = ObscuredPrefs.GetInt("supporter_level_" + i.ToString().PadLeft(2, '0'));
            }
        }

        for (int i = 0; i < (int)StaffShowTypes.Count; i++)
        {
            if (ObscuredPrefs.HasKey("staffshow_bought_time" + i.ToString().PadLeft(2, '0')))
            {
                // Rebuilds the purchase time from the stored tick count written by Save.
                m_staffShowBoughtDict[(StaffShowTypes)i] = new System.DateTime(ObscuredPrefs.GetLong("staffshow_bought_time" + i.ToString().PadLeft(2, '0')));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (ObscuredPrefs.HasKey("teacher_level_" + i.ToString().PadLeft(2, '0')))
            {
                m_teacherLevelDict[(TeacherTypes)i] = ObscuredPrefs.GetInt("teacher_level_" + i.ToString().PadLeft(2, '0'));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (ObscuredPrefs.HasKey("channel_bought_time" + i.ToString().PadLeft(2, '0')))
            {
                m_channelBoughtDict[(ChannelTypes)i] = new System.DateTime(ObscuredPrefs.GetLong("channel_bought_time" + i.ToString().PadLeft(2, '0')));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (ObscuredPrefs.HasKey("gear_bought_time" + i.ToString().PadLeft(2, '0')))
            {
                m_gearBoughtDict[(GearTypes)i] = new System.DateTime(ObscuredPrefs.GetLong("gear_bought_time" + i.ToString().PadLeft(2, '0')));
            }
        }

        for (int i = 0; i < 9; i++)
        {
            if (ObscuredPrefs.HasKey("studio_bought_time" + i.ToString().PadLeft(2, '0')))
            {
                m_residenceBoughtDict[(StudioTypes)i] = new System.DateTime(ObscuredPrefs.GetLong("studio_bought_time" + i.ToString().PadLeft(2, '0')));
            }
        }

        // Always appends exactly ten entries, using 0 for missing keys, so indices 0 to 9 are
        // valid in both lists after Load.
        for (int i = 0; i < 10; i++)
        {
            m_achievedValueList.Add(ObscuredPrefs.GetLong("achieved_value_" + i.ToString().PadLeft(3, '0'), 0));
            m_nextAchievementLevelList.Add(ObscuredPrefs.GetInt("next_achievement_level_" + i.ToString().PadLeft(3, '0'), 0));
        }
    }

	// 최고 점수 기록 되었다면 true
	public static bool CheckAndRegisterSinglePlayHighScore(float score)
	{
		// Only a strictly higher score replaces the record, so a tie returns false.
		if (m_singlePlayHighScore < score)
		{
			// Assigning the float stores it back into the obscured field, replacing the previous
			// record.
			m_singlePlayHighScore = score ;
			return true;
		}

		return false ;
	}

	/// <summary>
	/// Negative amounts are ignored, so this method can never lower the balance.
	/// </summary>
	public static void AddMoney(long money)
	{
		if(money < 0)
			return ;

		// Long addition wraps on overflow under default unchecked arithmetic, which the check
		// below relies on.
		m_money += money;

		// A wrapped result turns negative, e.g. adding 10 to long.MaxValue - 5, and is then pinned
		// to MaxMoney instead.
		if (m_money < 0)
		{
			m_money = MaxMoney;
		}
    }

	/// <summary>
	/// Subtracts without checking the balance, so callers must confirm m_money covers the amount
	/// first or the balance goes below zero.
	/// </summary>
	public static void ReduceMoney(long money)
	{
		m_money -= money;
    }
    
    /// <summary>
    /// Adds without any bounds; achievement rewards reach mana through this method.
    /// </summary>
    public static void AddMana(int mana)
    {
        m_mana += mana;		
    }

    /// <summary>
    /// No balance check is made, so callers must verify the player has enough mana.
    /// </summary>
    public static void ReduceMana(int mana)
    {
        m_mana -= mana;
    }

    public static bool IsSkillUnlocked(SkillTypes passiveType)
    {
        if (m_skillLevelDict.ContainsKey(passiveType) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false when the skill is already unlocked, leaving its level unchanged; otherwise it
    /// starts at level 0.
    /// </summary>
    public static bool UnlockSkill(SkillTypes passiveType)
    {
        if (m_skillLevelDict.ContainsKey(passiveType) == true)
        {
            return false;
        }

        m_skillLevelDict.Add(passiveType, 0);
        return true;
    }

    /// <summary>
    /// Returns -1 for a locked skill, which callers can tell apart from a freshly unlocked level 0.
    /// </summary>
    public static int GetSkillLevel(SkillTypes passiveType)
    {
        if (m_skillLevelDict.ContainsKey(passiveType) == true)
        {
            return m_skillLevelDict[passiveType];
        }

        return -1;
    }

    /// <summary>
    /// Only unlocked skills can level up; a locked skill returns false and is not added.
    /// </summary>
    public static bool LevelUpSkill(SkillTypes passiveType)
    {
        if (m_skillLevelDict.ContainsKey(passiveType) == true)
        {
            m_skillLevelDict[passiveType]++;
            return true;
        }

        return false;

    }
    public static bool LevelUpSpaceship()
    {
        m_fanMeetingLevel++;
        return false;
    }

    public static bool IsSupporterBought(SupporterTypes supporterType)
    {
        if (m_supporterLevelDict.ContainsKey(supporterType) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false for a supporter already bought; otherwise it adds level 0 before
    /// recalculating, because both Calculate methods read the dictionary.
    /// </summary>
    public static bool BuySupporter(SupporterTypes supporterType)
    {
        if (m_supporterLevelDict.ContainsKey(supporterType) == true)
        {
            return false;
        }

        m_supporterLevelDict.Add(supporterType, 0);
        YSPlayerData.CalculateSupporters();
        // Recomputing the tap bonus matters because a supporter at or above the break level adds
        // to the multiplier.
        YSPlayerData.CalculateTapBonusRate();

        // Logs an analytics event with a category, an action and the supporter's localized name.
        YSGAManager.Instance.LogEvent("스탭", "구매", YSLocalizationManager.GetText("Supporter." + supporterType.ToString() + ".Name"));
        return true;
    }

    public static bool LevelUpSupporter(SupporterTypes supporterType)
    {
        if (m_supporterLevelDict.ContainsKey(supporterType) == true)
        {
            // The level changes first so that the earning, price and level-break bonus below are
            // computed from the new level.
            m_supporterLevelDict[supporterType]++;
            YSPlayerData.CalculateSupporters();
            YSPlayerData.CalculateTapBonusRate();

            // The new level is passed as the event value.
            YSGAManager.Instance.LogEvent("스탭", "레벨업", YSLocalizationManager.GetText("Supporter." + supporterType.ToString() + ".Name"), m_supporterLevelDict[supporterType]);
            return true;
        }

        return false;

    }

    /// <summary>
    /// Returns -1 for an unbought supporter and 0 for a newly bought one.
    /// </summary>
    public static int GetSupporterLevel(SupporterTypes supporterType)
    {
        if (m_supporterLevelDict.ContainsKey(supporterType) == true)
        {
            return m_supporterLevelDict[supporterType];
        }

        return -1;
    }

    /// <summary>
    /// Sums levels of slots 0 to 8; unbought supporters add nothing, so two supporters at levels 3
    /// and 5 give 8.
    /// </summary>
    public static int GetTotalSupportersLevel()
    {
        int totalLevel = 0;

        for (int i = 0; i < 9; i++)
        {
            if (m_supporterLevelDict.ContainsKey((SupporterTypes)i) == true)
            {
                totalLevel += m_supporterLevelDict[(SupporterTypes)i];
            }
        }

        return totalLevel;
    }

	/// <summary>
	/// Counts teachers in slots 0 to 8 by calling IsTeacherBought for each.
	/// </summary>
	public static int GetTeacherBoughtCount()
	{
		int boughtCount = 0;

		for (int i = 0; i < 9; i++)
		{
			if (IsTeacherBought((TeacherTypes)i))
			{
                boughtCount++;			
			}
		}

		return boughtCount;
	}

    /// <summary>
    /// Teachers only affect per-second earnings, so unlike supporters no tap bonus recalculation
    /// follows a purchase.
    /// </summary>
    public static bool BuyTeacher(TeacherTypes teacherType)
    {
        if (m_teacherLevelDict.ContainsKey(teacherType) == true)
        {
            return false;
        }

        m_teacherLevelDict.Add(teacherType, 0);
        CalculateTeachers();

        // Passes the current total of bought teachers, not 1, so a best-value achievement records
        // the collection size.
        CheckAchievement(AchievementTypes.CollectTeacher, GetTeacherBoughtCount());

        YSGAManager.Instance.LogEvent("스타유튜버", "구매", YSLocalizationManager.GetText("Teacher." + teacherType.ToString() + ".Name"));
        return true;
    }

    public static bool IsTeacherBought(TeacherTypes teacherType)
    {
        if (m_teacherLevelDict.ContainsKey(teacherType) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false for an unbought teacher; otherwise the level rises and earnings are
    /// recomputed.
    /// </summary>
    public static bool LevelUpTeacher(TeacherTypes teacherType)
    {
        if (m_teacherLevelDict.ContainsKey(teacherType) == true)
        {
            m_teacherLevelDict[teacherType]++;
            CalculateTeachers();
            YSGAManager.Instance.LogEvent("스타유튜버", "레벨업", YSLocalizationManager.GetText("Teacher." + teacherType.ToString() + ".Name"), m_teacherLevelDict[teacherType]);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns -1 when the teacher is not bought.
    /// </summary>
    public static int GetTeacherLevel(TeacherTypes teacherType)
    {
        if (m_teacherLevelDict.ContainsKey(teacherType) == true)
        {
            return m_teacherLevelDict[teacherType];
        }

        return -1;
    }


    /// <summary>
    /// Removing a key that is absent does nothing, but the recalculation and the log event still
    /// run.
    /// </summary>
    public static void SellTeacher(TeacherTypes teacherType)
    {
        m_teacherLevelDict.Remove(teacherType);
        YSPlayerData.CalculateTeachers();
        YSGAManager.Instance.LogEvent("스타유튜버", "판매", YSLocalizationManager.GetText("Teacher." + teacherType.ToString() + ".Name"));
    }

    /// <summary>
    /// Counts every staff show up to StaffShowTypes.Count that is present in the bought dictionary.
    /// </summary>
    public static int GetStaffShowBoughtCount()
    {
        int boughtCount = 0;

        for (int i = 0; i < (int)StaffShowTypes.Count; i++)
        {
            if (IsStaffShowBought((StaffShowTypes)i))
            {
                boughtCount++;
            }
        }

        return boughtCount;
    }

    /// <summary>
    /// An unbought show reports the current time, so any elapsed time measured from it comes out
    /// near zero.
    /// </summary>
    public static System.DateTime GetStaffShowBoughtTime(StaffShowTypes giftType)
    {
        if (m_staffShowBoughtDict.ContainsKey(giftType) == true)
        {
            return m_staffShowBoughtDict[giftType];
        }

        return System.DateTime.Now;
    }

    /// <summary>
    /// Stamps the purchase with the local current time; a repeat purchase returns false and keeps
    /// the first time.
    /// </summary>
    public static bool BuyStaffShow(StaffShowTypes giftType)
    {
        if (m_staffShowBoughtDict.ContainsKey(giftType) == true)
        {
            return false;
        }

        m_staffShowBoughtDict.Add(giftType, System.DateTime.Now);
        // Each bought show adds its rate to the staff show part of the tap bonus.
        YSPlayerData.CalculateTapBonusRate();

        // Passes the number of owned shows after this purchase.
        CheckAchievement(AchievementTypes.CollectStaffShow, GetStaffShowBoughtCount());

        YSGAManager.Instance.LogEvent("스탭컨텐츠", "구매", YSLocalizationManager.GetText("StaffShow." + giftType.ToString() + ".Name"));
        return true;
    }

    public static bool IsStaffShowBought(StaffShowTypes giftType)
    {
        if (m_staffShowBoughtDict.ContainsKey(giftType) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Recomputes the tap bonus so the sold show's rate is dropped right away.
    /// </summary>
    public static void SellStaffShow(StaffShowTypes giftType)
    {
        m_staffShowBoughtDict.Remove(giftType);
        YSPlayerData.CalculateTapBonusRate();

        YSGAManager.Instance.LogEvent("스탭컨텐츠", "판매", YSLocalizationManager.GetText("StaffShow." + giftType.ToString() + ".Name"));
    }

    public static int GetChannelBoughtCount()
    {
        int boughtCount = 0;

        for (int i = 0; i < 9; i++)
        {
            if (IsChannelBought((ChannelTypes)i))
            {
                boughtCount++;
            }
        }

        return boughtCount;
    }

    /// <summary>
    /// Returns the current time for an unbought channel, as GetStaffShowBoughtTime does for shows.
    /// </summary>
    public static System.DateTime GetChannelBoughtTime(ChannelTypes channelType)
    {
        if (m_channelBoughtDict.ContainsKey(channelType) == true)
        {
            return m_channelBoughtDict[channelType];
        }

        return System.DateTime.Now;
    }

    public static bool BuyChannel(ChannelTypes channelType)
    {
        if (m_channelBoughtDict.ContainsKey(channelType) == true)
        {
            return false;
        }

        // Channels feed the tap bonus and the building earnings, so the tap bonus is refreshed at
        // once.
        m_channelBoughtDict.Add(channelType, System.DateTime.Now);
        YSPlayerData.CalculateTapBonusRate();

        CheckAchievement(AchievementTypes.CollectChannel, GetChannelBoughtCount());

        YSGAManager.Instance.LogEvent("방송채널", "구매", YSLocalizationManager.GetText("Channel." + channelType.ToString() + ".Name"));
        return true;
    }

    public static bool IsChannelBought(ChannelTypes channelType)
    {
        if (m_channelBoughtDict.ContainsKey(channelType) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Removing the channel drops both its tap bonus share and its GetTotalBuildingEarningPerSec
    /// share.
    /// </summary>
    public static void SellChannel(ChannelTypes channelType)
    {
        m_channelBoughtDict.Remove(channelType);
        YSPlayerData.CalculateTapBonusRate();

        YSGAManager.Instance.LogEvent("방송채널", "판매", YSLocalizationManager.GetText("Channel." + channelType.ToString() + ".Name"));
    }

    /// <summary>
    /// Counts bought gear in slots 0 to 8 through IsGearBought.
    /// </summary>
    public static int GetCarBoughtCount()
    {
        int boughtCount = 0;

        for (int i = 0; i < 9; i++)
        {
            if (IsGearBought((GearTypes)i))
            {
                boughtCount++;
            }
        }

        return boughtCount;
    }

    /// <summary>
    /// Gear earnings are computed on request by GetTotalCarEarningPerSec, so no cached array needs
    /// updating after purchase.
    /// </summary>
    public static bool BuyGear(GearTypes gearType)
    {
        if (m_gearBoughtDict.ContainsKey(gearType) == true)
        {
            return false;
        }

        m_gearBoughtDict.Add(gearType, System.DateTime.Now);

        CheckAchievement(AchievementTypes.CollectGear, GetCarBoughtCount());

        YSGAManager.Instance.LogEvent("방송장비", "구매", YSLocalizationManager.GetText("Car." + gearType.ToString() + ".Name"));
        return true;
    }

    public static bool IsGearBought(GearTypes gearType)
    {
        if (m_gearBoughtDict.ContainsKey(gearType) == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// An unbought gear item reports the current time.
    /// </summary>
    public static System.DateTime GetGearBoughtTime(GearTypes gearType)
    {
        if (m_gearBoughtDict.ContainsKey(gearType) == true)
        {
            return m_gearBoughtDict[gearType];
        }

        return System.DateTime.Now;
    }

    /// <summary>
    /// Selling does not clear m_equippedCarType, so the equipped value may still name the sold
    /// gear.
    /// </summary>
    public static void SellGear(GearTypes gearType)
    {
        m_gearBoughtDict.Remove(gearType);

        YSGAManager.Instance.LogEvent("방송장비", "판매", YSLocalizationManager.GetText("Gear." + gearType.ToString() + ".Name"));
    }

    /// <summary>
    /// Ignores gear that is not bought, leaving the current selection as is.
    /// </summary>
    public static void EquipGear(GearTypes gearType)
    {
        if (m_gearBoughtDict.ContainsKey(gearType) == true)
        {
            m_equippedCarType = gearType;
        }
    }

    /// <summary>
    /// Counts studios in slots 0 to 8 through IsResidenceBought.
    /// </summary>
    public static int GetResidenceBoughtCount()
    {
        int boughtCount = 0;

        for (int i = 0; i < 9; i++)
        {
            if (IsResidenceBought((StudioTypes)i))
            {
			          boughtCount++;
            }
        }

        return boughtCount;
    }

    /// <summary>
    /// Studios feed both their own per-second earnings and the tap bonus, so both are recalculated
    /// after the purchase is recorded.
    /// </summary>
    public static bool BuyResidence(StudioTypes residenceType)
    {
        if (m_residenceBoughtDict.ContainsKey(residenceType) == true)
        {
            return false;
        }

        m_residenceBoughtDict.Add(residenceType, System.DateTime.Now);
        YSPlayerData.CalculateResidences();
        YSPlayerData.CalculateTapBonusRate();

        CheckAchievement(AchievementTypes.CollectStudio, GetResidenceBoughtCount());

        YSGAManager.Instance.LogEvent("스튜디오", "구매", YSLocalizationManager.GetText("Studio." + residenceType.ToString() + ".Name"));
        return true;
    }

    public static bool IsResidenceBought(StudioTypes residenceType)
    {
        if (m_residenceBoughtDict.ContainsKey(residenceType) == true)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Only a bought studio can be equipped; otherwise the selection is unchanged.
    /// </summary>
    public static void EquipResidence(StudioTypes residenceType)
    {
        if (m_residenceBoughtDict.ContainsKey(residenceType) == true)
        {
            m_equippedResidenceType = residenceType;
        }
    }

    /// <summary>
    /// Accumulate achievements add the value to their total, and other check types keep the largest
    /// value seen: with a stored 3 and an input 2, Accumulate gives 5 while the other type keeps 3.
    /// </summary>
    public static void CheckAchievement(AchievementTypes achievementType, long value)
    {
        if (YSAchievementDataManager.GetAchievmentInfo(achievementType).CheckType == AchievementCheckTypes.Accumulate)
        {
            m_achievedValueList[(int)achievementType] += value;
        }
        else
        {
            if (value > m_achievedValueList[(int)achievementType])
            {
                m_achievedValueList[(int)achievementType] = value;
            }
        }
    }

    /// <summary>
    /// Compares progress with the goal of the next unclaimed level; callers should first check
    /// IsAllRewardedAchievement, since once every level is claimed the index equals
    /// LevelInfoList.Count and is out of range.
    /// </summary>
    public static bool IsAchievementRewardable(AchievementTypes achievementType)
    {
        if (m_achievedValueList[(int)achievementType] >= YSAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList[m_nextAchievementLevelList[(int)achievementType]].GoalValue)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True once the next-level index has moved past the last entry in LevelInfoList, so no reward
    /// is left to claim.
    /// </summary>
    public static bool IsAllRewardedAchievement(AchievementTypes achievementType)
    {
        if (m_nextAchievementLevelList[(int)achievementType] >= YSAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList.Count)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Pays the mana reward for the current next level, then advances it by one; reversing these
    /// steps would pay the following level's reward.
    /// </summary>
    public static void RewardAchievement(AchievementTypes achievementType)
    {
        // RewardValue is cast to int before being added to mana.
        YSPlayerData.AddMana((int)YSAchievementDataManager.GetAchievmentInfo(achievementType).LevelInfoList[YSPlayerData.NextAchievementRewardLevel(achievementType)].RewardValue);

        m_nextAchievementLevelList[(int)achievementType]++;
    }

    public static int NextAchievementRewardLevel(AchievementTypes achievementType)
    {
        return m_nextAchievementLevelList[(int)achievementType];
    }

    public static long CurrentAchievedValue(AchievementTypes achievementType)
    {
        return m_achievedValueList[(int)achievementType];
    }

    /// <summary>
    /// Both cached entries are reset to 0 first so that slots of unbought supporters never keep
    /// stale values.
    /// </summary>
    public static void CalculateSupporters()
    {
        for (int i = 0; i < 9; i++)
        {
            m_supporterEarningPerSecList[i] = 0;
            m_supporterLevelUpPriceList[i] = 0;
            if (YSPlayerData.m_supporterLevelDict.ContainsKey((SupporterTypes)i) == true)
            {
                // Earning and level-up price come from the supporter's data at its current level.
                m_supporterEarningPerSecList[i] = YSSupporterDataManager.GetSupporterInfo((SupporterTypes)i).GetEarningPerSec(YSPlayerData.GetSupporterLevel((SupporterTypes)i));
                m_supporterLevelUpPriceList[i] = YSSupporterDataManager.GetSupporterInfo((SupporterTypes)i).GetLevelUpPrice(YSPlayerData.GetSupporterLevel((SupporterTypes)i));
            }
        }
    }

    /// <summary>
    /// A studio's earning does not depend on a level; bought slots take the value from studio data
    /// and the rest get 0.
    /// </summary>
    public static void CalculateResidences()
    {
        for (int i = 0; i < 9; i++)
        {
            if (YSPlayerData.m_residenceBoughtDict.ContainsKey((StudioTypes)i) == true)
            {
                m_residenceEarningPerSecList[i] = YSStudioDataManager.GetStudioInfo((StudioTypes)i).GetEarningPerSec();
            }
            else
            {
                m_residenceEarningPerSecList[i] = 0;
            }
        }
    }

    /// <summary>
    /// Bought teachers take the earning at their current level, and other slots are set to 0.
    /// </summary>
    public static void CalculateTeachers()
    {
        for (int i = 0; i < 9; i++)
        {
            if (YSPlayerData.m_teacherLevelDict.ContainsKey((TeacherTypes)i) == true)
            {
                m_teacherEarningPerSecList[i] = YSTeacherDataManager.GetTeacherInfo((TeacherTypes)i).GetEarningPerSec(YSPlayerData.GetTeacherLevel((TeacherTypes)i));
            }
            else
            {
                m_teacherEarningPerSecList[i] = 0;
            }
        }
    }

    /// <summary>
    /// Builds the main scene's tap multiplier from scratch as a product of three factors: with a
    /// supporter sum of 0.2, staff shows 0.1 and channels 0.5 it becomes 1.2 × 1.1 × 1.5 = 1.98.
    /// </summary>
    public static void CalculateTapBonusRate()
    {
        YSMainSceneManager.Instance.m_additionalTapBonusRate = 1f;
        YSMainSceneManager.Instance.m_additionalTapBonusRate *= 1f + YSPlayerData.GetTotalSupporterLevelBreakBonusRate();
        YSMainSceneManager.Instance.m_additionalTapBonusRate *= 1f + YSPlayerData.GetTotalStaffShowBonusRate();
        YSMainSceneManager.Instance.m_additionalTapBonusRate *= 1f + YSPlayerData.GetTotalBuildingBonusRate();
    }

    /// <summary>
    /// Only supporters whose level has reached the game manager's level-break threshold add their
    /// tap bonus rate; lower-level supporters add nothing.
    /// </summary>
    public static float GetTotalSupporterLevelBreakBonusRate()
    {
        float bonusRate = 0f;

        for (int i = 0; i < 9; i++)
        {
            if (m_supporterLevelDict.ContainsKey((SupporterTypes)i) == true)
            {
                if (GetSupporterLevel((SupporterTypes)i) >= YSGameManager.Instance.m_supporterLevelBreakLevel)
                {
                    bonusRate += YSSupporterDataManager.GetSupporterInfo((SupporterTypes)i).m_additionalTapBonusRate;
                }
            }
        }

        return bonusRate;
    }
    
    /// <summary>
    /// Sums the tap bonus rates of all bought staff shows, with no level condition.
    /// </summary>
    public static float GetTotalStaffShowBonusRate()
    {
        float bonusRate = 0f;

        for (int i = 0; i < (int)StaffShowTypes.Count; i++)
        {
            if (m_staffShowBoughtDict.ContainsKey((StaffShowTypes)i) == true)
            {
                bonusRate += YSStaffShowDataManager.GetStaffShowInfo((StaffShowTypes)i).m_additionalTapBonusRate;
            }
        }

        return bonusRate;
    }

    /// <summary>
    /// Despite the name, this sums the tap bonus rates of bought channels.
    /// </summary>
    public static float GetTotalBuildingBonusRate()
    {
        float bonusRate = 0f;

        for (int i = 0; i < 9; i++)
        {
            if (m_channelBoughtDict.ContainsKey((ChannelTypes)i) == true)
            {
                bonusRate += YSChannelDataManager.GetChannelInfo((ChannelTypes)i).m_additionalTapBonusRate;

            }
        }

        return bonusRate;
    }

    /// <summary>
    /// Reads the cached array, so it is only current after CalculateSupporters has run since the
    /// last change.
    /// </summary>
    public static long GetTotalSupportersEarningPerSec()
    {
        long totalValue = 0L;

        for (int i = 0; i < 9; i++)
        {
            totalValue += m_supporterEarningPerSecList[i];
        }

        return totalValue;
    }

    /// <summary>
    /// Sums the cache kept by CalculateResidences.
    /// </summary>
    public static long GetTotalResidencesEarningPerSec()
    {
        long totalValue = 0L;

        for (int i = 0; i < 9; i++)
        {
            totalValue += m_residenceEarningPerSecList[i];
        }

        return totalValue;
    }

    /// <summary>
    /// Each bought channel earns its price times its per-second rate, cast to long per channel so
    /// any fraction is dropped; a price of 1000 at 0.0155 gives 15.
    /// </summary>
    public static long GetTotalBuildingEarningPerSec()
    {
        long totalValue = 0L;

        for (int i = 0; i < 9; i++)
        {
            if (m_channelBoughtDict.ContainsKey((ChannelTypes)i) == true)
            {
                totalValue += (long)(YSChannelDataManager.GetChannelInfo((ChannelTypes)i).m_price * YSChannelDataManager.GetChannelInfo((ChannelTypes)i).m_valueIncreaseRatePerSec);
            }
        }

        return totalValue;
    }

    /// <summary>
    /// Same price times rate sum as for channels, taken over bought gear.
    /// </summary>
    public static long GetTotalCarEarningPerSec()
    {
        long totalValue = 0L;

        for (int i = 0; i < 9; i++)
        {
            if (m_gearBoughtDict.ContainsKey((GearTypes)i) == true)
            {
                totalValue += (long)(YSGearDataManager.GetGearInfo((GearTypes)i).m_price * YSGearDataManager.GetGearInfo((GearTypes)i).m_valueIncreaseRatePerSec);
            }
        }

        return totalValue;
    }

    /// <summary>
    /// Sums the cache kept by CalculateTeachers.
    /// </summary>
    public static long GetTotalTeachersEarningPerSec()
    {
        long totalValue = 0L;

        for (int i = 0; i < 9; i++)
        {
            totalValue += m_teacherEarningPerSecList[i];
        }

        return totalValue;
    }

    /// <summary>
    /// Clears both prefs stores; the static fields keep their current values until Load runs again.
    /// </summary>
    public static void DeleteAll()
    {
        ObscuredPrefs.DeleteAll();
		PlayerPrefs.DeleteAll();
    }


    public static byte[] Serialize()
    {
        ObscuredFloat rt = 10000;

        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
        writer.Write((float)rt);
        writer.Flush();
        stream.Close();

        return stream.GetBuffer();
    }

    public static void Deserialize(byte[] data)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
        System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
        ObscuredFloat rt = reader.ReadSingle();
        stream.Close();
    }
}
