using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Builds LoadingScene and MainScene in code, as their scene files would: each component on its own
/// object, its UI fields filled with child objects, its buttons wired to their handlers.
/// </summary>
public static class SceneBuilder
{
    public const int TipCount = 10;
    public static readonly int[] HeroStoryShowLevels = { 10, 20, 30, 40, 50 };
    public static readonly int[] SubscriberCountForBadges = { 1, 10, 100, 1000, 10000 };

    /// <summary>
    /// The game server's files (stubs/server/), copied beside the host.
    /// </summary>
    public static string ServerFolder = Path.Combine(AppContext.BaseDirectory, "server");

    private const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static void Register()
    {
        EngineHost.RegisterScene(SceneCodes.LoadingScene.ToString(), BuildLoadingScene);
        EngineHost.RegisterScene(SceneCodes.MainScene.ToString(), BuildMainScene);
    }

    private static void BuildLoadingScene()
    {
        AddGameManager();
        Add<YSLoadingSceneManager>();
        Add<YSPlayerManager>();
        Add<YSPopUpPanelManager>();
        AddPopUp<YSDialogPanel>(true);
    }

    private static void BuildMainScene()
    {
        AddGameManager();
        Add<YSPlayerManager>();
        Add<YSSoundManager>();
        Add<YSPopUpPanelManager>();
        Add<YSGAManager>();
        YSIAPManager iapManager = Add<YSIAPManager>(false);
        iapManager.m_iapItemInfoList = new[] { Pack("mana_pack_00", 10, 0, 1100f), Pack("mana_pack_01", 50, 5, 5500f), Pack("mana_pack_02", 100, 20, 11000f) };
        Wire(iapManager);
        Add<YSUnityAdsManager>();
        Add<YSAdmobManager>();
        SetField(Add<YSSocialManager>(), "m_googlePlayLeaderboardId", "subscribers");
        GameObject offwallHandler = new GameObject("YSOffwallHandler");
        offwallHandler.AddComponent<YSOffwallHandler>();
        Add<YSOffwallManager>().handerNameNAS = offwallHandler.name;
        YSTipManager tipManager = Add<YSTipManager>();
        tipManager.m_tipCount = TipCount;
        // The ticker scrolls each tip from the right edge of the screen to past the left one.
        tipManager.m_tipStartX = Screen.width;
        tipManager.m_tipEndX = -Screen.width;
        YSHero hero = Add<YSHero>();
        hero.m_basePrice = 100;
        Add<YSStudioManager>();
        Add<YSCarManager>();
        Add<YSHouseManager>();
        Add<YSMainMenuPanel>();

        // Popups come before the main scene manager, so the intro story it opens stays open.
        AddPopUp<YSHeroMenuPanel>(true);
        AddPopUp<YSSupporterMenuPanel>(true);
        AddPopUp<YSTeacherMenuPanel>(true);
        AddPopUp<YSChannelMenuPanel>(true);
        AddPopUp<YSStaffShowMenuPanel>(true);
        AddPopUp<YSGearMenuPanel>(true);
        AddPopUp<YSStudioMenuPanel>(true);
        AddPopUp<YSAchievementMenuPanel>(true);
        AddPopUp<YSFanMeetingMenuPanel>(true);
        AddPopUp<YSItemMenuPanel>(true);
        AddPopUp<YSInventoryMenuPanel>(true);
        AddPopUp<YSStockMenuPanel>(true);
        AddPopUp<YSSkillMenuPanel>(true);
        AddPopUp<YSFriendMenuPanel>(true);
        AddPopUp<YSCarDetailPanel>(true);
        AddPopUp<YSResidenceDetailPanel>(true);
        AddPopUp<YSCouponPanel>(true);
        AddPopUp<YSStoryDetailPanel>(true);
        AddPopUp<YSDialogPanel>(true);
        AddPopUp<YSLoadingLockPanel>(false);

        // The skill and friend menus have no main menu handler: their scene buttons open them.
        Transform mainMenu = YSMainMenuPanelObject().transform;
        AddButton(mainMenu, "SkillButton", () => YSSkillMenuPanel.Instance.Open());
        AddButton(mainMenu, "FriendButton", () => YSFriendMenuPanel.Instance.Open());

        Add<YSMainSceneManager>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    private static GameObject YSMainMenuPanelObject()
    {
        return GameObject.Find(typeof(YSMainMenuPanel).Name);
    }

    private static void AddGameManager()
    {
        YSGameManager gameManager = Add<YSGameManager>();
        string appInfoUrl = new Uri(Path.Combine(ServerFolder, "app_info.json")).AbsoluteUri;
        SetField(gameManager, "m_marketType", MarketTypes.GooglePlay);
        SetField(gameManager, "m_salesCountryType", SalesCountryTypes.Korea);
        SetField(gameManager, "m_appVersionToShow", "1.0.0");
        SetField(gameManager, "m_appExecuteVersion", 1);
        SetField(gameManager, "m_appStorePlayAppInfoFileUrl", appInfoUrl);
        SetField(gameManager, "m_googlePlayAppInfoFileUrl", appInfoUrl);
        SetField(gameManager, "m_initialMoney", 100L);
        gameManager.m_couponCheckUrl = new Uri(Path.Combine(ServerFolder, "coupons.json")).AbsoluteUri;
        gameManager.m_tapCountForGetSubscriber = 10;
        gameManager.m_heroStoryShowLevelList = HeroStoryShowLevels;
        gameManager.m_subscriberCountForBadgeList = SubscriberCountForBadges;
    }

    private static IAPItemInfo Pack(string id, int baseAmount, int extraAmount, float price)
    {
        IAPItemInfo info = new IAPItemInfo();
        SetField(info, "m_iapItemId", id);
        SetField(info, "m_googlePlayIAPItemId", id);
        SetField(info, "m_appstoreIAPItemId", id);
        SetField(info, "m_googlePlayIAPProductType", ProductType.Consumable);
        SetField(info, "m_appStoreIAPProductType", ProductType.Consumable);
        SetField(info, "m_iapItemBaseAmount", baseAmount);
        SetField(info, "m_iapItemExtraAmount", extraAmount);
        SetField(info, "m_iapItemPriceForLog", price);
        SetField(info, "m_iapItemIcon", Blank<Sprite>(id));
        return info;
    }

    /// <summary>
    /// A root object named after T with T on it, its fields filled and its buttons wired.
    /// </summary>
    private static T Add<T>(bool wire = true) where T : MonoBehaviour
    {
        T component = new GameObject(typeof(T).Name).AddComponent<T>();
        Fill(component);
        if (wire)
        {
            Wire(component);
        }
        return component;
    }

    private static T AddPopUp<T>(bool escapable) where T : YSPopUpPanel
    {
        T panel = new GameObject(typeof(T).Name).AddComponent<T>();
        SetField(panel, "m_closeOnStart", true);
        SetField(panel, "m_isEscapable", escapable);
        Fill(panel);
        Wire(panel);
        return panel;
    }

    private static Button AddButton(Transform parent, string name, Action onClick)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        Button button = child.AddComponent<Button>();
        button.onClick.AddListener(() => onClick());
        return button;
    }

