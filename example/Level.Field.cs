// The host's part of the level for the field (lane 2): a falling 叶绿素 picked up by a click, the
// cards used on the tiles (plant, a refused plant, upgrade, gear, skills, shovel), six leaf plants
// in one column under the 绿化带 passive, and at the end a zombie that nothing stops reaching the
// defeat boundary. The counter (with its English label), the defeat flag, lane 2's tile markers
// and the units' states get their own lines.
using System;
using System.Linq;
using UnityEngine;

public static partial class Level
{
    static partial void 安排_场地()
    {
        var UIM = Scene.UI管理器;
        PlayerPrefs.SetInt("设置_英语", 1);
        var 种植 = Scene.卡牌("豌豆射手", Data_UI_卡牌.类型_卡牌类型.种植, Plants.豌豆射手());
        var 升级 = Scene.卡牌("寒冰豌豆", Data_UI_卡牌.类型_卡牌类型.升级, Plants.寒冰豌豆());
        var 水壶 = Scene.卡牌("水壶", Data_UI_卡牌.类型_卡牌类型.技能);
        var 繁花轰击 = Scene.卡牌("繁花轰击", Data_UI_卡牌.类型_卡牌类型.技能, Field.繁花轰击());
        var 铲除 = Scene.卡牌("铲子", Data_UI_卡牌.类型_卡牌类型.铲除);
        var 装备 = new[] { "绿叶印记", "坚果壳", "锯齿叶" }.Select(名 => Scene.卡牌(名, Data_UI_卡牌.类型_卡牌类型.装备)).ToArray();

        // A falling 叶绿素 stops on lane 2 and waits for the click that picks it up.
        Data_叶绿素 叶绿素 = null;
        在(0, () =>
        {
            叶绿素 = UnityEngine.Object.Instantiate(Field.叶绿素(Data_叶绿素.类型_叶绿素类型.天降), new Vector3(Scene.列X(6), 6), Quaternion.identity).GetComponent<Data_叶绿素>();
            叶绿素.速度_Y速度 = -1.5f;
            叶绿素.位置_Y落点 = Scene.行Y(2);
        });
        在(5, () => 叶绿素.事件_拾取());

        // The plant card: its markers, the plant, then a refused click on the occupied tile.
        在(6, () => UIM.卡牌_选中卡牌 = 种植);
        在(8, () => Scene.使用(种植, 2, 2));
        在(10, () => Scene.使用(种植, 2, 2));
        在(11, () => { if (UIM.卡牌_选中卡牌 == 种植) UIM.卡牌_选中卡牌 = null; });

        // The 豌豆射手 reaches level 1 on a zombie and is upgraded; the 寒冰豌豆 freezes the next one.
        在(12, () => Scene.出现(Zombies.普通僵尸("路障", 100), 2));
        在(36, () => Scene.使用(升级, 2, 2));
        在(38, () => Scene.出现(Zombies.普通僵尸(), 2));
        for (int i = 0; i < 装备.Length; i++)
        {
            var 卡牌 = 装备[i];
            在(40 + 2 * i, () => Scene.使用(卡牌, 2, 2));
        }
        在(46, () => Scene.使用(水壶, 2, 2));
        在(48, () => Scene.使用(繁花轰击, 2, 5));
        在(62, () => Scene.使用(铲除, 2, 2));

        // Six 豌豆射手 in column 6 (placed as the sandbox does) under the 绿化带 passive.
        在(64, () =>
        {
            UIM.被动技能_绿化带 = true;
            for (int i = 0; i < 6; i++)
                UnityEngine.Object.Instantiate(Plants.豌豆射手(), new Vector3(Scene.列X(6), Scene.行Y(2)), Quaternion.identity);
        });
        在(70, () => UIM.被动技能_绿化带 = false);
        在(75, () => Scene.使用(铲除, 2, 6));

        // A zombie that nothing stops walks to the defeat boundary.
        在(78, () => Scene.出现(Zombies.普通僵尸(), 2));

        状态行 += () => Console.WriteLine($"   {Scene.叶绿素标题.text} {UIM.UI_叶绿素显示.text}, 失败 {UIM.状态_失败}"
            + (UIM.UI_失败界面.gameObject.activeSelf ? ", 失败界面 显示" : ""));
        状态行 += () =>
        {
            var 标记 = Enumerable.Range(1, Scene.列数).Select(列 => Scene.格子[2, 列].UI_标记)
                .Select(标 => 标.gameObject.activeSelf ? 标.sprite.name.Replace("UI_对话框_", "") : "--").ToList();
            if (标记.Any(标 => 标 != "--")) Console.WriteLine("   格子标记 行2: " + string.Join(" ", 标记));
        };
        状态行 += () =>
        {
            var 状态 = 计数(Scene.游戏管理器.Obj总单位集.Where(u => u != null).Select(状态描述).Where(s => s != ""));
            if (状态.Count > 0) Console.WriteLine("   状态: " + string.Join("; ", 状态));
        };
    }

    /// <summary>A unit's gear and timed states that the unit line does not show.</summary>
    static string 状态描述(Data_单位主属性 单位)
    {
        string 状态 = 单位.经验_等级 > 0 && 单位.判断_行 == 2 ? $" 等级 {单位.经验_等级}" : "";
        if (!string.IsNullOrEmpty(单位.装备_名字)) 状态 += " 装备 " + 单位.装备_名字;
        if (单位.状态_水壶 > 0) 状态 += $" 水壶 {单位.状态_水壶:F1}";
        if (单位.状态_Buff_绿化带 > 0) 状态 += $" 绿化带 {单位.状态_Buff_绿化带:F1}";
        if (单位.状态_冰冻 > 0) 状态 += $" 冰冻 {单位.状态_冰冻:F1}";
        if (单位.状态_寒冰豌豆_脆弱冰冻 > 0) 状态 += $" 脆弱 {单位.状态_寒冰豌豆_脆弱冰冻:F1}";
        if (单位.状态_Buff_玉米投手黄油 > 0) 状态 += $" 黄油 {单位.状态_Buff_玉米投手黄油:F1}";
        return 状态 == "" ? "" : $"{单位.属性_名字} 行 {单位.判断_行}{状态}";
    }
}
