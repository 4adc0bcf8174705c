// The host's part: the field's prefabs as the Unity project would hold them: the bullets of every
// shooter (with their hit effects), the skill effects and the 叶绿素 resource.
using UnityEngine;

public static class Field
{
    public static GameObject 豌豆子弹() => Prefabs.子弹("豌豆子弹").gameObject;

    /// <summary>The big pea of a level-4 双重豌豆.</summary>
    public static GameObject 大豌豆子弹() => Prefabs.子弹("大豌豆子弹").gameObject;

    /// <summary>The frost pea: freezes what it hits, and leaves a frost trail (a particle that follows it).</summary>
    public static GameObject 寒冰豌豆子弹()
    {
        var 子弹 = Prefabs.子弹("寒冰豌豆子弹");
        子弹.gameObject.AddComponent<BAI_寒冰豌豆子弹>();
        var 粒子 = Prefabs.子物体(子弹.gameObject, "寒冰粒子").AddComponent<Data_子弹粒子主属性>();
        粒子.Data_主属性 = 子弹;
        粒子.属性_尺寸X = 粒子.属性_尺寸Y = 0.5f;
        return 子弹.gameObject;
    }

    public static GameObject 玉米子弹() => Prefabs.子弹("玉米子弹").gameObject;

    /// <summary>The butter: stops what it hits.</summary>
    public static GameObject 黄油子弹()
    {
        var 子弹 = Prefabs.子弹("黄油子弹");
        子弹.gameObject.AddComponent<BAI_玉米投手黄油>();
        return 子弹.gameObject;
    }

    public static GameObject 竹筒子弹() => Prefabs.子弹("竹筒子弹").gameObject;

    /// <summary>A 养鸽僵尸's crumb: it hits nothing and lands on its point.</summary>
    public static GameObject 面包屑()
    {
        var 子弹 = Prefabs.子弹("面包屑");
        子弹.gameObject.layer = Scene.层_子弹2;
        return 子弹.gameObject;
    }

    /// <summary>The 繁花轰击 skill: a skill effect that plays its clip once and goes (Data_效果动画主属性).</summary>
    public static GameObject 繁花轰击()
    {
        var 物体 = Prefabs.效果("繁花轰击", "attack", 1f);
        物体.layer = Scene.层_技能;
        物体.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        物体.AddComponent<Data_技能主属性>().判断_阵营 = 1;
        return 物体;
    }

    /// <summary>The 叶绿素 resource: core and glow images, a box for the click, its pickup sound.</summary>
    public static GameObject 叶绿素(Data_叶绿素.类型_叶绿素类型 类型 = Data_叶绿素.类型_叶绿素类型.生产)
    {
        var 物体 = Engine.Asset("叶绿素");
        物体.AddComponent<BoxCollider2D>();
        var 叶绿素 = 物体.AddComponent<Data_叶绿素>();
        叶绿素.属性_叶绿素类型 = 类型;
        叶绿素.属性_叶绿素值 = 25;
        叶绿素.图像_叶绿素核心 = Prefabs.子物体(物体, "核心").AddComponent<SpriteRenderer>();
        叶绿素.图像_叶绿素光芒 = Prefabs.子物体(物体, "光芒").AddComponent<SpriteRenderer>();
        叶绿素.音效_收集 = Prefabs.音效("叶绿素_收集");
        return 物体;
    }
}
