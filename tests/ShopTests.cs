/*
 * Exercises the smithy, shop, auction market, bag and gear screens through their tabs, checking
 * prices, currency labels, detail panels and the pop-up each purchase, listing, withdrawal or
 * recharge brings. Pops snapshots the pop-ups under UI Root/PopUI, runs the action and waits for a
 * new one with the given text, so an older pop-up with the same text cannot satisfy the wait. Open
 * clicks a tab and waits for the screen's title; Recharge opens the recharge panel, presses one
 * amount and closes it. Stand posts to a local test endpoint that switches whether recharges are
 * accepted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;
using static GameFixture;

[Collection("Game")]
public class ShopTests
{
    const string Tabs = "UI Root/GamePlay_Panel/";
    const string Smithy = "UI Root/Panel_ui_1_tiejiangpu(Clone)/";
    const string Market = "UI Root/Panel_ui_7_auction(Clone)/";
    const string Shop = "UI Root/Panel_ui_8_shop(Clone)/";
    const string Gear = "UI Root/Panel_ui_4_gear(Clone)/";
    const string Bag = "UI Root/Panel_ui_3_package(Clone)/";

    static List<Panel_ui_popInfo> PopInfos()
    {
        // Only direct children of PopUI that carry Panel_ui_popInfo are collected; the list is
        // rebuilt on every call so it reflects the pop-ups at that moment.
        Transform pop = GameScene.At("UI Root/PopUI").transform;
        List<Panel_ui_popInfo> infos = new List<Panel_ui_popInfo>();
        for (int i = 0; i < pop.childCount; i++)
            if (pop.GetChild(i).GetComponent<Panel_ui_popInfo>() != null) infos.Add(pop.GetChild(i).GetComponent<Panel_ui_popInfo>());
        return infos;
    }

    /// <summary>Does what a person does and waits for the new pop-up it brings.</summary>
    static void Pops(string text, System.Action act)
    {
        List<Panel_ui_popInfo> before = PopInfos();
        act();
        // Until polls, so a pop-up that appears only after the server replies is still caught; the
        // match is by reference against the snapshot plus exact text.
        Until(() => PopInfos().Exists(p => !before.Contains(p) && p.label_info.text == text));
    }

    static void Open(string tab, string screen, string title)
    {
        GameScene.Click(Tabs + tab);
        // Active is checked before Label so the title is read only once the screen is shown;
        // matching the title also tells which of a screen's two pages is open.
        Until(() => Active(screen + "label_title") && Label(screen + "label_title") == title);
    }

    static void Recharge(string screen, string button, string result)
    {
        GameScene.Click(screen + "btn_chongzhi");
        // The result pop-up is awaited before the panel is closed, so the close click cannot race
        // the reply.
        Pops(result, () => GameScene.Click(screen + "panel_chongzhi/" + button));
        GameScene.Click(screen + "panel_chongzhi/btn_chongzhi_close");
    }

    static void Stand(string call)
    {
        using HttpClient http = new HttpClient();
        // Blocks on Result, and EnsureSuccessStatusCode throws on a non-success reply, failing the
        // test before the game is touched.
        http.PostAsync("http://localhost:3001/test/" + call, null).Result.EnsureSuccessStatusCode();
    }

    [Fact]
    public void SmithySwitchesPagesShowsGearDetailAndBuysWithPoints()
    {
        Register();
        Open("btn_2_info", Smithy, "积分铁匠铺");
        Assert.Equal("拥有积分: 100", Label(Smithy + "label_money"));
        // The points page lists its rows in price order 50, 120, 200.
        Assert.Equal(new[] { "50", "120", "200" }, Rows(Smithy + "Scroll View").Select(r => Text(r, "label_price_2")));

        GameScene.Click(Smithy + "btn_item_1");
        Until(() => Label(Smithy + "label_title") == "元宝铁匠铺");
        Assert.Equal("拥有元宝: 100", Label(Smithy + "label_money"));
        Transform sword = Rows(Smithy + "Scroll View")[0];
        Assert.Equal("元宝:", Text(sword, "label_price_1"));
        Assert.EndsWith("玄铁剑", Text(sword, "label_itemName"));
        ClickIn(sword, "btn_icon");
        Assert.True(Active(Smithy + "packageElementDetailUI"));
        Assert.False(Active(Smithy + "Scroll View"));
        Assert.EndsWith("玄铁剑", Label(Smithy + "packageElementDetailUI/label_packageElementDetailUI_name"));
        Assert.Equal("200 元宝", Label(Smithy + "packageElementDetailUI/label_packageElementDetailUI_price"));
        Assert.Equal("10", Label(Smithy + "packageElementDetailUI/label_packageElementDetailUI_needLevel"));
        Assert.Contains("攻击+", Label(Smithy + "packageElementDetailUI/label_packageElementDetailUI_skill_1"));
        // A price of 200 against 100 held brings the refusal pop-up and leaves the balance
        // unchanged.
        Pops("元宝不足", () => GameScene.Click(Smithy + "packageElementDetailUI/btn_yes_packageElementDetail"));
        Assert.Equal("拥有元宝: 100", Label(Smithy + "label_money"));

        GameScene.Click(Smithy + "btn_item_2");
        Until(() => Label(Smithy + "label_title") == "积分铁匠铺");
        // Back on the points page, the first row costs 50, so buying it takes 100 down to 50 and
        // the page stays on points.
        ClickIn(Rows(Smithy + "Scroll View")[0], "btn_buy");
        Assert.Equal("50 积分", Label(Smithy + "packageElementDetailUI/label_packageElementDetailUI_price"));
        Pops("购买成功", () => GameScene.Click(Smithy + "packageElementDetailUI/btn_yes_packageElementDetail"));
        Until(() => Label(Smithy + "label_money") == "拥有积分: 50");
        Assert.Equal("积分铁匠铺", Label(Smithy + "label_title"));
    }

    [Fact]
    public void ShopSwitchesPagesCountsAndBuysUntilTheMoneyRunsShort()
    {
        Register();
        Open("btn_8_shop", Shop, "积分黑市");
        Assert.Equal("拥有积分: 100", Label(Shop + "label_money"));
        Assert.Equal("积分:", Text(Rows(Shop + "Scroll View")[0], "label_price_1"));

        GameScene.Click(Shop + "btn_item_1");
        Until(() => Label(Shop + "label_title") == "元宝黑市");
        Assert.Equal("拥有元宝: 100", Label(Shop + "label_money"));
        Transform potion = Rows(Shop + "Scroll View")[0];
        Assert.Equal("使用后恢复20点体力", Text(potion, "label_info"));
        Assert.Equal("10", Text(potion, "label_price_2"));
        ClickIn(potion, "btn_buy");
        Assert.Equal("体力药水", Label(Shop + "packageElementDetailUI/label_packageElementDetailUI_itemName"));
        Assert.Equal("10", Label(Shop + "packageElementDetailUI/label_packageElementDetailUI_itemTotalPrice"));
        GameScene.Click(Shop + "packageElementDetailUI/btn_packageElementDetailUI_add");
        GameScene.Click(Shop + "packageElementDetailUI/btn_packageElementDetailUI_add");
        GameScene.Click(Shop + "packageElementDetailUI/btn_packageElementDetailUI_minus");
        // From a count of 1, two adds and a minus give 2, so the total is 2 × 10 = 20; typing 4
        // into the input gives 4 × 10 = 40.
        Assert.Equal("2", Label(Shop + "packageElementDetailUI/label_packageElementDetailUI_itemNumber"));
        Assert.Equal("20", Label(Shop + "packageElementDetailUI/label_packageElementDetailUI_itemTotalPrice"));
        GameScene.Type(Shop + "packageElementDetailUI/numberInput", "4");
        Assert.Equal("40", Label(Shop + "packageElementDetailUI/label_packageElementDetailUI_itemTotalPrice"));
        Pops("购买成功", () => GameScene.Click(Shop + "packageElementDetailUI/btn_yes_packageElementDetail"));
        // 100 − 40 leaves 60, and the screen stays on the yuanbao page after the purchase.
        Until(() => Label(Shop + "label_money") == "拥有元宝: 60");
        Assert.Equal("元宝黑市", Label(Shop + "label_title"));

        ClickIn(Rows(Shop + "Scroll View")[0], "btn_buy");
        GameScene.Type(Shop + "packageElementDetailUI/numberInput", "7");
        // 7 × 10 = 70 exceeds the 60 left, so the purchase is refused and the balance stays 60.
        Assert.Equal("70", Label(Shop + "packageElementDetailUI/label_packageElementDetailUI_itemTotalPrice"));
        Pops("元宝不足", () => GameScene.Click(Shop + "packageElementDetailUI/btn_yes_packageElementDetail"));
        Assert.Equal("拥有元宝: 60", Label(Shop + "label_money"));
    }

    [Fact]
    public void ShopPointsPurchaseComesBackToThePointsPage()
    {
        Register();
        Open("btn_8_shop", Shop, "积分黑市");
        ClickIn(Rows(Shop + "Scroll View")[1], "btn_icon");
        Assert.Equal("经验丹", Label(Shop + "packageElementDetailUI/label_packageElementDetailUI_itemName"));
        Pops("购买成功", () => GameScene.Click(Shop + "packageElementDetailUI/btn_yes_packageElementDetail"));
        // Row 1 of the points page takes the balance from 100 to 60, so it costs 40, and the
        // screen returns to the points page.
        Until(() => Label(Shop + "label_money") == "拥有积分: 60");
        Assert.Equal("积分黑市", Label(Shop + "label_title"));
    }

    [Fact]
    public void MarketBuysAnotherAccountsListingAndWithdrawsMineBackToTheBag()
    {
        Register();
        GameScene.Click(Tabs + "btn_3_package");
        Until(() => Active(Bag + "label_title"));
        ClickIn(Rows(Bag + "Scroll View/scroll_prefab_parent")[0], "btn_item");
        GameScene.Type(Bag + "packageElementDetailUI_daoju/numberInput", "2");
        GameScene.Type(Bag + "packageElementDetailUI_daoju/priceInput", "6");
        // Listing 2 of the first bag item at 6 each later shows in the market as one row of count
        // 2 priced 12元宝.
        Pops("上架成功", () => GameScene.Click(Bag + "packageElementDetailUI_daoju/btn_daojuDetail_shangjia"));

        Open("btn_7_auction", Market, "总上架");
        Until(() => Label(Market + "label_money") == "拥有元宝: 100");
        Transform[] rows = Rows(Market + "Scroll View");
        // The 40元宝 row with count 5 is another account's listing, so its button reads as a
        // purchase rather than a withdrawal.
        Transform lisis = rows.First(r => Text(r, "label_price_2") == "40元宝");
        Assert.Equal("5", Text(lisis, "label_number"));
        Assert.Equal("购买", Text(lisis, "label_buy"));
        Assert.Contains(rows, r => Text(r, "label_price_2") == "12元宝" && Text(r, "label_number") == "2");
        ClickIn(lisis, "btn_buy");
        Assert.Equal("体力药水", Label(Market + "packageElementDetailUI/label_packageElementDetail_name"));
        Assert.Equal("40", Label(Market + "packageElementDetailUI/label_packageElementDetail_totalPrice"));
        Pops("购买成功", () => GameScene.Click(Market + "packageElementDetailUI/btn_yes_packageElementDetail"));
        Until(() => Label(Market + "label_money") == "拥有元宝: 60");
        // A bought listing leaves the market, so the list is one row shorter and the balance drops
        // from 100 to 60.
        Assert.Equal(rows.Length - 1, Rows(Market + "Scroll View").Length);

        GameScene.Click(Market + "btn_item_2");
        Until(() => Label(Market + "label_title") == "我的上架");
        Assert.False(Active(Market + "noneItemObj"));
        // The player's own page holds exactly the one listing made above, with its button as a
        // withdrawal.
        Transform mine = Assert.Single(Rows(Market + "Scroll View"));
        Assert.Equal("下架", Text(mine, "label_buy"));
        Assert.Equal("12元宝", Text(mine, "label_price_2"));
        Pops("下架成功", () => ClickIn(mine, "btn_buy"));
        // After withdrawal the empty-list placeholder shows, the page stays on the player's own
        // listings, and no rows remain.
        Until(() => Active(Market + "noneItemObj"));
        Assert.Equal("我的上架", Label(Market + "label_title"));
        Assert.Empty(Rows(Market + "Scroll View"));

        GameScene.Click(Tabs + "btn_3_package");
        Until(() => Active(Bag + "label_title"));
        // The withdrawn items return to the bag, whose first row then reads 10.
        Assert.Equal("10", Text(Rows(Bag + "Scroll View/scroll_prefab_parent")[0], "label_number"));
    }

    [Fact]
    public void MarketRefusesToSellMeMyOwnListing()
    {
        Register();
        GameScene.Click(Tabs + "btn_3_package");
        Until(() => Active(Bag + "label_title"));
        ClickIn(Rows(Bag + "Scroll View/scroll_prefab_parent")[0], "btn_item");
        GameScene.Type(Bag + "packageElementDetailUI_daoju/priceInput", "3");
        Pops("上架成功", () => GameScene.Click(Bag + "packageElementDetailUI_daoju/btn_daojuDetail_shangjia"));

        Open("btn_7_auction", Market, "总上架");
        // With no count typed, the listing shows at 3元宝 and can be found by that price.
        Transform mine = Rows(Market + "Scroll View").First(r => Text(r, "label_price_2") == "3元宝");
        ClickIn(mine, "btn_buy");
        Pops("不能购买自己上架的物品", () => GameScene.Click(Market + "packageElementDetailUI/btn_yes_packageElementDetail"));
        Assert.Equal("拥有元宝: 100", Label(Market + "label_money"));
        // Buying one's own listing is refused: the balance stays at 100 and the listing remains.
        Assert.Contains(Rows(Market + "Scroll View"), r => Text(r, "label_price_2") == "3元宝");
    }

    [Fact]
    public void RechargeIsRefusedUnpaidOnEveryScreen()
    {
        // Recharges are refused by default, so every screen shows the failure pop-up and the
        // balance stays 100 with no VIP button on the gear screen.
        Register();
        Open("btn_2_info", Smithy, "积分铁匠铺");
        Recharge(Smithy, "btn_chongzhi_1", "充值失败");
        Open("btn_7_auction", Market, "总上架");
        Recharge(Market, "btn_chongzhi_2", "充值失败");
        Assert.Equal("拥有元宝: 100", Label(Market + "label_money"));
        Open("btn_8_shop", Shop, "积分黑市");
        Recharge(Shop, "btn_chongzhi_3", "充值失败");
        GameScene.Click(Tabs + "btn_4_gear");
        Until(() => Active(Gear + "label_diamondNum"));
        Recharge(Gear, "btn_chongzhi_6", "充值失败");
        Assert.Equal("100", Label(Gear + "label_diamondNum"));
        Assert.False(Active(Gear + "btn_vip"));
    }

    [Fact]
    public void AcceptedRechargePaysForSmithyGearAndRaisesTheVipLevel()
    {
        // Switches the test endpoint to accept recharges; the finally block switches it back so
        // later tests see refusals again.
        Stand("accept-chongzhi");
        try
        {
            Register();
            Open("btn_2_info", Smithy, "积分铁匠铺");
            GameScene.Click(Smithy + "btn_item_1");
            Until(() => Label(Smithy + "label_title") == "元宝铁匠铺");
            Recharge(Smithy, "btn_chongzhi_2", "充值成功");
            // This recharge raises the yuanbao balance from 100 to 200, enough for the 200 sword
            // in the first row, which then leaves 0.
            Until(() => Label(Smithy + "label_money") == "拥有元宝: 200");
            ClickIn(Rows(Smithy + "Scroll View")[0], "btn_buy");
            Pops("购买成功", () => GameScene.Click(Smithy + "packageElementDetailUI/btn_yes_packageElementDetail"));
            Until(() => Label(Smithy + "label_money") == "拥有元宝: 0");
            Assert.Equal("元宝铁匠铺", Label(Smithy + "label_title"));

            GameScene.Click(Tabs + "btn_4_gear");
            Until(() => Active(Gear + "btn_vip"));
            GameScene.Click(Gear + "btn_vip");
            // The VIP panel shows the current level in the first label and, after the next
            // recharge, the following level and the points still needed.
            Assert.Equal("[00bfff]贵族2", Label(Gear + "obj_vip/label_vipLevel_1"));
            Recharge(Gear, "btn_chongzhi_4", "充值成功");
            // After this recharge the gear screen's diamond label reads 258, the VIP level moves
            // to 3, and 142 more points are needed for level 4.
            Until(() => Label(Gear + "label_diamondNum") == "258");
            GameScene.Click(Gear + "btn_vip");
            Assert.Equal("[00bfff]贵族3", Label(Gear + "obj_vip/label_vipLevel_1"));
            Assert.Equal("[ff0000]贵族4", Label(Gear + "obj_vip/label_vipLevel_2"));
            Assert.Equal("还有[ff0000]142[ffffff]点数达到[ff0000]贵族4", Label(Gear + "obj_vip/label_vip_info"));
        }
        finally
        {
            // Runs even when an assert above fails, so the refusing state is restored for every
            // later test.
            Stand("refuse-chongzhi");
        }
    }
}
