/*
 * Checks the shop panel: the order and text of its rows, coupon redemption against the coupon list
 * in the test server folder, and in-app pack purchases. OpenShop returns a game with the story
 * skipped and the shop open. SendCoupon opens the coupon panel if needed, types and sends a code,
 * and returns the resulting dialog text. FirstCoupon reads the first entry of coupons.json, so the
 * tests use a listed code and its mana amount. Failure cases point the coupon check at other files
 * by rewriting m_couponCheckUrl to file URIs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Path prefix of the shop's rows; repeated rows are addressed as name#n counting from 1,
    /// single rows by name alone.
    /// </summary>
    const string Rows = "YSItemMenuPanel/contentTransform/";
    const string Field = "YSCouponPanel/couponInputField";

    static TestGame OpenShop()
    {
        TestGame game = new TestGame();
        game.Run("click YSStoryDetailPanel/skipButton");
        game.Run("click YSMainMenuPanel/ShopButton");
        return game;
    }

    /// <summary>Types a code in the coupon panel (opened from the shop's coupon row) and sends it.</summary>
    static string SendCoupon(TestGame game, string code)
    {
        // The coupon row is clicked only when the field is hidden, so a second send reuses the
        // open panel.
        if (!game.IsShown(Field))
            game.Run("click " + Rows + "CouponMenuItem(Clone)/InputButton");
        game.Run("type " + Field + " " + code);
        game.Run("click YSCouponPanel/okButton");
        // The dialog text is taken after the wait, once the coupon check has replied.
        game.Run("wait 0.1");
        return game.Text("YSDialogPanel/contentText");
    }

    static Hashtable FirstCoupon()
    {
        string json = File.ReadAllText(Path.Combine(SceneBuilder.ServerFolder, "coupons.json"));
        // The file is a JSON array of objects; entry 0 carries the "coupon" code and its "size" in
        // mana. A file that is not an array, or an empty one, makes the cast or the index throw.
        return (Hashtable)((ArrayList)YSMiniJSON.JsonDecode(json))[0];
    }

    [Fact]
    public void ShopStartsClosedAndOpensWithOfferwallPacksCouponAndItemRows()
    {
        using (TestGame game = new TestGame())
        {
            game.Run("click YSStoryDetailPanel/skipButton");
            Assert.False(game.IsShown("YSItemMenuPanel"));
            game.Run("click YSMainMenuPanel/ShopButton");

            IAPItemInfo[] packs = YSIAPManager.Instance.m_iapItemInfoList;
            Transform content = YSItemMenuPanel.Instance.m_contentTransform;
            string[] rows = Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).gameObject.name).ToArray();
            // Expected order: one offerwall row, one row per pack, one coupon row, then five item
            // rows; with 3 packs that is 10 rows.
            string[] expected = new[] { "OffwallItem(Clone)" }
                .Concat(Enumerable.Repeat("IAPMenuItem(Clone)", packs.Length))
                .Concat(new[] { "CouponMenuItem(Clone)" })
                .Concat(Enumerable.Repeat("ItemMenuItem(Clone)", 5)).ToArray();
            Assert.Equal(expected, rows);

            Assert.Equal(YSLocalizationManager.GetText("Offwall.Offwall00.Name"), game.Text(Rows + "OffwallItem(Clone)/titleText"));
            for (int i = 0; i < packs.Length; i++)
            {
                // Packs with extra mana use the two-number title template, the others the
                // one-number template.
                string title = packs[i].IAPItemExtraAmount > 0
                    ? string.Format(YSLocalizationManager.GetText("Coupon.TitleExtra"), packs[i].IAPItemBaseAmount, packs[i].IAPItemExtraAmount)
                    : string.Format(YSLocalizationManager.GetText("Coupon.Title"), packs[i].IAPItemBaseAmount);
                Assert.Equal(title, game.Text(Rows + "IAPMenuItem(Clone)#" + (i + 1) + "/titleText"));
            }
            for (int i = 0; i < 5; i++)
            {
                // Items 0 to 4 are looked up by casting the index to ItemTypes; each row's button
                // text formats that item's price.
                YSItemInfo item = YSItemDataManager.GetItemInfo((ItemTypes)i);
                string row = Rows + "ItemMenuItem(Clone)#" + (i + 1) + "/";
                Assert.Equal(YSLocalizationManager.GetText("Item." + (ItemTypes)i + ".Name"), game.Text(row + "titleText"));
                Assert.Equal(string.Format(YSLocalizationManager.GetText("Item.Use"), item.m_price), game.Text(row + "useButtonText"));
            }
        }
    }

    [Fact]
    public void ListedCouponGivesItsManaOnlyOnce()
    {
        Hashtable coupon = FirstCoupon();
        int size = int.Parse(coupon["size"].ToString());
        using (TestGame game = OpenShop())
        {
            // The success message carries the coupon's size, and exactly that much mana is added.
            Assert.Equal(string.Format("쿠폰 {0}장을 받았습니다.", size), SendCoupon(game, coupon["coupon"].ToString()));
            Assert.Equal(size, (int)YSPlayerData.m_mana);

            game.Run("click YSDialogPanel/okButton");
            // The same code again is refused and mana stays at size.
            Assert.Equal("이미 사용한 쿠폰입니다.", SendCoupon(game, coupon["coupon"].ToString()));
            Assert.Equal(size, (int)YSPlayerData.m_mana);
        }
    }

    [Fact]
    public void CouponRefusalsGiveNothingAndNoServerDoesNotUseTheCode()
    {
        Hashtable coupon = FirstCoupon();
        using (TestGame game = OpenShop())
        {
            game.Run("click " + Rows + "CouponMenuItem(Clone)/InputButton");
            // With the field empty, the OK button cannot be pressed.
            Assert.False(YSCouponPanel.Instance.m_okButton.interactable);

            // An unlisted code gets the refusal message and no mana.
            Assert.Equal("기간 만료 또는 사용이 불가능한 쿠폰입니다.", SendCoupon(game, "NOT" + coupon["coupon"]));
            Assert.Equal(0, (int)YSPlayerData.m_mana);

            string url = YSGameManager.Instance.m_couponCheckUrl;
            // A check URL for a file that does not exist gives the connection error title and
            // message, again with no mana.
            YSGameManager.Instance.m_couponCheckUrl = new Uri(Path.Combine(SceneBuilder.ServerFolder, "missing.json")).AbsoluteUri;
            Assert.Equal("인터넷 연결 확인 후 다시 시도해주세요.", SendCoupon(game, coupon["coupon"].ToString()));
            Assert.Equal("접속 오류", game.Text("YSDialogPanel/titleText"));
            Assert.Equal(0, (int)YSPlayerData.m_mana);

            YSGameManager.Instance.m_couponCheckUrl = new Uri(Path.Combine(SceneBuilder.ServerFolder, "app_info.json")).AbsoluteUri; // not a list
            // A reply that is not a list counts as a refused coupon, and the loading lock is taken
            // down.
            Assert.Equal("기간 만료 또는 사용이 불가능한 쿠폰입니다.", SendCoupon(game, coupon["coupon"].ToString()));
            Assert.False(game.IsShown("YSLoadingLockPanel"));
            Assert.Equal(0, (int)YSPlayerData.m_mana);

            // With the real URL back, the same code still pays its size, so none of the failed
            // checks used it up.
            YSGameManager.Instance.m_couponCheckUrl = url;
            SendCoupon(game, coupon["coupon"].ToString());
            Assert.Equal(int.Parse(coupon["size"].ToString()), (int)YSPlayerData.m_mana);
        }
    }

    [Fact]
    public void PackBuyIsDeclinedButACompletedPurchaseGrantsSavesAndLogs()
    {
        IAPItemInfo pack;
        using (TestGame game = OpenShop())
        {
            // Pack index 1, shown as row #2.
            pack = YSIAPManager.Instance.m_iapItemInfoList[1];
            // The store declines the buy-button purchase, and nothing is granted.
            string bought = ServiceTests.Capture(() => game.Run("click " + Rows + "IAPMenuItem(Clone)#2/buyButton"));
            Assert.Contains("declined", bought);
            Assert.Equal(0, (int)YSPlayerData.m_mana);

            // Completing the purchase for the pack's id grants base plus extra mana (100 + 10
            // would give 110). It logs the item and the transaction with the pack's price, and
            // writes Mana to prefs at once, with no wait.
            string log = ServiceTests.Capture(() => Assert.True(UnityPurchasing.CompletePurchaseForTest(pack.IAPItemId)));
            int mana = pack.IAPItemBaseAmount + pack.IAPItemExtraAmount;
            Assert.Equal(mana, (int)YSPlayerData.m_mana);
            Assert.Contains("[GA] item: transaction " + pack.IAPItemId, log);
            Assert.Contains("[GA] transaction: KRW" + pack.IAPItemPriceForLog, log);
            Assert.Equal(mana, ObscuredPrefs.GetInt("Mana"));
        }
    }
}
