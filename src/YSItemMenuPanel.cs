/*
 * Shop popup whose scroll content is built once in Start. It adds, in this order, one offer-wall
 * row, an IAP row for each configured item matching a product from YSIAPManager, a coupon row, and
 * one YSItemMenuItem for each ItemTypes value. Open refreshes every YSMenuItem child so titles and
 * texts are current whenever the panel is shown.
 */
using UnityEngine;

public class YSItemMenuPanel : YSPopUpPanel
{
    public static YSItemMenuPanel Instance;

    public Object m_offwallScrollPrefab;
    public Object m_iapScrollItemPrefab;
    public Object m_itemScrollItemPrefab;
    public Object m_couponScrollItemPrefab;
    public Transform m_contentTransform;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

	// Use this for initialization
	protected void Start () {
        base.Start();

        // Only OffwallType 0 gets a row.
        for (int i = 0; i < 1; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(m_offwallScrollPrefab);
            obj.transform.SetParent(m_contentTransform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            YSOffwallItem item = obj.GetComponent<YSOffwallItem>();
            item.SetItemInfo((OffwallType)i);
            item.RefreshAll();

        }

        // Start runs once, so if the product list is null at that point the panel has no IAP rows.
        if (YSIAPManager.Instance.GetProductList() != null)
        {
            for (int i = 0; i < YSIAPManager.Instance.m_iapItemInfoList.Length; i++)
            {
                // Matching by id: configured entry i gets a row for each product j with the same
                // definition.id; the row keeps i for its title and icon and the store's localized
                // price string for its button.
                for (int j = 0; j < YSIAPManager.Instance.GetProductList().Length; j++)
                {
                    if (YSIAPManager.Instance.m_iapItemInfoList[i].IAPItemId.Equals(YSIAPManager.Instance.GetProductList()[j].definition.id))
                    {
                        GameObject obj = (GameObject)GameObject.Instantiate(m_iapScrollItemPrefab);
                        obj.transform.SetParent(m_contentTransform);
                        obj.transform.localScale = Vector3.one;
                        obj.transform.localPosition = Vector3.zero;
                        YSIAPMenuItem item = obj.GetComponent<YSIAPMenuItem>();
                        item.m_iapItemId = YSIAPManager.Instance.GetProductList()[j].definition.id;
                        item.SetItemIdx(i);
                        item.SetIcon(YSIAPManager.Instance.m_iapItemInfoList[i].IAPItemIcon);
                        item.SetItemPriceText(YSIAPManager.Instance.GetProductList()[j].metadata.localizedPriceString);
                    }
                }
            }
        }

        // The coupon row is only instantiated and placed; no script on it is set up here.
        GameObject g = (GameObject)GameObject.Instantiate(m_couponScrollItemPrefab);
        g.transform.SetParent(m_contentTransform);
        g.transform.localScale = Vector3.one;
        g.transform.localPosition = Vector3.zero;


        // One row for each ItemTypes value below Count; SetItemInfo already fills the texts, and
        // RefreshAll repeats that.
        for (int i = 0; i < (int)ItemTypes.Count; i++)
        {
            GameObject obj = (GameObject)GameObject.Instantiate(m_itemScrollItemPrefab);
            obj.transform.SetParent(m_contentTransform);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            YSItemMenuItem item = obj.GetComponent<YSItemMenuItem>();
            item.SetItemInfo((ItemTypes)i);
            item.RefreshAll();
        }
    }

    public override void Open()
    {
        base.Open();

        YSMenuItem[] menuItemList = this.GetComponentsInChildren<YSMenuItem>();

        foreach(YSMenuItem item in menuItemList)
        {
            item.RefreshAll();
        }
    }
}
