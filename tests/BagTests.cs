/*
 * Drives the bag and gear screens end to end by clicking and typing into the scene, then reads
 * labels, visible rows and pop-ups to check what a newly registered role sees and what each item
 * or gear action changes. Every test starts with Register, opens screens through the helpers
 * (OpenBag, then OpenTable or OpenDetail, or OpenGear) and waits with Until wherever a screen
 * fills only after a reply. The expected numbers follow from the starting bag: item stacks of 5,
 * 2, 3 and 1, four pieces in the gear tables, a worn weapon and an empty helmet slot.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameFixture;

/// <summary>
/// Tests in one xUnit collection run one after another, which these need because they share the one
/// scene and GameDataManager's static fields.
/// </summary>
[Collection("Game")]
public class BagTests
{
    /// <summary>
    /// Panel names end in (Clone) because Instantiate names a clone after its original; each
    /// constant ends in '/' so a child path can be appended.
    /// </summary>
    const string Bag = "UI Root/Panel_ui_3_package(Clone)/";
    const string Gear = "UI Root/Panel_ui_4_gear(Clone)/";

    static void Tab(string button) => GameScene.Click("UI Root/GamePlay_Panel/" + button);
    static void Click(string path) => GameScene.Click(path);

    /// <summary>
    /// Hidden rows are left out, so counts and indexes match only the rows on show: index 0 is the
    /// first visible row, not the first child.
    /// </summary>
    static Transform[] Rows() => GameFixture.Rows(Bag + "Scroll View/scroll_prefab_parent").Where(t => t.gameObject.activeInHierarchy).ToArray();
    static string Row(int i, string label) => Text(Rows()[i], label);
    static void ClickRow(int i, string button) => ClickIn(Rows()[i], button);

    /// <summary>
    /// Exact text match against every popInfo clone still under PopUI, whichever appeared first.
    /// </summary>
    static bool Popped(string text) => GameScene.At("UI Root/PopUI").transform.Cast<Transform>()
        .Any(t => t.name == "Panel_ui_popInfo(Clone)" && t.Find("label_info").GetComponent<UILabel>().text == text);

    static void OpenBag()
    {
        Tab("btn_3_package");
        // Waits for both the page label and a visible row, so callers can index Rows() straight
        // away.
        Until(() => Active(Bag + "label_page") && Rows().Length > 0);
    }

    // The bag's gear table of a slot (1..6); the first table after the item page asks the server.
    static void OpenTable(int slot, string title)
    {
        // Clearing the cached reply first lets the wait below tell a new answer from one left by
        // an earlier table or test.
        GameDataManager.gameData_getzbbagTotal = null;
        Click(Bag + "btn_zhuangbei_" + slot);
        Until(() => GameDataManager.gameData_getzbbagTotal != null && Label(Bag + "label_title") == "装备-" + title);
    }

    static void OpenDetail(int slot, string title)
    {
        OpenBag();
        OpenTable(slot, title);
        // The detail view is opened from row 0, so the table must hold exactly one piece; slots 2,
        // 3 and 6, the ones used here, each start with one.
        Until(() => Rows().Length == 1);
        ClickRow(0, "btn_zhuangpei");
        Assert.True(Active(Bag + "packageElementDetailUI_zhuangbei"));
    }

    static void OpenGear()
    {
        Tab("btn_4_gear");
        Until(() => Active(Gear + "label_name"));
    }

    [Fact]
    public void BagShowsTheRolesItems()
    {
        Register();
        OpenBag();
        // Page 1 shows three stacks with counts 5, 2 and 3 and reads page 1 of 2, so the fourth
        // stack is on page 2.
        Assert.Equal(new[] { "5", "2", "3" }, Rows().Select(r => r.Find("label_number").GetComponent<UILabel>().text));
        Assert.EndsWith("item_2", Rows()[1].Find("texture_icon").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("第1/2页", Label(Bag + "label_page"));
    }

    [Fact]
    public void BagPagesThroughItsItems()
    {
        Register();
        OpenBag();
        // The previous-page button is hidden on the first page, and the next-page button on the
        // last.
        Assert.False(Active(Bag + "btn_prePage"));
        Click(Bag + "btn_nextPage");
        Until(() => Label(Bag + "label_page") == "第2/2页");
        Assert.Single(Rows());
        Assert.Equal("1", Row(0, "label_number"));
        Assert.False(Active(Bag + "btn_nextPage"));
        Click(Bag + "btn_prePage");
        // Going back rebuilds page 1 with its three rows, so the wait covers both the label and
        // the row count.
        Until(() => Label(Bag + "label_page") == "第1/2页" && Rows().Length == 3);
    }

    [Fact]
    public void ItemDetailShowsTheItem()
    {
        Register();
        OpenBag();
        // Row 1 is the stack of 2, which the detail view repeats as the owned count.
        ClickRow(1, "btn_item");
        Assert.True(Active(Bag + "packageElementDetailUI_daoju"));
        Assert.Equal("经验丹", Label(Bag + "packageElementDetailUI_daoju/label_daojuDetail_name"));
        Assert.Equal("使用后获得100点经验", Label(Bag + "packageElementDetailUI_daoju/label_daojuDetail_des"));
        Assert.Equal("拥有: 2", Label(Bag + "packageElementDetailUI_daoju/label_daojuDetail_number"));
    }

    [Fact]
    public void UseItemSpendsItFromTheBag()
    {
        Register();
        OpenBag();
        ClickRow(0, "btn_item");
        Click(Bag + "packageElementDetailUI_daoju/btn_daojuDetail_add");
        Click(Bag + "packageElementDetailUI_daoju/btn_daojuDetail_add");
        // The use count starts at 1 and each add raises it by one: 1 + 2 = 3.
        Assert.Equal("3", Label(Bag + "packageElementDetailUI_daoju/label_daojuDetail_useNumber"));
        Click(Bag + "packageElementDetailUI_daoju/btn_daojuDetail_use");
        // Using 3 of the first stack's 5 leaves 2, and the pop-up reports 20 points each, 60 in
        // all.
        Until(() => Popped("使用了3个体力药水，恢复体力60点") && Row(0, "label_number") == "2");
    }

    [Fact]
    public void SellItemOnTheMarketTakesItOutOfTheBag()
    {
        Register();
        OpenBag();
        ClickRow(2, "btn_item");
        GameScene.Type(Bag + "packageElementDetailUI_daoju/numberInput", "2");
        Click(Bag + "packageElementDetailUI_daoju/btn_daojuDetail_shangjia");
        // A first try without a price is refused with a pop-up, checked with no wait.
        Assert.True(Popped("请输入大于0的上架价格"));
        GameScene.Type(Bag + "packageElementDetailUI_daoju/priceInput", "15");
        // The price label follows the typed price with no wait.
        Assert.Equal("15 元宝/个", Label(Bag + "packageElementDetailUI_daoju/label_daojuDetail_price"));
        Click(Bag + "packageElementDetailUI_daoju/btn_daojuDetail_shangjia");
        // Selling 2 of the third stack's 3 leaves 1; the row count stays 3 because the stack is
        // not emptied.
        Until(() => Popped("上架成功") && Rows().Length == 3 && Row(2, "label_number") == "1");
    }

    [Fact]
    public void GearTableListsTheSlotsPieces()
    {
        Register();
        OpenBag();
        OpenTable(2, "头盔");
        Until(() => Rows().Length == 1);
        // Slot 2's table holds its one starting piece, shown with level, quality colour, name and
        // +0.
        Assert.Equal("Lv.1 [ffffff]普通 [ffffff]皮盔 [00bfff]+0", Row(0, "label_itemName"));
        Assert.Matches(@"^\[00ff00\]\d+$", Row(0, "label_skill"));
        // Switching to slot 1 is not waited on for a reply, only for the title; its table is empty
        // because the starting weapon is worn.
        Click(Bag + "btn_zhuangbei_1");
        Until(() => Label(Bag + "label_title") == "装备-武器");
        Assert.Empty(Rows());
        Assert.True(Active(Bag + "noneItemObj"));
    }

    [Fact]
    public void GearDetailShowsThePiece()
    {
        Register();
        OpenDetail(3, "衣服");
        Assert.Equal("[ffff00]精良 [ffff00]布衣 [00bfff]+0", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_name"));
        Assert.Equal("[00ff00]可以穿戴", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_chuandai"));
        Assert.Equal("[ffffff]防御+10", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_skill_1"));
        Assert.StartsWith("[ffff00]", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_skill_3"));
        Assert.Equal("[00ff00]未锁定", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_lock"));
    }

    [Fact]
    public void WearMovesThePieceIntoItsSlot()
    {
        Register();
        OpenDetail(3, "衣服");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_chuan");
        // Once worn, the piece leaves the bag table, so no rows remain, and gear slot 3 then shows
        // its name in the quality colour.
        Until(() => Label(Bag + "label_result") == "穿戴成功" && Rows().Length == 0);
        OpenGear();
        Until(() => Label(Gear + "label_gearName_3") == "[ffff00]布衣+0");
    }

    [Fact]
    public void ForgeRaisesTheQuality()
    {
        Register();
        OpenDetail(2, "头盔");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_duanzao");
        Until(() => Label(Bag + "label_result") == "锻造成功: 皮盔 +0");
        // Forging the common helmet lifts its name to the yellow quality.
        Assert.StartsWith("[ffff00]精良", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_name"));
    }

    [Fact]
    public void ReforgeRedrawsTheSkillLines()
    {
        Register();
        OpenDetail(3, "衣服");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_chongzhu");
        Until(() => Label(Bag + "label_result") == "重铸成功: 布衣 +0");
        Assert.Equal("[ffffff]防御+10", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_skill_1"));
        Assert.Equal("[ffff00]" + GameDataManager.gameData_chongzhu.zhuangbei.skillStr[2], Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_skill_3"));
    }

    [Fact]
    public void EnchantWithCoinThenDiamond()
    {
        Register();
        OpenDetail(3, "衣服");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_coinfumo");
        // Each enchant raises the enchant count by one, 0 to 1 by coin and then 1 to 2 by diamond,
        // with strengthening left at +0.
        Until(() => Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_level") == "强化 +0  附魔 1" && Popped("附魔成功"));
        Assert.Equal("金币附魔成功: 布衣 +0", Label(Bag + "label_result"));
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_diamondfumo");
        Until(() => Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_level") == "强化 +0  附魔 2");
        Assert.Equal("元宝附魔成功: 布衣 +0", Label(Bag + "label_result"));
    }

    [Fact]
    public void StrengthenRaisesTheLevelAndBaseLines()
    {
        Register();
        OpenDetail(3, "衣服");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_qianghua");
        Until(() => Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_level") == "强化 +1  附魔 0" && Popped("强化装备成功"));
        Assert.EndsWith("[00bfff]+1", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_name"));
        // Strengthening once gives +1 and raises the base line from +10 to +11.
        Assert.Equal("[ffffff]防御+11", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_skill_1"));
    }

    [Fact]
    public void DismantleOnePaysCoinAndRemovesIt()
    {
        Register();
        OpenDetail(2, "头盔");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_fenjie");
        // Dismantling the helmet pays 40 coin, empties its table and closes the detail view.
        Until(() => Label(Bag + "label_result") == "分解获得40金币" && Rows().Length == 0);
        Assert.False(Active(Bag + "packageElementDetailUI_zhuangbei"));
    }

    [Fact]
    public void LockAndUnlock()
    {
        Register();
        OpenDetail(2, "头盔");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_lock");
        // The lock button toggles: locking turns the status red and the button text into unlock,
        // and a second click reverses both.
        Until(() => Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_lock") == "[ff0000]已锁定" && Popped("装备已锁定"));
        Assert.Equal("解锁", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_lockBtn"));
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_lock");
        Until(() => Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_lock") == "[00ff00]未锁定");
        Assert.Equal("锁定", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_lockBtn"));
    }

    [Fact]
    public void InlayAGemIntoASocket()
    {
        Register();
        OpenDetail(6, "饰品");
        Assert.Equal("空", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_kong_1"));
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_xiangqian_1");
        // The wait also covers the server block going away; then the socket texture shows the gem,
        // that socket's inlay button is hidden, and the item page's third stack drops from 3 to 2.
        Until(() => Label(Bag + "label_result") == "第1孔镶嵌宝石成功" && Popped("镶嵌成功，玉佩获得红宝石加成") && !Active("UI Root/PopUI/Panel_ui_serverBlock"));
        Assert.EndsWith("/3", GameScene.At(Bag + "packageElementDetailUI_zhuangbei/texture_zhuangbeiDetail_kong_1").GetComponent<UITexture>().mainTexture.name);
        Assert.False(Active(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_xiangqian_1"));
        Click(Bag + "btn_daoju");
        Until(() => Label(Bag + "label_title") == "背包" && Rows().Length == 3 && Row(2, "label_number") == "2");
    }

    [Fact]
    public void GearScreenShowsWornGearAndStats()
    {
        string account = Register();
        OpenBag();
        OpenGear();
        // The weapon is worn and the helmet slot empty, so only obj_none_2 shows; attack reads 34
        // and the VIP button is hidden for a new role.
        Assert.Equal("[ffffff]青铜剑+0", Label(Gear + "label_gearName_1"));
        Assert.False(Active(Gear + "obj_none_1"));
        Assert.True(Active(Gear + "obj_none_2"));
        Assert.Equal(account, Label(Gear + "label_name"));
        Assert.Equal("等级 1", Label(Gear + "label_level"));
        Assert.Equal("34", Label(Gear + "label_gongji"));
        Assert.False(Active(Gear + "btn_vip"));
    }

    [Fact]
    public void EmptySlotOpensTheBagTableOfThatSlot()
    {
        Register();
        OpenGear();
        Click(Gear + "btn_gear_2");
        Until(() => Active(Bag + "label_title") && Label(Bag + "label_title") == "装备-头盔" && Rows().Length == 1);
        Assert.Contains("皮盔", Row(0, "label_itemName"));
    }

    [Fact]
    public void ViewAWornPiece()
    {
        Register();
        OpenGear();
        Click(Gear + "btn_gear_1");
        // A worn piece opens the gear screen's own detail panel, not the bag's, and its close
        // button hides it again.
        Assert.True(Active(Gear + "packageElementDetailUI"));
        Assert.Equal("[ffffff]普通 [ffffff]青铜剑 [00bfff]+0", Label(Gear + "packageElementDetailUI/label_chosenGear_detail_name"));
        Assert.Equal("武器", Label(Gear + "packageElementDetailUI/label_chosenGear_detail_type"));
        Assert.Equal("[ffffff]攻击+12", Label(Gear + "packageElementDetailUI/label_chosenGear_detail_skill_1"));
        Click(Gear + "packageElementDetailUI/btn_chosenGear_detail_close");
        Assert.False(Active(Gear + "packageElementDetailUI"));
    }

    [Fact]
    public void UnequipEmptiesTheSlotAndLowersTheStats()
    {
        Register();
        OpenGear();
        Click(Gear + "btn_gear_1");
        Click(Gear + "packageElementDetailUI/btn_chosenGear_detail_xiezai");
        // Attack drops from 34 to 22, the 12 that the worn sword's attack line adds.
        Until(() => Active(Gear + "obj_none_1") && Label(Gear + "label_gongji") == "22");
    }

    [Fact]
    public void VipTiersPageFromOneToTen()
    {
        Register();
        OpenGear();
        Click(Gear + "btn_vip_question");
        Assert.Equal("贵族1需要10点", Label(Gear + "obj_vip_question/label_vip_question_info"));
        Assert.False(Active(Gear + "obj_vip_question/btn_vip_question_previous"));
        Click(Gear + "obj_vip_question/btn_vip_question_next");
        Assert.Equal("贵族2需要100点", Label(Gear + "obj_vip_question/label_vip_question_info"));
        Assert.Equal("专属称号：贵族2", Label(Gear + "obj_vip_question/label_vip_question_des_10"));
        for (int i = 0; i < 8; i++) Click(Gear + "obj_vip_question/btn_vip_question_next");
        // Tier 1 shows first with no previous button; one next click gives tier 2 and eight more
        // reach tier 10, where next is hidden.
        Assert.Equal("贵族10需要50000点", Label(Gear + "obj_vip_question/label_vip_question_info"));
        Assert.False(Active(Gear + "obj_vip_question/btn_vip_question_next"));
    }

    [Fact]
    public void DismantleAllEmptiesTheBagGear()
    {
        Register();
        OpenGear();
        Click(Gear + "btn_yijianfenjie");
        Click(Gear + "panel_yijianfenjie/btn_yijianfenjie_yes");
        // All four pieces go at 40 coin each, 160 in all, so the accessory table opened afterwards
        // is empty.
        Until(() => Popped("一键分解了4件装备，获得160金币"));
        Click(Gear + "btn_close");
        OpenBag();
        OpenTable(6, "饰品");
        Assert.Empty(Rows());
    }

    // The gear tab opens from a tab other than battle, and the next tab opened is filled.
    [Fact]
    public void GearTabOpensFromAnyTabAndTheNextTabIsFilled()
    {
        Register();
        Tab("btn_2_info");
        // The info tab is opened first so that the gear tab is entered from it and not from
        // battle.
        Until(() => Active("UI Root/Panel_ui_1_tiejiangpu(Clone)"));
        OpenGear();
        Tab("btn_2_info");
        Until(() => Active("UI Root/Panel_ui_1_tiejiangpu(Clone)/label_title") && Label("UI Root/Panel_ui_1_tiejiangpu(Clone)/label_title") == "积分铁匠铺");
        Assert.False(Active(Gear));
    }

    [Fact]
    public void RefusedGearActionsChangeNothingAndLockedGearSurvivesDismantling()
    {
        Register();
        OpenDetail(3, "衣服");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_duanzao");
        // Forging the yellow-quality clothes is refused for lack of coin and leaves the quality
        // and the result label unchanged.
        Until(() => Popped("金币不足"));
        Assert.StartsWith("[ffff00]精良", Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_name"));
        Assert.Equal("", Label(Bag + "label_result"));
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_lock");
        Until(() => Label(Bag + "packageElementDetailUI_zhuangbei/label_zhuangbeiDetail_lock") == "[ff0000]已锁定");
        Click(Bag + "packageElementDetailUI_zhuangbei/btn_zhuangbeiDetail_fenjie");
        // A locked piece cannot be dismantled on its own, and the pop-up is checked with no wait.
        Assert.True(Popped("装备已锁定，请先解锁再分解"));
        OpenGear();
        Click(Gear + "btn_yijianfenjie");
        Click(Gear + "panel_yijianfenjie/btn_yijianfenjie_yes");
        // Dismantle-all skips the locked clothes: 3 pieces and 120 coin instead of 4 and 160, so
        // the clothes table keeps its one row.
        Until(() => Popped("一键分解了3件装备，获得120金币"));
        Click(Gear + "btn_close");
        OpenBag();
        OpenTable(3, "衣服");
        Until(() => Rows().Length == 1);
    }
}
