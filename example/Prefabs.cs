// The host's part: the prefabs and Resources assets the Unity project would hold, built as assets
// (outside the scene) with their inspector values. Art and sound are blank placeholders. This file
// holds the shapes every prefab shares and the Resources assets; Plants.cs, Zombies.cs and
// Field.cs hold the units, bullets and effects.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Spine.Unity;
using DragonBones;

public static class Prefabs
{
    public static Sprite 图像(string 名字) => new Sprite { name = 名字 };

    public static List<AudioClip> 音效(string 名字) => new List<AudioClip> { new AudioClip { name = 名字 } };

    /// <summary>A child object at a local position.</summary>
    public static GameObject 子物体(GameObject 父, string 名字, float x = 0, float y = 0)
    {
        var 物体 = new GameObject(名字);
        物体.transform.SetParent(父.transform, false);
        物体.transform.localPosition = new Vector3(x, y);
        return 物体;
    }

    /// <summary>A Spine child with its sorting group; the clips are added by the caller.</summary>
    public static SkeletonAnimation 骨骼(GameObject 父)
    {
        var 物体 = 子物体(父, "Spine");
        物体.AddComponent<SortingGroup>();
        return 物体.AddComponent<SkeletonAnimation>();
    }

    /// <summary>
    /// A unit prefab: the root holds its lane box and Data_单位主属性, a "Spine" child the
    /// skeleton (or an "Armature" child the DragonBones armature), and a "格子判断" child the small
    /// box at its feet that tiles see.
    /// </summary>
    public static Data_单位主属性 单位(string 名字, int 阵营, float 生命值, bool 龙骨 = false)
    {
        var 物体 = Engine.Asset(名字);
        物体.layer = 阵营 == 1 ? Scene.层_单位1 : Scene.层_单位2;
        var 碰撞 = 物体.AddComponent<BoxCollider2D>();
        碰撞.size = new Vector2(0.8f, 0.5f);
        碰撞.offset = new Vector2(0, 0.25f);
        var 脚 = 子物体(物体, "格子判断");
        脚.layer = Scene.层_格子判断;
        脚.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);

        var 主 = 物体.AddComponent<Data_单位主属性>();
        if (龙骨)
        {
            var 骨架 = 子物体(物体, "Armature");
            骨架.AddComponent<SortingGroup>();
            主.Data_Arm = 骨架.AddComponent<UnityArmatureComponent>();
        }
        else 主.Data_Ske = 骨骼(物体);
        主.属性_名字 = 名字;
        主.判断_阵营 = 阵营;
        主.抗性_生命值 = 主.抗性_生命值_上限 = 生命值;
        主.抗性_力度 = 10;
        主.抗性_击退 = 1;
        主.判断_碰撞范围 = 0.3f;
        主.判断_身高 = 1.5f;
        主.判断_碰撞类型 = 单位_碰撞类型.地面;
        主.移动_前进方向 = 主.移动_当前方向 = 阵营 == 1 ? 1 : -1;
        return 主;
    }

    /// <summary>A unit's attack values as the inspector holds them; its armour-break ratio is 1.</summary>
    public static void 攻击(Data_单位主属性 主, float 伤害, float 力度, float 击退, float 范围, float 间隔上限)
    {
        主.攻击_伤害 = 伤害;
        主.攻击_力度 = 力度;
        主.攻击_击退 = 击退;
        主.攻击_范围 = 范围;
        主.攻击_间隔上限 = 间隔上限;
        主.攻击_破甲比例 = 1;
    }

    /// <summary>A plant: a normal ground plant, rooted (bites and blasts do not push it off its tile).</summary>
    public static Data_单位主属性 植物(string 名字, float 生命值, bool 龙骨 = false)
    {
        var 主 = 单位(名字, 1, 生命值, 龙骨);
        主.属性_无法击退 = true;
        主.种植_普通 = true;
        主.种植_地面 = true;
        主.经验_经验获取 = 1;
        return 主;
    }

    /// <summary>A one-shot effect (Data_效果动画主属性) that plays 动画 for 长度 seconds and goes.</summary>
    public static GameObject 效果(string 名字, string 动画, float 长度)
    {
        var 物体 = Engine.Asset(名字);
        var 效果 = 物体.AddComponent<Data_效果动画主属性>();
        效果.Data_Ske = 骨骼(物体).AddClip(动画, 长度, (长度, "DEATH_END"));
        效果.属性_初始动画 = 动画;
        return 物体;
    }

    /// <summary>An ash or electric death (Data_灰烬动画主属性).</summary>
    public static GameObject 灰烬(string 名字, float 长度)
    {
        var 物体 = Engine.Asset(名字);
        物体.AddComponent<Data_灰烬动画主属性>().属性_初始动画 = "death";
        骨骼(物体).AddClip("death", 长度, (长度, "DEATH_END"));
        return 物体;
    }

    /// <summary>A flying limb (Data_断肢主属性): the root moves in x, its "图像" child arcs.</summary>
    public static GameObject 断肢(string 名字)
    {
        var 物体 = Engine.Asset(名字);
        var 图片 = 子物体(物体, "图像").AddComponent<SpriteRenderer>();
        图片.sprite = 图像(名字);
        var 断肢 = 物体.AddComponent<Data_断肢主属性>();
        断肢.图像 = 图片.transform;
        断肢.尺寸 = 1;
        断肢.Y厚度 = 0.1f;
        return 物体;
    }

    /// <summary>A bullet: the stretched box, the script that fills its target set, a Spine image.</summary>
    public static Data_子弹主属性 子弹(string 名字, string 动画 = "idle")
    {
        var 物体 = Engine.Asset(名字);
        物体.layer = Scene.层_子弹1;
        var 碰撞 = 物体.AddComponent<BoxCollider2D>();
        碰撞.size = new Vector2(0.3f, 0.3f);
        var 子弹 = 物体.AddComponent<Data_子弹主属性>();
        子弹.Data_Col = 碰撞;
        子弹.Data_Ske = 骨骼(物体).AddClip(动画, 1);
        物体.AddComponent<Data_子弹碰撞主属性>().Data_主属性 = 子弹;
        return 子弹;
    }

    /// <summary>The assets the scripts load from Resources by path.</summary>
    public static void Resources资源()
    {
        var 伤害文字 = Engine.Asset("Obj_伤害文字");
        伤害文字.AddComponent<Text>();
        伤害文字.AddComponent<Data_伤害文字>();
        Resources.Register("Obj_伤害文字", 伤害文字);

        // The dialogue sheet: 19 sprites; the tile markers use 13 to 18.
        var 对话框 = new Object[19];
        for (int i = 0; i < 对话框.Length; i++) 对话框[i] = 图像("UI_对话框_" + i);
        Resources.Register("UI_对话框", 对话框);

        var 绿化带 = Engine.Asset("Buff_绿化带效果");
        绿化带.AddComponent<SpriteRenderer>().sprite = 图像("绿化带");
        绿化带.AddComponent<Buff_绿化带效果>();
        Resources.Register("Buff_绿化带效果", 绿化带);

        var 铁制品 = Engine.Asset("Obj_铁制品");
        var 掉落物 = 铁制品.AddComponent<Data_铁制品掉落物主属性>();
        掉落物.Data_图像 = 子物体(铁制品, "图像").AddComponent<SpriteRenderer>();
        Resources.Register("Obj_铁制品", 铁制品);
    }
}
