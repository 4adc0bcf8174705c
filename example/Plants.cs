// The host's part: the plant prefabs with their inspector values and Spine clip data (the event
// strings their scripts react to), as the Unity project's prefabs would hold them, and the plants'
// own effects (explosions, lightning, the sleep effect).
using UnityEngine;
using Spine.Unity;

public static class Plants
{
    /// <summary>The clips most plants have: entry, idle, hit reactions, stun and death (track 0).</summary>
    static SkeletonAnimation 基本动画(Data_单位主属性 主) => 主.Data_Ske
        .AddClip("redy0", 0.5f, (0.5f, "REDY_END"))
        .AddClip("idle0", 1f, (1f, "IDLE_END"))
        .AddClip("hit0", 0.3f, (0.3f, "HIT_END")).AddClip("bhit0", 0.5f, (0.5f, "HIT_END"))
        .AddClip("yj0", 1f)
        .AddClip("death0", 0.8f, (0.8f, "DEATH_END"));

    /// <summary>The level display of the pea shooters: the sprite over the head and the four level images.</summary>
    static (SpriteRenderer, Sprite, Sprite, Sprite, Sprite) 等级图像(Data_单位主属性 主)
        => (Prefabs.子物体(主.gameObject, "等级", 0, 1.8f).AddComponent<SpriteRenderer>(),
            Prefabs.图像("等级1"), Prefabs.图像("等级2"), Prefabs.图像("等级3"), Prefabs.图像("等级4"));