    /// <summary>
    /// Fills every serialized field of a UI or asset type that is still empty, as the scene file
    /// would: components on child objects named after the field, arrays to the length the scripts
    /// index, blank sprites and clips, prefabs for the list rows.
    /// </summary>
    private static void Fill(Component component)
    {
        foreach (FieldInfo field in SerializedFields(component.GetType()))
        {
            if (field.GetValue(component) != null)
            {
                continue;
            }

            string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
            Type type = field.FieldType;
            if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
            {
                int length = ArrayLength(component, field);
                Array array = Array.CreateInstance(type.GetElementType(), length);
                for (int i = 0; i < length; i++)
                {
                    array.SetValue(Make(component, type.GetElementType(), name + "[" + i + "]", name), i);
                }
                field.SetValue(component, array);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                field.SetValue(component, Make(component, type, name, name));
            }
        }
    }

    private static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(InstanceFields))
            {
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                {
                    yield return field;
                }
            }
        }
    }

    private static object Make(Component owner, Type type, string name, string fieldName)
    {
        if (fieldName.EndsWith("Prefab"))
        {
            return MakePrefab(owner, fieldName);
        }
        if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture2D))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        GameObject child = new GameObject(name);
        child.transform.SetParent(owner.transform);
        if (type == typeof(GameObject))
        {
            // The room's supporters, teachers and buildings are pictures in the room.
            if (owner is YSMainSceneManager)
            {
                child.AddComponent<SpriteRenderer>().sprite = Blank<Sprite>(name);
            }
            return child;
        }
        if (type == typeof(Transform))
        {
            return child.transform;
        }
        if (type == typeof(YSSummary))
        {
            child.AddComponent<Button>();
        }
        Component component = child.AddComponent(type);
        if (component is YSSummary summary)
        {
            // A summary list calls the handler named after it on its panel, where there is one.
            string handlerName = "On" + char.ToUpper(fieldName[0]) + fieldName.Substring(1).Replace("List", "Button") + "Clicked";
            if (owner.GetType().GetMethod(handlerName) != null)
            {
                summary.m_callFunctionName = handlerName;
            }
        }
        if (component is MonoBehaviour)
        {
            Fill(component);
            Wire(component);
        }
        return component;
    }

    private static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        T asset = new T();
        asset.name = name;
        return asset;
    }

    private static int ArrayLength(Component owner, FieldInfo field)
    {
        switch (field.Name)
        {
            case "m_itemButtonList":
            case "m_itemButtonLockFilterList":
                return (int)ItemTypes.Count;
            case "m_badgeSpriteList":
                return SubscriberCountForBadges.Length;
            case "m_heroLevelButtonList":
                return HeroStoryShowLevels.Length;
            case "m_medalIconList":
                return 5;
        }
        if (owner is YSFanMeetingMenuPanel)
        {
            return Enum.GetNames(typeof(FanMeetingTypes)).Length;
        }
        if (owner is YSItemMenuItem)
        {
            return (int)ItemTypes.Count;
        }
        if (owner is YSAchievementMenuItem)
        {
            return Enum.GetNames(typeof(AchievementTypes)).Length;
        }
        return 9;
    }

    /// <summary>
    /// A list's row, as the prefab asset the scene names: outside the scene until instantiated.
    /// </summary>
    private static GameObject MakePrefab(Component owner, string fieldName)
    {
        Type rowType;
        switch (fieldName)
        {
            case "tapEffectPrefab": rowType = null; break;
            case "offwallScrollPrefab": rowType = typeof(YSOffwallItem); break;
            case "iapScrollItemPrefab": rowType = typeof(YSIAPMenuItem); break;
            case "itemScrollItemPrefab": rowType = typeof(YSItemMenuItem); break;
            case "couponScrollItemPrefab": rowType = typeof(YSCouponMenuItem); break;
            default: rowType = Type.GetType(owner.GetType().Name.Replace("MenuPanel", "MenuItem") + ", Scripts"); break;
        }

        GameObject prefab = new GameObject(rowType == null ? "TapEffect" : rowType.Name.Substring(2));
        if (rowType != null)
        {
            Component row = prefab.AddComponent(rowType);
            Fill(row);
            Wire(row);
        }
        EngineHost.MakePrefab(prefab);
        return prefab;
    }

    /// <summary>
    /// Wires buttons as the scene does: m_fooButton to OnFooButtonClicked, button lists to their
    /// handler with the index, a summary's button to its OnButtonClicked, and a named child button
    /// for each handler that has no field.
    /// </summary>
    private static void Wire(Component component)
    {
        MethodInfo[] methods = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public);
        HashSet<MethodInfo> wired = new HashSet<MethodInfo>();

        foreach (FieldInfo field in SerializedFields(component.GetType()))
        {
            object value = field.GetValue(component);
            string name = field.Name.StartsWith("m_") ? field.Name.Substring(2) : field.Name;
            MethodInfo handler = Handler(component, methods, name);
            if (handler == null)
            {
                continue;
            }

            if (value is Button button)
            {
                button.onClick.AddListener(() => handler.Invoke(component, null));
                wired.Add(handler);
            }
            else if (value is Toggle toggle)
            {
                toggle.onValueChanged.AddListener(isOn => handler.Invoke(component, null));
                wired.Add(handler);
            }
            else if (value is Button[] buttons)
            {
                for (int i = 0; i < buttons.Length; i++)
                {
                    object[] index = { i };
                    buttons[i].onClick.AddListener(() => handler.Invoke(component, index));
                }
                wired.Add(handler);
            }
        }

        if (component is YSSummary summary)
        {
            summary.GetComponent<Button>().onClick.AddListener(summary.OnButtonClicked);
            return;
        }

        foreach (MethodInfo method in methods)
        {
            if (!wired.Contains(method) && method.GetParameters().Length == 0 && method.Name.StartsWith("On") && method.Name.EndsWith("ButtonClicked"))
            {
                string name = method.Name.Substring(2, method.Name.Length - "On".Length - "Clicked".Length);
                AddButton(component.transform, name, () => method.Invoke(component, null));
            }
        }
    }

    /// <summary>
    /// The handler a button or toggle field calls: On&lt;Name&gt;Clicked, or the one the scene names
    /// where the handler has another name.
    /// </summary>
    private static MethodInfo Handler(Component component, MethodInfo[] methods, string fieldName)
    {
        string handlerName;
        if (component is YSHeroMenuPanel && fieldName == "levelUpButton")
        {
            handlerName = "OnLevelUpHeroButtonClicked";
        }
        else if (component is YSSkillMenuItem && fieldName == "upgradeButton")
        {
            handlerName = "OnLevelUpButtonClicked";
        }
        else if (component is YSCouponPanel && fieldName == "okButton")
        {
            handlerName = "OnSendButtonClicked";
        }
        else if (component is YSFanMeetingMenuPanel && fieldName == "buttonList")
        {
            handlerName = "OnSpaceshipButtonClicked";
        }
        else if (component is YSMainMenuPanel && fieldName == "itemButtonList")
        {
            handlerName = "OnItemButtonClicked";
        }
        else if (component is YSInventoryMenuPanel && fieldName == "heroLevelButtonList")
        {
            handlerName = "OnHeroLevelButtonClicked";
        }
        else
        {
            handlerName = "On" + fieldName + "Clicked";
        }
        return methods.FirstOrDefault(m => string.Equals(m.Name, handlerName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Sets a serialized field, as the scene file's values do, walking up to where it is declared.
    /// </summary>
    public static void SetField(object target, string fieldName, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo field = t.GetField(fieldName, InstanceFields);
            if (field != null)
            {
                field.SetValue(target, value);
                return;
            }
        }
        throw new MissingFieldException(target.GetType().Name, fieldName);
    }
}
