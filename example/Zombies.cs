// The host's part: the zombie prefabs with their inspector values, Spine clip data (the event
// strings their scripts react to), limbs and death effects, as the Unity project would hold them.
// Clip names are the state plus a variant index, as each script's 更新_动画更新 asks for them.
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public static class Zombies
{
    /// <summary>The clips of the reactions and the fall that every zombie on foot shares (track 0), and its wear (track 1).</summary>
    static SkeletonAnimation 受击与死亡(SkeletonAnimation 骨骼) => 骨骼
        .AddClip("hit0", 0.3f, (0.3f, "HIT_END")).AddClip("bhit0", 0.5f, (0.5f, "HIT_END"))
        .AddClip("yj0", 1f)
        .AddClip("death0", 1.5f, (0.8f, "DEATH_SOUND"), (1.5f, "DEATH_END"))
        .AddClip("hp1", 1f).AddClip("hp2", 1f);

    /// <summary>The clips of the plain and flag zombies: body (track 0), wear (track 1), headgear (track 2).</summary>
    static void 僵尸动画(Data_单位主属性 主)
    {
        受击与死亡(主.Data_Ske).AddClip("idle0", 1f)
            .AddClip("walk0", 2f).AddClip("walk1", 2f).AddClip("walk2", 2f)
            .AddClip("attack0", 1f, (0.5f, "ATTACK"), (1f, "ATTACK_END"))
            .AddClip("lz1", 1f).AddClip("lz2", 1f).AddClip("lz3", 1f)
            .AddClip("tt1", 1f).AddClip("tt2", 1f).AddClip("tt3", 1f)
            .AddClip("null", 1f)
            .AddBone("防具节点", 0.1f, 1.6f);
    }

    /// <summary>The arm, head, ash death and electric death a zombie on foot leaves (名字 "小鬼" for the imp's).</summary>
    static (GameObject, GameObject, GameObject, GameObject) 残骸(string 名字 = "", float 灰烬长度 = 1.5f)
        => (Prefabs.断肢("断肢_" + 名字 + "胳膊"), Prefabs.断肢("断肢_" + 名字 + "头部"),
            Prefabs.灰烬(名字 + "灰烬死亡", 灰烬长度), Prefabs.灰烬(名字 + "电击死亡", 1f));

    /// <summary>The bite, limb, fall and electric-death sounds of a zombie on foot.</summary>
    static (List<AudioClip>, List<AudioClip>, List<AudioClip>, List<AudioClip>) 音效(string 攻击 = "僵尸_攻击")
        => (Prefabs.音效(攻击), Prefabs.音效("僵尸_断肢"), Prefabs.音效("僵尸_倒地"), Prefabs.音效("僵尸_电击死亡"));

    static Data_单位主属性 僵尸(string 名字, float 生命值)
    {
        var 主 = Prefabs.单位(名字, 2, 生命值);
        主.抗性_生命值_尸体 = 生命值 / 3;
        Prefabs.攻击(主, 50, 2, 1, 0.3f, 1);
        主.移动_移动速度 = 0.5f;
        主.判断_身高 = 2;
        return 主;
    }

    /// <summary>The plain zombie; 防具 "路障" (cone) or "铁桶" (bucket, with its metal item) gives its headgear.</summary>
    public static GameObject 普通僵尸(string 防具 = "", float 防具生命值 = 0)
    {
        var 主 = 僵尸(防具 == "路障" ? "路障僵尸" : 防具 == "铁桶" ? "铁桶僵尸" : "普通僵尸", 270);
        僵尸动画(主);
        主.抗性_防具 = 防具;
        主.抗性_防具_生命值 = 主.抗性_防具_生命值上限 = 防具生命值;
        主.抗性_防具_头部保护 = 防具 != "";
        var ai = 主.gameObject.AddComponent<AI_普通僵尸>();
        ai.Data_主属性 = 主;
        if (防具 == "铁桶")
        {
            主.判断_标签_铁制品 = true;
            ai.Data_铁制品 = 主.gameObject.AddComponent<Data_铁制品主属性>();
            ai.Data_铁制品.属性_铁制品位置 = "防具节点";
        }
        ai.图像_防具1 = Prefabs.图像(防具 + "1");
        ai.图像_防具2 = Prefabs.图像(防具 + "2");
        ai.图像_防具3 = Prefabs.图像(防具 + "3");
        (ai.物体_断肢_胳膊, ai.物体_断肢_头部, ai.物体_灰烬死亡, ai.物体_电击死亡) = 残骸();
        ai.物体_断肢_防具 = Prefabs.断肢("断肢_" + 防具);
        (ai.音效_攻击, ai.音效_断肢, ai.音效_倒地, ai.音效_电击死亡) = 音效();
        ai.音效_防具 = Prefabs.音效("僵尸_防具");
        return 主.gameObject;
    }

    /// <summary>The flag zombie: a plain zombie that, while alive, speeds up the plain zombies of its side in every lane.</summary>
    public static GameObject 旗帜僵尸()
    {
        var 主 = 僵尸("旗帜僵尸", 270);
        僵尸动画(主);
        主.抗性_防具 = "";
        var ai = 主.gameObject.AddComponent<AI_旗帜僵尸>();
        ai.Data_主属性 = 主;
        (ai.物体_断肢_胳膊, ai.物体_断肢_头部, ai.物体_灰烬死亡, ai.物体_电击死亡) = 残骸();
        (ai.音效_攻击, ai.音效_断肢, ai.音效_倒地, ai.音效_电击死亡) = 音效();
        ai.音效_防具 = Prefabs.音效("僵尸_防具");
        return 主.gameObject;
    }

    /// <summary>The imp: small, quick and weak, with three walks and three bites.</summary>
    public static GameObject 小鬼僵尸()
    {
        var 主 = 僵尸("小鬼僵尸", 150);
        主.攻击_伤害 = 30;
        主.攻击_间隔上限 = 0.8f;
        主.移动_移动速度 = 0.8f;
        主.判断_身高 = 1.2f;
        受击与死亡(主.Data_Ske).AddClip("idle0", 1f)
            .AddClip("walk0", 1.2f).AddClip("walk1", 1.2f).AddClip("walk2", 1.2f)
            .AddClip("attack0", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("attack1", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("attack2", 0.8f, (0.5f, "ATTACK"), (0.8f, "ATTACK_END"));
        var ai = 主.gameObject.AddComponent<AI_小鬼僵尸>();
        ai.Data_主属性 = 主;
        (ai.物体_断肢_胳膊, ai.物体_断肢_头部, ai.物体_灰烬死亡, ai.物体_电击死亡) = 残骸("小鬼", 1f);
        (ai.音效_攻击, ai.音效_断肢, ai.音效_倒地, ai.音效_电击死亡) = 音效("小鬼_攻击");
        return 主.gameObject;
    }

    /// <summary>The pigeon keeper: bites, and with its skill ready and nothing in reach throws crumbs around it.</summary>
    public static GameObject 养鸽僵尸()
    {
        var 主 = 僵尸("养鸽僵尸", 300);
        受击与死亡(主.Data_Ske).AddClip("idle0", 1f).AddClip("walk0", 2f)
            .AddClip("attack0", 1f, (0.5f, "ATTACK"), (1f, "ATTACK_END"))
            .AddClip("spell0", 1.2f, (0.6f, "SPELL"), (1.2f, "SPELL_END"));
        var ai = 主.gameObject.AddComponent<AI_养鸽僵尸>();
        ai.Data_主属性 = 主;
        ai.技能_间隔上限 = 6;
        ai.技能_间隔 = 4;
        ai.物体_面包屑 = Field.面包屑();
        (ai.物体_断肢_胳膊, ai.物体_断肢_头部, ai.物体_灰烬死亡, ai.物体_电击死亡) = 残骸();
        (ai.音效_攻击, ai.音效_断肢, ai.音效_倒地, ai.音效_电击死亡) = 音效();
        return 主.gameObject;
    }

    /// <summary>The zombie pigeon: flies at height 2.5, lands on what it reaches and pecks it, falls when stunned or dead.</summary>
    public static GameObject 僵尸鸽子()
    {
        var 主 = 僵尸("僵尸鸽子", 100);
        主.抗性_生命值_尸体 = 0;
        主.攻击_伤害 = 20;
        主.攻击_力度 = 1;
        主.移动_移动速度 = 1;
        主.判断_身高 = 0.8f;
        主.判断_高度 = 2.5f;
        主.Data_Ske.AddClip("fly0", 0.5f, (0.25f, "CB"))
            .AddClip("idle0", 1f)
            .AddClip("attack0", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("yj0", 1f)
            .AddClip("death0", 1f, (1f, "DEATH_END"));
        var ai = 主.gameObject.AddComponent<AI_僵尸鸽子>();
        ai.Data_主属性 = 主;
        ai.物体_死亡 = Prefabs.效果("鸽子羽毛", "feather", 0.8f);
        ai.物体_灰烬死亡 = Prefabs.灰烬("鸽子灰烬死亡", 1f);
        ai.物体_电击死亡 = Prefabs.灰烬("鸽子电击死亡", 1f);
        ai.音效_攻击 = Prefabs.音效("鸽子_攻击");
        ai.音效_死亡 = Prefabs.音效("鸽子_死亡");
        ai.音效_翅膀 = Prefabs.音效("鸽子_翅膀");
        ai.音效_电击死亡 = Prefabs.音效("僵尸_电击死亡");
        return 主.gameObject;
    }
}