    public static GameObject 豌豆射手()
    {
        var 主 = Prefabs.植物("豌豆射手", 300);
        主.标签_豌豆 = 主.标签_绿叶 = true;
        Prefabs.攻击(主, 20, 2, 1, 20, 1.4f);
        基本动画(主)
            .AddClip("attack0", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END")).AddClip("cp2", 1f, (1f, "CP_END"))
            .AddClip("xm0", 1f, (1f, "CP_END"));
        var ai = 主.gameObject.AddComponent<AI_豌豆射手>();
        ai.Data_主属性 = 主;
        (ai.Data_等级, ai.图像_1级, ai.图像_2级, ai.图像_3级, ai.图像_4级) = 等级图像(主);
        ai.物体_子弹 = Field.豌豆子弹();
        ai.音效_攻击 = Prefabs.音效("豌豆射手_攻击");
        ai.音效_升级 = Prefabs.音效("豌豆射手_升级");
        return 主.gameObject;
    }

    /// <summary>The 双重豌豆: two peas each attack; at level 4 big peas.</summary>
    public static GameObject 双重豌豆()
    {
        var 主 = Prefabs.植物("双重豌豆", 300);
        主.标签_豌豆 = 主.标签_绿叶 = true;
        Prefabs.攻击(主, 20, 2, 1, 20, 1.4f);
        基本动画(主)
            .AddClip("attack0", 0.6f, (0.2f, "ATTACK"), (0.4f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END")).AddClip("cp2", 1f, (1f, "CP_END"))
            .AddClip("ja0", 1f, (1f, "CP_END"));
        var ai = 主.gameObject.AddComponent<AI_双重豌豆>();
        ai.Data_主属性 = 主;
        (ai.Data_等级, ai.图像_1级, ai.图像_2级, ai.图像_3级, ai.图像_4级) = 等级图像(主);
        ai.物体_子弹 = Field.豌豆子弹();
        ai.物体_大子弹 = Field.大豌豆子弹();
        ai.音效_攻击 = Prefabs.音效("豌豆射手_攻击");
        ai.音效_升级 = Prefabs.音效("豌豆射手_升级");
        return 主.gameObject;
    }

    /// <summary>The frost pea shooter: frost peas that freeze ground units (fragile at level 4).</summary>
    public static GameObject 寒冰豌豆()
    {
        var 主 = Prefabs.植物("寒冰豌豆", 300);
        主.标签_豌豆 = 主.标签_绿叶 = true;
        Prefabs.攻击(主, 20, 2, 1, 20, 1.5f);
        基本动画(主)
            .AddClip("attack0", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("bhit0", 0.5f, (0.5f, "BHIT_END"))
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END")).AddClip("cp2", 1f, (1f, "CP_END"));
        var ai = 主.gameObject.AddComponent<AI_寒冰豌豆>();
        ai.Data_主属性 = 主;
        (ai.Data_等级, ai.图像_1级, ai.图像_2级, ai.图像_3级, ai.图像_4级) = 等级图像(主);
        ai.物体_子弹 = Field.寒冰豌豆子弹();
        ai.音效_攻击 = Prefabs.音效("寒冰豌豆_攻击");
        ai.音效_升级 = Prefabs.音效("寒冰豌豆_升级");
        return 主.gameObject;
    }

    /// <summary>The kernel-pult: lobs kernels; at "ATTACK_REDY" it may take butter (track 2 shows what it holds).</summary>
    public static GameObject 玉米投手()
    {
        var 主 = Prefabs.植物("玉米投手", 300);
        Prefabs.攻击(主, 15, 2, 1, 20, 2.5f);
        基本动画(主)
            .AddClip("attack0", 1f, (0.2f, "ATTACK_REDY"), (0.5f, "ATTACK"), (0.8f, "ATTACK_TZ_END"), (1f, "ATTACK_END"))
            .AddClip("null", 1f).AddClip("hy", 1f).AddClip("nullzd", 1f);
        var ai = 主.gameObject.AddComponent<AI_玉米投手>();
        ai.Data_主属性 = 主;
        ai.物体_子弹 = Field.玉米子弹();
        ai.物体_大子弹 = Field.黄油子弹();
        ai.音效_攻击 = Prefabs.音效("玉米投手_攻击");
        return 主.gameObject;
    }

    /// <summary>The bamboo shooter: fast shots along its lane.</summary>
    public static GameObject 竹筒炮手()
    {
        var 主 = Prefabs.植物("竹筒炮手", 300);
        Prefabs.攻击(主, 30, 3, 1.5f, 20, 2f);
        基本动画(主)
            .AddClip("attack0", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END"));
        var ai = 主.gameObject.AddComponent<AI_竹筒炮手>();
        ai.Data_主属性 = 主;
        ai.物体_子弹 = Field.竹筒子弹();
        ai.音效_攻击 = Prefabs.音效("竹筒炮手_攻击");
        return 主.gameObject;
    }

    /// <summary>The sunflower: on its skill timer "SPELL" tosses a 叶绿素.</summary>
    public static GameObject 向日葵()
    {
        var 主 = Prefabs.植物("向日葵", 300);
        主.标签_花朵 = 主.标签_向日葵 = true;
        基本动画(主)
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END"))
            .AddClip("spell0", 1f, (0.5f, "SPELL"), (1f, "SPELL_END"));
        var ai = 主.gameObject.AddComponent<AI_向日葵>();
        ai.Data_主属性 = 主;
        ai.技能_间隔上限 = 12;
        ai.物体_阳光 = Field.叶绿素();
        ai.音效_技能 = Prefabs.音效("向日葵_技能");
        return 主.gameObject;
    }

    /// <summary>The wall-nut: blocks; its wear overlay (hp1..hp3, track 2) follows its health.</summary>
    public static GameObject 坚果墙()
    {
        var 主 = Prefabs.植物("坚果墙", 4000);
        主.标签_坚果 = true;
        主.抗性_力度 = 30;
        基本动画(主)
            .AddClip("cp0", 1f, (1f, "CP_END"))
            .AddClip("hp1", 1f).AddClip("hp2", 1f).AddClip("hp3", 1f);
        主.gameObject.AddComponent<AI_坚果墙>().Data_主属性 = 主;
        return 主.gameObject;
    }

    /// <summary>The potato mine: arms underground, surfaces ("CT_END"), explodes when a zombie comes near.</summary>
    public static GameObject 土豆地雷()
    {
        var 主 = Prefabs.植物("土豆地雷", 300);
        Prefabs.攻击(主, 1800, 20, 5, 4.5f, 12);
        主.Data_Ske.AddClip("redy0", 0.5f, (0.5f, "REDY_END"))
            .AddClip("idle0", 1f)
            .AddClip("ct0", 1f, (1f, "CT_END"))
            .AddClip("ct_idle0", 1f).AddClip("ct_attackredy0", 0.5f)
            .AddClip("attack0", 0.4f, (0.4f, "ATTACK_END"));
        var ai = 主.gameObject.AddComponent<AI_土豆地雷>();
        ai.Data_主属性 = 主;
        ai.物体_爆炸 = Prefabs.效果("土豆地雷爆炸", "boom", 0.8f);
        ai.音效_攻击 = Prefabs.音效("土豆地雷_爆炸");
        ai.音效_出土 = Prefabs.音效("土豆地雷_出土");
        return 主.gameObject;
    }

    /// <summary>The cherry bomb: after its fuse it blasts its lane and both neighbours.</summary>
    public static GameObject 樱桃炸弹()
    {
        var 主 = Prefabs.植物("樱桃炸弹", 300);
        主.标签_水果 = true;
        Prefabs.攻击(主, 1800, 30, 8, 1.8f, 0);
        主.Data_Ske.AddClip("redy0", 0.5f, (0.5f, "REDY_END"))
            .AddClip("attack0", 1f, (1f, "ATTACK_END"));
        var ai = 主.gameObject.AddComponent<AI_樱桃炸弹>();
        ai.Data_主属性 = 主;
        ai.物体_爆炸 = Prefabs.效果("樱桃炸弹爆炸", "boom", 1f);
        ai.音效_攻击 = Prefabs.音效("樱桃炸弹_爆炸");
        return 主.gameObject;
    }

    /// <summary>The coffee bean: planted on a sleeping mushroom, wakes the sleepers in range and goes.</summary>
    public static GameObject 咖啡豆()
    {
        var 主 = Prefabs.植物("咖啡豆", 100);
        主.攻击_范围 = 0.6f;
        主.Data_Ske.AddClip("redy0", 1f, (0.6f, "ATTACK"), (1f, "DEATH_END"));
        var ai = 主.gameObject.AddComponent<AI_咖啡豆>();
        ai.Data_主属性 = 主;
        ai.音效_攻击 = Prefabs.音效("咖啡豆_唤醒");
        return 主.gameObject;
    }

    /// <summary>The sleep effect over a sleeping mushroom.</summary>
    public static GameObject 蘑菇睡觉效果()
    {
        var 物体 = Engine.Asset("蘑菇睡觉效果");
        物体.AddComponent<SpriteRenderer>().sprite = Prefabs.图像("睡觉");
        物体.AddComponent<Buff_蘑菇睡觉效果>();
        return 物体;
    }

    /// <summary>The magnet-shroom: sleeps by day; awake, pulls metal off zombies within two lanes and holds it.</summary>
    public static GameObject 磁力菇()
    {
        var 主 = Prefabs.植物("磁力菇", 300);
        主.攻击_范围 = 6;
        主.攻击_间隔上限 = 1;
        基本动画(主)
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END"))
            .AddClip("ct0", 1f, (1f, "CP_END"))
            .AddClip("sj0", 1f)
            .AddClip("xq0", 0.5f).AddClip("xq_end0", 0.5f, (0.5f, "XQ_END")).AddClip("xq_idle0", 1f)
            .AddBone("头部节点", 0.2f, 1.2f);
        var ai = 主.gameObject.AddComponent<AI_磁力菇>();
        ai.Data_主属性 = 主;
        ai.物体_睡觉 = 蘑菇睡觉效果();
        ai.音效_吸取 = Prefabs.音效("磁力菇_吸取");
        ai.音效_吸中 = Prefabs.音效("磁力菇_吸中");
        return 主.gameObject;
    }

    /// <summary>The lightning reed: strikes the nearest enemy in its lane or a neighbour and chains on.</summary>
    public static GameObject 闪电芦苇()
    {
        var 主 = Prefabs.植物("闪电芦苇", 300);
        Prefabs.攻击(主, 20, 1, 0.5f, 8, 2);
        基本动画(主)
            .AddClip("attack0", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END")).AddClip("cp2", 1f, (1f, "CP_END"));
        var ai = 主.gameObject.AddComponent<AI_闪电芦苇>();
        ai.Data_主属性 = 主;
        ai.物体_闪电 = Prefabs.效果("闪电", "idle", 0.3f);
        ai.物体_闪电球 = Prefabs.效果("闪电球", "idle", 0.3f);
        ai.音效_攻击 = Prefabs.音效("闪电芦苇_攻击");
        return 主.gameObject;
    }

    /// <summary>The boxing cabbage, a DragonBones armature (frame events by name): punches, finishes with an uppercut.</summary>
    public static GameObject 拳击白菜()
    {
        var 主 = Prefabs.植物("拳击白菜", 400, 龙骨: true);
        主.标签_绿叶 = true;
        Prefabs.攻击(主, 40, 6, 1.5f, 1.5f, 1.2f);
        主.Data_Arm.AddClip("redy0", 0.5f, 1, (0.5f, "REDY_END"))
            .AddClip("stand0", 1f, 0)
            .AddClip("attack0", 0.6f, 1, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("spell0", 0.8f, 1, (0.8f, "SPELL_END"))
            .AddClip("hit0", 0.3f, 1, (0.3f, "HIT_END")).AddClip("bhit0", 0.5f, 1, (0.5f, "HIT_END"))
            .AddClip("yj0", 1f, 0)
            .AddClip("death0", 0.8f, 1, (0.8f, "DEATH"));
        var ai = 主.gameObject.AddComponent<AI_拳击白菜>();
        ai.Data_主属性 = 主;
        ai.音效_攻击 = Prefabs.音效("拳击白菜_攻击");
        ai.音效_上勾拳 = Prefabs.音效("拳击白菜_上勾拳");
        return 主.gameObject;
    }
}
