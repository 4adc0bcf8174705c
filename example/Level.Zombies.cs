// The host's part: the zombies' share of the level, in lane 5, held by 豌豆射手 planted by card.
// Each zombie walks (or flies) in from the right and its job shows in the per-second lines: the
// cone (3 s) and the bucket (45 s) wear through their stages, drop and bite the front plant; the
// flag (20 s, 90 s) speeds up the plain zombies of every lane ("旗帜:" line); the pigeon keeper
// (32 s) throws five crumbs and, armless, throws none on its next spell; the imp (58 s) bites; the
// pigeon (62 s) flies at 2.5, lands on the front plant to peck it, flies on once it is eaten and
// falls when it is shot.
using System;
using System.Linq;

public static partial class Level
{
    static partial void 安排_僵尸()
    {
        // The player holds the lane with 豌豆射手 planted by card: columns 1 and 8 from the start and
        // column 2 before the bucket comes; every 5 s a tile of these that was eaten is planted again.
        var 卡牌 = Scene.卡牌("豌豆射手", Data_UI_卡牌.类型_卡牌类型.种植, Plants.豌豆射手());
        for (int 秒 = 0; 秒 < 时长; 秒 += 5)
            foreach (int 列 in 秒 < 45 ? new[] { 1, 8 } : new[] { 1, 2, 8 })
                在(秒, () => { if (!Scene.格子[5, 列].属性_存在单位.Any(u => u != null && u.种植_普通)) Scene.使用(卡牌, 5, 列); });
        在(3, () => Scene.出现(Zombies.普通僵尸("路障", 370), 5));
        在(20, () => Scene.出现(Zombies.旗帜僵尸(), 5));
        在(32, () => Scene.出现(Zombies.养鸽僵尸(), 5));
        在(45, () => Scene.出现(Zombies.普通僵尸("铁桶", 1100), 5));
        在(58, () => Scene.出现(Zombies.小鬼僵尸(), 5));
        在(62, () => Scene.出现(Zombies.僵尸鸽子(), 5));
        在(90, () => Scene.出现(Zombies.旗帜僵尸(), 5));
        在(92, () => Scene.出现(Zombies.普通僵尸(), 5));
        状态行 += 僵尸状态;
    }

    /// <summary>What the unit lines do not show: who carries the flag's buff, and the pigeons' height and collision type.</summary>
    static void 僵尸状态()
    {
        var 单位 = Scene.游戏管理器.Obj总单位集.Where(u => u != null).ToList();
        var 旗帜 = 单位.Where(u => u.状态_旗帜 > 0).Select(u => u.属性_名字 + "(行" + u.判断_行 + ")").ToList();
        if (旗帜.Count > 0) Console.WriteLine("   旗帜: " + string.Join(", ", 旗帜));
        foreach (var 鸽子 in 单位.Where(u => u.属性_名字 == "僵尸鸽子"))
            Console.WriteLine($"   僵尸鸽子 高度 {鸽子.判断_高度:F2} {鸽子.判断_碰撞类型}");
    }
}
