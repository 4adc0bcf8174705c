// The host's part: a short scripted level played through the stand-in frame loop. The scene is
// built, the parts of the level (this file and Level.*.cs) put their plants, zombies and clicks on
// the timeline, and each second of game time prints one line per living unit, then the field's
// state. At the end: the 叶绿素 count, whether the level was lost, and the engine's logged errors.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Level
{
    static readonly List<(float 时间, Action 动作)> 日程 = new List<(float, Action)>();

    /// <summary>Puts an action on the timeline at a second of game time.</summary>
    static void 在(float 时间, Action 动作) => 日程.Add((时间, 动作));

    static partial void 安排_场地();
    static partial void 安排_植物();
    static partial void 安排_僵尸();

    public const float 时长 = 120;

    public static void Play()
    {
        Scene.Build();
        日程.Clear();
        安排_核心();
        安排_场地();
        安排_植物();
        安排_僵尸();
        var 场景 = new HashSet<GameObject>(Engine.SceneRoots);
        var 顺序 = 日程.OrderBy(e => e.时间).ToList();
        int 下一个 = 0;
        for (int 秒 = 0; 秒 <= 时长; 秒++)
        {
            for (; 下一个 < 顺序.Count && 顺序[下一个].时间 <= 秒; 下一个++) 顺序[下一个].动作();
            Console.WriteLine($"-- {秒,3} s");
            foreach (var 单位 in Scene.游戏管理器.Obj总单位集.Where(u => u != null))
                Console.WriteLine("   " + 描述(单位));
            var 其他 = 计数(Engine.SceneRoots.Where(o => !场景.Contains(o) && o.GetComponent<Data_单位主属性>() == null).Select(o => o.name));
            if (其他.Count > 0) Console.WriteLine("   其他: " + string.Join(", ", 其他));
            状态行?.Invoke();
            Engine.Run(1);
        }
        Console.WriteLine($"叶绿素 {Scene.UI管理器.属性_叶绿素}, 失败 {Scene.UI管理器.状态_失败}, errors {Engine.ErrorCount}");
    }

    /// <summary>Each distinct entry once, with "xN" when it stands N times.</summary>
    static List<string> 计数(IEnumerable<string> 项) => 项.GroupBy(s => s).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key).ToList();

    /// <summary>Extra lines for what the unit lines do not show (the parts add to it).</summary>
    static Action 状态行;

    public static string 描述(Data_单位主属性 单位)
    {
        string 防具 = 单位.抗性_防具_生命值上限 > 0 ? $" 防具 {单位.抗性_防具_生命值,5:F0}" : "";
        return $"{单位.属性_名字,-6} 行 {单位.判断_行} x {单位.transform.position.x,6:F2} 生命 {单位.抗性_生命值,5:F0}{防具} {单位.动画_当前动画}";
    }

    /// <summary>Lane 3: a 豌豆射手 planted by its card shoots a 普通僵尸 walking down the lane.</summary>
    static void 安排_核心()
    {
        var 卡牌 = Scene.卡牌("豌豆射手", Data_UI_卡牌.类型_卡牌类型.种植, Plants.豌豆射手());
        在(0, () => Scene.使用(卡牌, 3, 1));
        在(2, () => Scene.出现(Zombies.普通僵尸(), 3));
    }
}
