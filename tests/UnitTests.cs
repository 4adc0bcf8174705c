using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Jobs 1 and 2: lanes, and the unit rules of Data_单位主属性.</summary>
public class UnitTests
{
    static Data_单位主属性 放置(GameObject 预制体, int 行, int 列)
    {
        var 单位 = Object.Instantiate(预制体, new Vector3(Scene.列X(列), Scene.行Y(行)), Quaternion.identity).GetComponent<Data_单位主属性>();
        Engine.Step();
        return 单位;
    }

    static void 伤害(Data_单位主属性 目标, float 伤害, float 方向 = 1, 伤害_属性类型 属性 = 伤害_属性类型.物理, float 击退 = 0, float 穿透下限 = 0, float 防具穿透 = 0)
        => 输出.输出_伤害(目标.gameObject, null, 伤害, 0, 击退, 方向, 属性, 伤害_弹药类型.直接, 穿透下限, 防具穿透);

    [Fact]
    public void 进入行的单位得到行号_登记并换层_技能也得到行号()
    {
        Scene.Build();
        var 单位 = 放置(Plants.豌豆射手(), 2, 3);
        var 技能 = Object.Instantiate(Field.技能效果("钉耙"), new Vector3(Scene.列X(5), Scene.行Y(4)), Quaternion.identity);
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
        var 僵尸 = 放置(Zombies.普通僵尸("路障", 30), 3, 7);

        // 防具穿透 0.2: 40 of 50 go to the shield, which breaks at 30; 10 + 10 carried reach the body.
        伤害(僵尸, 50, 防具穿透: 0.2f);
        Assert.Equal(0, 僵尸.抗性_防具_生命值);
        Assert.Equal(250, 僵尸.抗性_生命值);

        // With the shield gone, the whole hit reaches the body.
        伤害(僵尸, 50, 防具穿透: 0.2f);
        Assert.Equal(200, 僵尸.抗性_生命值);
    }

    [Fact]
    public void 护甲_穿透下限与非物理减半()
    {
        Scene.Build();
        var 单位 = 放置(Plants.豌豆射手(), 3, 2);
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
    }

    [Fact]
    public void 击退限制在正负20_治疗不超过上限()
    {
        Scene.Build();
        var 僵尸 = 放置(Zombies.普通僵尸(), 3, 7);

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
}
