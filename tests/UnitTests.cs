using UnityEngine;
using Xunit;
using static Helpers;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Lanes, and the unit rules of Data_单位主属性.</summary>
public class UnitTests
{
    static void 伤害(Data_单位主属性 目标, float 伤害, float 方向 = 1, 伤害_属性类型 属性 = 伤害_属性类型.物理, float 击退 = 0, float 穿透下限 = 0, float 防具穿透 = 0)
        => 输出.输出_伤害(目标.gameObject, null, 伤害, 0, 击退, 方向, 属性, 伤害_弹药类型.直接, 穿透下限, 防具穿透);

    [Fact]
    public void 进入行的单位得到行号_登记并换层_技能也得到行号()
    {
        Scene.Build();
        var 单位 = 放置(Plants.豌豆射手(), 2, Scene.列X(3));
        var 技能 = Object.Instantiate(Field.繁花轰击(), new Vector3(Scene.列X(5), Scene.行Y(4)), Quaternion.identity);
        Engine.Step();

        Assert.Equal(2, 单位.判断_行);
        Assert.Contains(单位, Scene.游戏管理器.单位集_获取(2));
        Assert.Null(Scene.游戏管理器.单位集_获取(1));
        Assert.Equal(Scene.层_单位1行, 单位.gameObject.layer);
        Assert.Equal(4, 技能.GetComponent<Data_技能主属性>().判断_行);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 护盾分担伤害_溢出转给本体()
    {
        Scene.Build();
        var 僵尸 = 放置(Zombies.普通僵尸("路障", 30), 3, Scene.列X(7));

        // 防具穿透 0.2: 40 of 50 go to the shield, which breaks at 30; 10 + 10 carried reach the body.
        伤害(僵尸, 50, 防具穿透: 0.2f);
        Assert.Equal(0, 僵尸.抗性_防具_生命值);
        Assert.Equal(250, 僵尸.抗性_生命值);

        // With the shield gone, the whole hit reaches the body.
        伤害(僵尸, 50, 防具穿透: 0.2f);
        Assert.Equal(200, 僵尸.抗性_生命值);
    }

    [Fact]
    public void 护甲_穿透下限与非物理减半_基础伤害抗性()
    {
        Scene.Build();
        var 单位 = 放置(Plants.豌豆射手(), 3, Scene.列X(2));
        单位.抗性_护甲 = 200;
        Engine.Step();

        // A ratio below 0.1 is raised to 0.1: 100 damage against 200 armour still deals 10.
        伤害(单位, 100, 穿透下限: 0);
        Assert.Equal(290, 单位.抗性_生命值);

        单位.抗性_护甲 = 40;
        Engine.Step();
        伤害(单位, 50);
        Assert.Equal(280, 单位.抗性_生命值);
        伤害(单位, 50, 属性: 伤害_属性类型.闪电);
        Assert.Equal(250, 单位.抗性_生命值);

        // The unit's base resistance halves the hit before armour, and stays so frame after frame.
        单位.属性_伤害抗性 = 0.5f;
        Engine.Step();
        伤害(单位, 100);
        Assert.Equal(240, 单位.抗性_生命值);
    }

    [Fact]
    public void 击退限制在正负20_治疗不超过上限()
    {
        Scene.Build();
        var 僵尸 = 放置(Zombies.普通僵尸(), 3, Scene.列X(7));

        伤害(僵尸, 0, 方向: 1, 击退: 100);
        Assert.Equal(20, 僵尸.移动_击退);
        伤害(僵尸, 0, 方向: -1, 击退: 100);
        Assert.Equal(-20, 僵尸.移动_击退);
        // Below 1 after resistance, knockback is dropped.
        伤害(僵尸, 0, 方向: 1, 击退: 0.5f);
        Assert.Equal(0, 僵尸.移动_击退);

        僵尸.抗性_生命值 = 250;
        输出.输出_治疗(僵尸.gameObject, null, 50);
        Assert.Equal(270, 僵尸.抗性_生命值);
    }

    [Fact]
    public void 状态每帧由基础值重建_效果按顺序叠加()
    {
        Scene.Build();
        var 单位 = 放置(Plants.豌豆射手(), 3, Scene.列X(2));
        单位.抗性_护甲 = 40;
        单位.装备_坚果壳 = true;
        单位.状态_中毒_除草剂 = 单位.状态_深度冰冻 = 0.5f;
        单位.状态_巨人狂暴 = 单位.状态_冰冻 = 0.5f;
        Engine.Step();

        // Gear +20, herbicide halves, deep freeze takes 25: (40 + 20) * 0.5 - 25.
        Assert.Equal(5, 单位.状态_护甲, 3);
        // Rage +2 before freeze ×0.6.
        Assert.Equal(1.8f, 单位.状态_全局动画, 3);

        单位.状态_Buff_玉米投手黄油 = 0.5f;
        Engine.Step();
        Assert.Equal(0, 单位.状态_全局动画);

        // Once the effects run out, nothing piles up: the values are the base ones again.
        Engine.Run(1);
        Assert.Equal(60, 单位.状态_护甲);
        Assert.Equal(1, 单位.状态_全局动画);
    }

    [Fact]
    public void 毒素流血每秒一跳_水壶每秒治疗_伤害文字显示并消失()
    {
        Scene.Build();
        var 单位 = 放置(Plants.豌豆射手(), 3, Scene.列X(2));
        单位.抗性_伤害_毒素 = 0.5f;
        单位.状态_中毒_除草剂 = 单位.状态_鬼针草流血 = 1.5f;
        Engine.Run(1.1f);
        // Herbicide 20 × 0.5 and bleed 10, once in the second.
        Assert.Equal(280, 单位.抗性_生命值);
        Assert.Contains(Engine.SceneRoots, o => o.name == "Obj_伤害文字(Clone)" && o.GetComponent<UnityEngine.UI.Text>().text == "10");

        单位.状态_中毒_除草剂 = 单位.状态_鬼针草流血 = 0;
        单位.状态_水壶 = 10;
        Engine.Run(1.1f);
        Assert.Equal(295, 单位.抗性_生命值);
        Engine.Run(1.1f);
        Assert.Equal(300, 单位.抗性_生命值);
        Engine.Run(1.2f);
        Assert.DoesNotContain(Engine.SceneRoots, o => o.name == "Obj_伤害文字(Clone)");
        Assert.Equal(0, Engine.ErrorCount);
    }
}
