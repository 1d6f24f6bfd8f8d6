using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Values are set in the Unity inspector and exposed read-only. Each store has its own product id
/// and type, so one item can be set up differently per store.
/// </summary>
[System.Serializable]
public class IAPItemInfo {
    //가상의 아이템 ID.
    [SerializeField] private string m_iapItemId = null;
    //구글 플레이 요금제 타입.
    [SerializeField] private ProductType m_googlePlayIAPProductType;
    //앱스토어 요금제 타입.
    [SerializeField] private ProductType m_appStoreIAPProductType;
    //구글 플레이 스토어 제품 ID.
    [SerializeField] private string m_googlePlayIAPItemId = null;
    //앱 스토어 제품 ID.
    [SerializeField] private string m_appstoreIAPItemId = null;

    //기본 지급 양 (ex. 금화 10000개).
    [SerializeField] private int m_iapItemBaseAmount;
    //추가 지급 양 (ex. 10% 추가 지급으로 추가 지급될 양).
    [SerializeField] private int m_iapItemExtraAmount;

    /// <summary>
    /// This stays null unless a sprite is assigned in the inspector.
    /// </summary>
    [SerializeField] private Sprite m_iapItemIcon;

    //게임 서버에 기록할 결제 금액 (ex. $0.99).
    [SerializeField] private float m_iapItemPriceForLog = 0f;

    //가상의 아이템 ID.
    public string IAPItemId { get { return m_iapItemId; } }
    //구글 플레이 요금제 타입.
    public ProductType GooglePlayIAPProductType { get { return m_googlePlayIAPProductType; } }
    //앱스토어 요금제 타입.
    public ProductType IOSIAPProductType { get { return m_appStoreIAPProductType; } }

    //구글 플레이 스토어 제품 ID.
    public string GooglePlayIAPItemId { get { return m_googlePlayIAPItemId; } }
    //앱 스토어 제품 ID.
    public string AppstoreIAPItemId { get { return m_appstoreIAPItemId; } }

    //기본 지급 양 (ex. 금화 10000개).
    public int IAPItemBaseAmount { get { return m_iapItemBaseAmount; } }
    //추가 지급 양 (ex. 10% 추가 지급으로 추가 지급될 양).
    public int IAPItemExtraAmount { get { return m_iapItemExtraAmount; } }

    //게임 서버에 기록할 결제 금액 (ex. $0.99).
    public float IAPItemPriceForLog { get { return m_iapItemPriceForLog; } }

    public Sprite IAPItemIcon { get { return m_iapItemIcon; } }
}
