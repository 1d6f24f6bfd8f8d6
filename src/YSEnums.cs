/// <summary>
/// 씬 코드 (씬 이름과 같음)
/// </summary>
public enum SceneCodes
{
    LoadingScene,
    MainScene,
}

/// <summary>
/// 마켓 타입
/// </summary>
public enum MarketTypes
{
    AppStore,
    GooglePlay,
}

/// <summary>
/// 판매 국가 타입
/// </summary>
public enum SalesCountryTypes
{
    Korea,
    Global,
}

/// <summary>
/// 언어 타입
/// </summary>
public enum LanguageTypes
{
    EN,
    KO,
}

public enum SkillTypes
{
    Skill00, Skill01, Skill02, Skill03, Skill04,
    Count,
}

public enum SupporterTypes
{
    Supporter00, Supporter01, Supporter02, Supporter03, Supporter04, Supporter05, Supporter06, Supporter07, Supporter08,
}

public enum TeacherTypes
{
    Teacher00, Teacher01, Teacher02, Teacher03, Teacher04, Teacher05, Teacher06, Teacher07, Teacher08,
}

public enum ChannelTypes
{
    Channel00, Channel01, Channel02, Channel03, Channel04, Channel05, Channel06, Channel07, Channel08,
}

public enum StaffShowTypes
{
    StaffShow00, StaffShow01, StaffShow02, StaffShow03, StaffShow04, StaffShow05, StaffShow06, StaffShow07, StaffShow08,
    Count,
}

public enum GearTypes
{
    Gear00, Gear01, Gear02, Gear03, Gear04, Gear05, Gear06, Gear07, Gear08,
}

public enum StudioTypes
{
    Studio00, Studio01, Studio02, Studio03, Studio04, Studio05, Studio06, Studio07, Studio08,
}

public enum FanMeetingTypes
{
    FanMeeting00, FanMeeting01, FanMeeting02, FanMeeting03, FanMeeting04, FanMeeting05,
}

/// <summary>
/// 부스트 아이템 타입 (Item01, Item03은 초당 수입 아이템)
/// </summary>
public enum ItemTypes
{
    Item00, Item01, Item02, Item03, Item04,
    Count,
}

public enum AchievementTypes
{
    TotalSubscriberCount,
    MoneyPerTap,
    MoneyPerSecond,
    HeroLevel,
    TotalSupportersLevel,
    CollectTeacher,
    CollectChannel,
    CollectStaffShow,
    CollectGear,
    CollectStudio,
}

/// <summary>
/// 업적 체크 방식: 누적하거나, 가장 큰 값을 유지
/// </summary>
public enum AchievementCheckTypes
{
    Accumulate,
    Largest,
}

/// <summary>
/// 스토리 코드
/// </summary>
public enum StoryCodes
{
    Intro,
    HeroLevelUp00, HeroLevelUp01, HeroLevelUp02, HeroLevelUp03, HeroLevelUp04,
    Supporter00_Get, Supporter01_Get, Supporter02_Get, Supporter03_Get, Supporter04_Get, Supporter05_Get, Supporter06_Get, Supporter07_Get, Supporter08_Get,
    Teacher00_Get, Teacher01_Get, Teacher02_Get, Teacher03_Get, Teacher04_Get, Teacher05_Get, Teacher06_Get, Teacher07_Get, Teacher08_Get,
    Channel00_Get, Channel01_Get, Channel02_Get, Channel03_Get, Channel04_Get, Channel05_Get, Channel06_Get, Channel07_Get, Channel08_Get,
    StaffShow00_Get, StaffShow01_Get, StaffShow02_Get, StaffShow03_Get, StaffShow04_Get, StaffShow05_Get, StaffShow06_Get, StaffShow07_Get, StaffShow08_Get,
    Gear00_Get, Gear01_Get, Gear02_Get, Gear03_Get, Gear04_Get, Gear05_Get, Gear06_Get, Gear07_Get, Gear08_Get,
    FanMeeting00_Get, FanMeeting01_Get, FanMeeting02_Get, FanMeeting03_Get, FanMeeting04_Get, FanMeeting05_Get,
}

public enum OffwallType
{
    Offwall00,
}

public enum FriendUpgradeTypes
{
    FriendUpgrade00, FriendUpgrade01, FriendUpgrade02, FriendUpgrade03,
}
