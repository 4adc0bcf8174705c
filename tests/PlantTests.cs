using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

/// <summary>Each plant planted from its prefab as the level does, doing its job against zombies.</summary>
public class PlantTests
{
    static IEnumerable<GameObject> 物体(string 名字) => Engine.SceneRoots.Where(o => o.name == 名字 + "(Clone)");

    /// <summary>Plays frames until the condition holds (at most 秒 seconds); false if it never did.</summary>
    static bool 直到(System.Func<bool> 条件, float 秒)
    {
        for (float t = 0; t < 秒; t += Time.deltaTime)
        {
            if (条件()) return true;
            Engine.Step();
        }
        return 条件();
    }

    [Fact]
    public void 豌豆射手_本行无敌人时待机_有敌人则射击_命中得经验并升级()
    {
        Scene.Build();
        var 射手 = 种植(Plants.豌豆射手(), 3, 3);
        var 别行 = 僵尸(2, 6);
        Engine.Run(3);
        Assert.Null(射手.判断_当前目标);
        Assert.Equal(0, 数量("豌豆子弹"));

        var 前方 = 僵尸(3, 6);
        Engine.Run(3);
        Assert.True(前方.抗性_生命值 < 270);
        Assert.Equal(270, 别行.抗性_生命值);
        Assert.True(射手.经验_经验值 >= 20);
        var 等级 = 射手.GetComponent<AI_豌豆射手>().Data_等级;
        Assert.False(等级.gameObject.activeSelf);

        // Experience kept from before (as the upgrade card keeps it): the next hits pass 250.
        射手.经验_经验值 = 240;
        Engine.Run(3);
        Assert.Equal(1, 射手.经验_等级);
        Assert.True(等级.gameObject.activeSelf);
        Assert.Equal("等级1", 等级.sprite.name);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 双重豌豆_与豌豆射手配对_每次攻击两颗豌豆_4级换大豌豆()
    {
        Scene.Build();
        var 射手 = 种植(Plants.豌豆射手(), 3, 2);
        var 双重 = 种植(Plants.双重豌豆(), 3, 3);

        // With no enemy both idle; now and then the 豌豆射手 pairs with the 双重豌豆 beside it.
        Assert.True(直到(() => 射手.动画_当前动画 == "xm" && 双重.动画_当前动画 == "ja", 120));
        Assert.Equal(1, 射手.移动_当前方向);
        Assert.Equal(-1, 双重.移动_当前方向);

        双重.经验_经验值 = 2000;
        var 前方 = 僵尸(3, 6);
        int 最多 = 0;
        直到(() => { 最多 = System.Math.Max(最多, 数量("大豌豆子弹")); return 前方.抗性_生命值 < 270; }, 5);
        Assert.Equal(4, 双重.经验_等级);
        Assert.True(前方.抗性_生命值 < 270);
        Assert.Equal(2, 最多);
        // The big pea flies at 18 with twice the knockback and force (2 × 2 × 0.75..1.25).
        Assert.True(直到(() => 数量("大豌豆子弹") > 0, 3));
        var 大豌豆 = 物体("大豌豆子弹").First().GetComponent<Data_子弹主属性>();
        Assert.Equal(18, 大豌豆.移动_移动速度);
        Assert.InRange(大豌豆.攻击_力度, 3f, 5f);
        Assert.InRange(大豌豆.攻击_击退, 1.5f, 2.5f);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 寒冰豌豆_冰冻地面僵尸_4级再加脆弱_粒子随子弹缩放并随子弹消失()
    {
        Scene.Build();
        var 寒冰 = 种植(Plants.寒冰豌豆(), 3, 3);
        寒冰.属性_尺寸 = 1.2f;
        var 前方 = 僵尸(3, 6);
        Assert.True(直到(() => 数量("寒冰豌豆子弹") > 0, 5));
        var 粒子 = 物体("寒冰豌豆子弹").First().GetComponentInChildren<Data_子弹粒子主属性>();
        Engine.Step();
        Assert.Equal(new Vector3(0.6f, 0.6f, 1), 粒子.transform.localScale);
        Assert.True(直到(() => 前方.抗性_生命值 < 270, 5));
        Engine.Step();
        Assert.True(粒子 == null);
        Assert.True(前方.状态_冰冻 > 2.5f);
        Assert.Equal(0.6f, 前方.状态_全局动画, 3);
        Assert.Equal(0, 前方.状态_寒冰豌豆_脆弱冰冻);

        寒冰.经验_经验值 = 2000;
        float 生命 = 前方.抗性_生命值;
        Assert.True(直到(() => 前方.抗性_生命值 < 生命, 5));
        Assert.True(前方.状态_寒冰豌豆_脆弱冰冻 > 2.5f);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 玉米投手_玉米粒领先落在行走的僵尸上_黄油定住它()
    {
        Scene.Build();
        var 墙 = 种植(Plants.坚果墙(), 3, 5);
        种植(Plants.玉米投手(), 3, 2);
        var 前方 = 僵尸(3, 7);
        // The throw leads the zombie by its walking speed, so it is hit before it reaches the wall.
        Assert.True(直到(() => 前方.抗性_生命值 < 270, 8));
        Assert.Equal(4000, 墙.抗性_生命值);

        // A throw rolls butter at "ATTACK_REDY" about one time in four: it stops the target's bites.
        Assert.True(直到(() => 前方.状态_Buff_玉米投手黄油 > 0, 40));
        float 墙生命 = 墙.抗性_生命值;
        Engine.Run(1);
        Assert.Equal(0, 前方.状态_全局动画);
        Assert.Equal(墙生命, 墙.抗性_生命值);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 竹筒炮手_快速炮弹打本行僵尸_站在它身上的也打()
    {
        Scene.Build();
        var 炮手 = 种植(Plants.竹筒炮手(), 3, 2);
        // Its shots leave the muzzle 1.75 ahead but start 0.75 behind it, so a zombie standing on it is hit.
        var 前方 = 僵尸(3, 炮手.transform.position.x + 0.1f, 站着: true);
        Assert.True(直到(() => 数量("竹筒子弹") > 0, 5));
        Assert.Equal(18, 物体("竹筒子弹").First().GetComponent<Data_子弹主属性>().移动_移动速度);
        Assert.True(直到(() => 前方.抗性_生命值 < 270, 2));
        Assert.InRange(前方.抗性_生命值, 239, 241);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 向日葵_技能计时到时抛出叶绿素_落地收进计数()
    {
        Scene.Build();
        var 向日葵 = 种植(Plants.向日葵(), 3, 2);
        Assert.True(直到(() => 数量("叶绿素") > 0, 15));
        Assert.Equal(0, Scene.UI管理器.属性_叶绿素);
        Assert.True(直到(() => Scene.UI管理器.属性_叶绿素 == 25, 3));
        Assert.True(直到(() => 数量("叶绿素") == 0, 5));
        Assert.Equal("idle", 向日葵.动画_当前动画);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 坚果墙_挡住僵尸_磨损跟随生命_归零死亡()
    {
        Scene.Build();
        var 墙 = 种植(Plants.坚果墙(), 3, 5);
        var 僵尸1 = 僵尸(3, 墙.transform.position.x + 2);
        Engine.Run(8);
        Assert.Equal("attack", 僵尸1.动画_当前动画);
        Assert.Equal(Scene.列X(5), 墙.transform.position.x, 3);
        Assert.InRange(僵尸1.transform.position.x - 墙.transform.position.x, 0.3f, 0.7f);
        Assert.True(墙.抗性_生命值 < 4000);
        Assert.Equal(1, 墙.抗性_生命值_状态);

        墙.抗性_生命值 = 2000;
        Engine.Step();
        Assert.Equal(2, 墙.抗性_生命值_状态);
        墙.抗性_生命值 = 1000;
        Engine.Step();
        Assert.Equal(3, 墙.抗性_生命值_状态);
        墙.抗性_生命值 = 0;
        Engine.Step();
        Assert.Equal("death", 墙.动画_当前动画);
        Engine.Run(1.5f);
        Assert.True(墙 == null);
        Engine.Run(2);
        Assert.Equal("walk", 僵尸1.动画_当前动画);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 土豆地雷_出土后僵尸靠近即爆炸_2内全伤_4点5内15成并晕厥()
    {
        Scene.Build();
        var 地雷 = 种植(Plants.土豆地雷(), 3, 5);
        float x = 地雷.transform.position.x;
        Assert.True(直到(() => 地雷.GetComponent<AI_土豆地雷>().状态_出土状态, 15));
        Assert.Equal("ct_idle", 地雷.动画_当前动画);

        var 近 = 僵尸(3, x + 2.5f);
        var 中 = 僵尸(3, x + 4.3f, "铁桶", 1100);
        var 远 = 僵尸(3, x + 8);
        var 别行 = 僵尸(2, x + 1, 站着: true);
        Assert.True(直到(() => 地雷 == null, 5));
        Assert.Equal(1, 数量("土豆地雷爆炸"));
        Assert.True(近.抗性_生命值 <= 0);
        // 15 % of 1800 on the bucket (no shield penetration), and the stun.
        Assert.Equal(270, 中.抗性_生命值);
        Assert.Equal(1100 - 270, 中.抗性_防具_生命值, 1);
        Assert.True(中.状态_晕厥 > 3.9f);
        Assert.Equal(270, 远.抗性_生命值);
        Assert.Equal(270, 别行.抗性_生命值);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 樱桃炸弹_引信后炸本行和两邻行_灰烬死亡_镜头震动()
    {
        Scene.Build();
        var 炸弹 = 种植(Plants.樱桃炸弹(), 3, 5);
        float x = 炸弹.transform.position.x;
        var 本行 = 僵尸(3, x + 1, 站着: true);
        var 上行 = 僵尸(2, x - 1, 站着: true);
        var 下行 = 僵尸(4, x, 站着: true);
        var 隔行 = 僵尸(5, x, 站着: true);
        var 远处 = 僵尸(3, x + 4, 站着: true);
        var 镜头 = Camera.main.transform;
        Vector3 镜头位置 = 镜头.position;
        Assert.True(直到(() => 炸弹 == null, 3));
        Engine.Step();
        Assert.NotEqual(镜头位置, 镜头.position);
        Assert.Equal(1, 数量("樱桃炸弹爆炸"));
        Assert.True(本行 == null && 上行 == null && 下行 == null);
        Assert.Equal(3, 数量("灰烬死亡"));
        Assert.Equal(270, 隔行.抗性_生命值);
        Assert.Equal(270, 远处.抗性_生命值);
        Engine.Run(2);
        Assert.Equal(镜头位置.x, 镜头.position.x, 2);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 咖啡豆_只能种在睡着的蘑菇上_唤醒后离开()
    {
        Scene.Build();
        var 磁力菇 = 种植(Plants.磁力菇(), 3, 5);
        Engine.Run(1);
        Assert.True(磁力菇.状态_蘑菇睡觉);
        Assert.Equal("sj", 磁力菇.动画_当前动画);
        Assert.Equal(1, 数量("蘑菇睡觉效果"));

        // On a tile with no sleeping mushroom the card does nothing.
        var 卡牌 = Scene.卡牌("咖啡豆", Data_UI_卡牌.类型_卡牌类型.种植, Plants.咖啡豆());
        Scene.使用(卡牌, 3, 6);
        Engine.Step();
        Assert.Equal(0, 数量("咖啡豆"));

        Scene.使用(卡牌, 3, 5);
        Engine.Step();
        Assert.Equal(1, 数量("咖啡豆"));
        Assert.True(直到(() => !磁力菇.状态_蘑菇睡觉, 2));
        Assert.Equal("bhit", 磁力菇.动画_当前动画);
        Engine.Run(1);
        Assert.Equal(0, 数量("咖啡豆"));
        Assert.Equal(0, 数量("蘑菇睡觉效果"));
        Assert.Equal("idle", 磁力菇.动画_当前动画);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 磁力菇_夜里吸走两行内铁桶_吸住10秒后再吸下一个()
    {
        Scene.Build();
        Scene.游戏管理器.游戏属性_白天 = false;
        var 磁力菇 = 种植(Plants.磁力菇(), 3, 5);
        float x = 磁力菇.transform.position.x;
        var 铁桶1 = 僵尸(5, x + 3, "铁桶", 1100, 站着: true);
        var 铁桶2 = 僵尸(1, x + 5, "铁桶", 1100, 站着: true);
        var 太远 = 僵尸(3, x + 9, "铁桶", 1100, 站着: true);
        Assert.True(直到(() => 磁力菇.动画_当前动画 == "xq", 3));
        Assert.False(铁桶1.判断_标签_铁制品);
        Assert.Equal(0, 铁桶1.抗性_防具_生命值);
        Assert.Equal(1, 数量("Obj_铁制品"));
        var 铁制品 = 物体("Obj_铁制品").First();

        // The item flies to the magnet, which holds it for 10 s, then lets it go and pulls again.
        Assert.True(直到(() => 磁力菇.动画_当前动画 == "xq_idle", 3));
        Assert.InRange(铁制品.transform.position.x - x, 0, 0.5f);
        Engine.Run(9);
        Assert.True(铁制品 != null);
        Assert.True(铁桶2.判断_标签_铁制品);
        Assert.True(直到(() => !铁桶2.判断_标签_铁制品, 2));
        Assert.True(铁制品 == null);
        Assert.Equal(1, 数量("Obj_铁制品"));
        Assert.True(太远.判断_标签_铁制品);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 闪电芦苇_打最近的敌人_再连锁三个半伤_电击死亡()
    {
        Scene.Build();
        var 芦苇 = 种植(Plants.闪电芦苇(), 3, 2);
        float x = 芦苇.transform.position.x;
        // The nearest in front is two lanes away (out of its reach); the nearest it can strike is next door.
        var 隔行 = 僵尸(5, x + 1, 站着: true);
        var 首个 = 僵尸(2, x + 2, 站着: true);
        var 连1 = 僵尸(3, x + 3, 站着: true);
        var 连2 = 僵尸(2, x + 4, 站着: true);
        var 连3 = 僵尸(3, x + 5, 站着: true);
        var 第五 = 僵尸(3, x + 6, 站着: true);
        首个.抗性_生命值 = 100;
        Assert.True(直到(() => 首个 == null || 首个.抗性_生命值 < 100, 5));
        Assert.Equal(260, 连1.抗性_生命值);
        Assert.Equal(260, 连2.抗性_生命值);
        Assert.Equal(260, 连3.抗性_生命值);
        Assert.Equal(270, 第五.抗性_生命值);
        Assert.Equal(270, 隔行.抗性_生命值);
        Assert.Equal(4, 数量("闪电"));
        Assert.Equal(4, 数量("闪电球"));
        // 100 - 20 falls past the corpse value (90) on the strike: an electric death.
        Assert.True(直到(() => 首个 == null, 1));
        Assert.Equal(1, 数量("电击死亡"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 拳击白菜_打身后最近的敌人并朝向它_计数范围内敌人_上勾拳终结_骨架随高度()
    {
        Scene.Build();
        var 白菜 = 种植(Plants.拳击白菜(), 3, 5);
        float x = 白菜.transform.position.x;
        var 身后 = 僵尸(3, x - 0.5f, 站着: true);
        var 前1 = 僵尸(3, x + 0.8f, 站着: true);
        var 前2 = 僵尸(3, x + 1.2f, 站着: true);
        var 远处 = 僵尸(3, x + 4, 站着: true);
        Assert.True(直到(() => 身后.抗性_生命值 < 270, 4));
        Assert.Equal("attack", 白菜.动画_当前动画);
        Assert.Equal(-1, 白菜.移动_当前方向);
        Assert.True(白菜.transform.localScale.x < 0);
        Assert.Equal(270, 前1.抗性_生命值);
        // Three in reach: the buff counts the others (3 - 1).
        Assert.Equal(2, 白菜.状态_Buff_拳击白菜);

        // A punch that leaves it at corpse health is finished by the uppercut.
        身后.抗性_生命值 = 120;
        Assert.True(直到(() => 身后.抗性_生命值 < 120, 3));
        Assert.True(身后.抗性_生命值 <= 0);
        Assert.Equal("spell", 白菜.动画_当前动画);
        Assert.True(白菜.transform.localScale.x < 0);
        Assert.Equal(270, 远处.抗性_生命值);

        // The armature stands at the unit's height (判断_高度).
        白菜.判断_高度 = 0.5f;
        Engine.Step();
        Assert.Equal(0.5f, 白菜.Data_Arm.transform.localPosition.y, 3);
        Assert.Equal(0, Engine.ErrorCount);
    }
}
