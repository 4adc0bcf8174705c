// The host's part of the level for the plants (lanes 1 and 4), each planted by its card. Lane 1:
// a 向日葵 tosses 叶绿素 all level; a 豌豆射手, a 双重豌豆 (they pair now and then: "xm"/"ja") and a
// 寒冰豌豆 shoot the lane's zombies; a 磁力菇 falls asleep by day until a 咖啡豆 wakes it (30 s), then
// pulls the buckets off two 铁桶僵尸 one after the other; a 闪电芦苇 strikes and chains (electric
// deaths) while lane 2 is empty (52 s) and is dug up before lane 2's last zombie comes (76 s). Lane 4: a 土豆地雷 arms,
// surfaces and blows up the first zombie, stunning the bucket behind it (~18 s); a 坚果墙 holds the
// zombies while a 玉米投手 lobs kernels and butter at them; a 樱桃炸弹 burns them to ash and shakes
// the camera (50 s, lanes 3 and 5 are clear there then); a 拳击白菜 behind the wall punches the next
// ones and a 竹筒炮手 shoots the last. The "植物:" line shows what the unit lines do not.
using System;
using System.Linq;
using UnityEngine;

public static partial class Level
{
    static partial void 安排_植物()
    {
        Data_UI_卡牌 卡牌(GameObject 预制体) => Scene.卡牌(预制体.GetComponent<Data_单位主属性>().属性_名字, Data_UI_卡牌.类型_卡牌类型.种植, 预制体);
        var 向日葵 = 卡牌(Plants.向日葵());
        var 豌豆射手 = 卡牌(Plants.豌豆射手());
        var 双重豌豆 = 卡牌(Plants.双重豌豆());
        var 寒冰豌豆 = 卡牌(Plants.寒冰豌豆());
        var 磁力菇 = 卡牌(Plants.磁力菇());
        var 咖啡豆 = 卡牌(Plants.咖啡豆());
        var 闪电芦苇 = 卡牌(Plants.闪电芦苇());
        var 土豆地雷 = 卡牌(Plants.土豆地雷());
        var 坚果墙 = 卡牌(Plants.坚果墙());
        var 玉米投手 = 卡牌(Plants.玉米投手());
        var 樱桃炸弹 = 卡牌(Plants.樱桃炸弹());
        var 拳击白菜 = 卡牌(Plants.拳击白菜());
        var 竹筒炮手 = 卡牌(Plants.竹筒炮手());
        var 铲子 = Scene.卡牌("铲子", Data_UI_卡牌.类型_卡牌类型.铲除);

        // Lane 1.
        在(0, () => Scene.使用(向日葵, 1, 1));
        在(1, () => Scene.使用(豌豆射手, 1, 2));
        在(1, () => Scene.使用(双重豌豆, 1, 3));
        在(2, () => Scene.使用(寒冰豌豆, 1, 4));
        在(6, () => Scene.出现(Zombies.普通僵尸(), 1));
        在(20, () => Scene.使用(磁力菇, 1, 6));
        在(26, () => Scene.出现(Zombies.普通僵尸("铁桶", 1100), 1));
        在(30, () => Scene.使用(咖啡豆, 1, 6));
        在(38, () => Scene.出现(Zombies.普通僵尸("铁桶", 1100), 1));
        在(52, () => Scene.使用(闪电芦苇, 1, 5));
        在(53, () => { Scene.出现(Zombies.普通僵尸(), 1); Scene.出现(Zombies.普通僵尸(), 1, 9.6f); });
        在(54, () => { Scene.出现(Zombies.普通僵尸(), 1); Scene.出现(Zombies.普通僵尸(), 1, 9.6f); });
        在(55, () => Scene.出现(Zombies.普通僵尸(), 1));
        在(63, () => Scene.出现(Zombies.普通僵尸("路障", 370), 1));
        在(64, () => Scene.出现(Zombies.普通僵尸(), 1));
        在(67, () => Scene.出现(Zombies.普通僵尸(), 1));
        在(68, () => Scene.出现(Zombies.普通僵尸(), 1));
        在(76, () => Scene.使用(铲子, 1, 5));

        // Lane 4.
        在(0, () => Scene.使用(土豆地雷, 4, 7));
        在(9, () => Scene.出现(Zombies.普通僵尸(), 4));
        在(11, () => Scene.出现(Zombies.普通僵尸("铁桶", 1100), 4));
        在(16, () => Scene.使用(坚果墙, 4, 6));
        在(20, () => Scene.使用(玉米投手, 4, 2));
        在(24, () => Scene.出现(Zombies.普通僵尸(), 4));
        在(27, () => Scene.出现(Zombies.普通僵尸("路障", 370), 4));
        在(50, () => Scene.使用(樱桃炸弹, 4, 7));
        在(53, () => Scene.使用(拳击白菜, 4, 5));
        在(55, () => Scene.出现(Zombies.普通僵尸(), 4));
        在(57, () => Scene.出现(Zombies.普通僵尸(), 4));
        在(59, () => Scene.出现(Zombies.普通僵尸(), 4));
        在(78, () => Scene.使用(竹筒炮手, 4, 1));
        在(80, () => Scene.出现(Zombies.普通僵尸("路障", 370), 4));
        在(84, () => Scene.出现(Zombies.普通僵尸(), 4));

        状态行 += 植物状态;
    }

