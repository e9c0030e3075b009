/*
 * Holds the game's fixed display texts and lookup tables as static fields. The NGUI colour
 * prefixes are ready at load. The five lists stay null until Set_AllData, or their own setter,
 * fills them. Each setter replaces its list with a new one, so calling it again adds no
 * duplicates. Callers index the lists by game values: rate, buwei, skill name, VIP level, and VIP
 * level × 10 + row.
 */
using System.Collections.Generic;

/*
 * 游戏文字表（颜色、装备品质、部位、技能、贵族）
 *
 * 部位 buwei 1..6：1 武器，2 头盔，3 衣服，4 腰带，5 鞋子，6 饰品（0 不用）
 * 品质 rate 0..3：0 普通，1 精良，2 史诗，3 传说
 * 技能名 → 特效编号 effect_<n>_（服务器 jineng.name 只能用这些名字）：
 *   普攻=0，烈焰斩=1，寒冰诀=2，雷霆击=3，回春术=4，金刚体=5，疾风剑=6，破甲击=7，吸血术=8
 */
public static class GameTextManager {

    /*
     * NGUI 颜色
     */

    public static string white = "[ffffff]";
    public static string yellow = "[ffff00]";
    public static string orange = "[ff8000]";
    public static string red = "[ff0000]";
    public static string green = "[00ff00]";
    public static string blue = "[00bfff]";
    public static string purple = "[cc00ff]";

    /// <summary>
    /// Four entries at indexes 0 to 3; any rate outside that range throws when used as an index.
    /// </summary>
    public static List<string> gearRateName;
    /// <summary>
    /// Entry 0 is an empty placeholder so that a buwei value indexes directly. The bag screen
    /// passes its table index plus one.
    /// </summary>
    public static List<string> gearTypeName;
    /// <summary>
    /// Keyed by exact skill name. GameSoundManager only checks whether the found index is above 0.
    /// </summary>
    public static Dictionary<string, int> skillIndex;
    /// <summary>
    /// Entry v is the cumulative total needed for VIP level v. For example, a total of 150 reaches
    /// entry 2 (100) but not entry 3 (300).
    /// </summary>
    public static List<long> vipLevel;
    public static List<string> vipReward;

    public static void Set_AllData()
    {
        Set_gearRateName();
        Set_gearTypeName();
        Set_skillIndex();
        Set_vipLevel();
        Set_vipReward();
    }

    /*
     * 装备品质，下标为 GameDataManager.GetZhuangbeiRate 的返回值
     */

    public static void Set_gearRateName()
    {
        gearRateName = new List<string>();
        gearRateName.Add("普通");
        gearRateName.Add("精良");
        gearRateName.Add("史诗");
        gearRateName.Add("传说");
    }

    /*
     * 装备部位，下标为 buwei（1..6）
     */

    public static void Set_gearTypeName()
    {
        gearTypeName = new List<string>();
        gearTypeName.Add("");
        gearTypeName.Add("武器");
        gearTypeName.Add("头盔");
        gearTypeName.Add("衣服");
        gearTypeName.Add("腰带");
        gearTypeName.Add("鞋子");
        gearTypeName.Add("饰品");
    }

    /*
     * 技能名 → 特效编号
     */

    public static void Set_skillIndex()
    {
        skillIndex = new Dictionary<string, int>();
        skillIndex["普攻"] = 0;
        skillIndex["烈焰斩"] = 1;
        skillIndex["寒冰诀"] = 2;
        skillIndex["雷霆击"] = 3;
        skillIndex["回春术"] = 4;
        skillIndex["金刚体"] = 5;
        skillIndex["疾风剑"] = 6;
        skillIndex["破甲击"] = 7;
        skillIndex["吸血术"] = 8;
    }

    /*
     * 贵族等级所需累计充值，贵族0..10；最后一项没有角色能达到
     */

    public static void Set_vipLevel()
    {
        vipLevel = new List<long>();
        vipLevel.Add(0);
        vipLevel.Add(10);
        vipLevel.Add(100);
        vipLevel.Add(300);
        vipLevel.Add(500);
        vipLevel.Add(1000);
        vipLevel.Add(2000);
        vipLevel.Add(5000);
        vipLevel.Add(10000);
        vipLevel.Add(20000);
        vipLevel.Add(50000);
        // Gives level 10 an entry after it, which no total can reach.
        vipLevel.Add(long.MaxValue);
    }

    /*
     * 贵族特权，每级 10 行，下标为 贵族等级*10+行
     */

    public static void Set_vipReward()
    {
        vipReward = new List<string>();

        vipReward.Add("暂无贵族特权");
        vipReward.Add("累计充值即可成为贵族1");
        // Pads level 0 out to ten rows so that level v's block starts at index v × 10. The loop
        // below adds ten rows per level, giving 110 entries in all.
        for (int i = 2; i < 10; i++)
        {
            vipReward.Add("");
        }

        for (int vip = 1; vip <= 10; vip++)
        {
            // For example, level 3 fills indexes 30 to 39, and index 31 reads 战斗经验+15%.
            vipReward.Add("每日体力上限+" + (vip * 10));
            vipReward.Add("战斗经验+" + (vip * 5) + "%");
            vipReward.Add("战斗金币+" + (vip * 5) + "%");
            vipReward.Add("装备掉落率+" + (vip * 2) + "%");
            vipReward.Add("竞技场积分+" + (vip * 5) + "%");
            vipReward.Add("挖矿产出+" + (vip * 5) + "%");
            vipReward.Add("强化成功率+" + vip + "%");
            vipReward.Add("背包格子+" + (vip * 5));
            vipReward.Add("每日赠送元宝" + (vip * 10));
            vipReward.Add("专属称号：贵族" + vip);
        }
    }
}