    /// <summary>The plants' states the unit lines do not show (lanes 1, 3 and 4), the stuns, and the camera's shake.</summary>
    static void 植物状态()
    {
        var 状态 = Scene.游戏管理器.Obj总单位集.Where(u => u != null && u.判断_行 != 2 && u.判断_行 != 5).Select(u =>
        {
            string s = "";
            var 等级 = u.GetComponent<AI_豌豆射手>()?.Data_等级 ?? u.GetComponent<AI_双重豌豆>()?.Data_等级 ?? u.GetComponent<AI_寒冰豌豆>()?.Data_等级;
            if (等级 != null && 等级.gameObject.activeSelf) s = $" 等级 {u.经验_等级} 图像 {等级.sprite.name}";
            var 地雷 = u.GetComponent<AI_土豆地雷>();
            if (地雷 != null) s = 地雷.状态_出土状态 ? " 出土" : $" 埋着 {u.攻击_间隔:F0}/{u.攻击_间隔上限:F0}";
            if (u.GetComponent<AI_坚果墙>() != null) s = " 磨损 hp" + u.抗性_生命值_状态;
            var 磁力菇 = u.GetComponent<AI_磁力菇>();
            if (磁力菇 != null) s = u.状态_蘑菇睡觉 ? " 睡觉" : 磁力菇.Data_铁制品 != null ? " 吸着铁制品" : "";
            if (u.GetComponent<AI_玉米投手>()?.状态_投掷黄油 == true) s = " 拿着黄油";
            var 芦苇 = u.GetComponent<AI_闪电芦苇>();
            if (芦苇 != null && 芦苇.判断_目标集.Count > 0) s = $" 上次击中 {芦苇.判断_目标集.Count}";
            if (u.GetComponent<AI_拳击白菜>() != null && u.状态_Buff_拳击白菜 > 0) s = $" 范围内另有 {u.状态_Buff_拳击白菜}";
            if (u.状态_晕厥 > 0) s += $" 晕厥 {u.状态_晕厥:F1}";
            return s == "" ? "" : $"{u.属性_名字} 行 {u.判断_行}{s}";
        }).Where(s => s != "").ToList();
        var 镜头 = Camera.main.transform.position;
        if (Mathf.Abs(镜头.x - 0.8f) + Mathf.Abs(镜头.y) > 0.001f) 状态.Add($"镜头 震动 ({镜头.x:F3}, {镜头.y:F3})");
        if (状态.Count > 0) Console.WriteLine("   植物: " + string.Join("; ", 状态));
    }
}
