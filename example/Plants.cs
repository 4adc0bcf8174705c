// The host's part: the plant prefabs with their inspector values and Spine clip data (the event
// strings their scripts react to), as the Unity project's prefabs would hold them.
using UnityEngine;

public static class Plants
{
    public static GameObject 豌豆射手()
    {
        var 主 = Prefabs.植物("豌豆射手", 300);
        主.标签_豌豆 = 主.标签_绿叶 = true;
        主.攻击_伤害 = 20;
        主.攻击_力度 = 2;
        主.攻击_击退 = 1;
        主.攻击_范围 = 20;
        主.攻击_间隔上限 = 1.4f;
        主.攻击_破甲比例 = 1;
        主.Data_Ske.AddClip("redy0", 0.5f, (0.5f, "REDY_END"))
            .AddClip("idle0", 1f, (1f, "IDLE_END"))
            .AddClip("attack0", 0.6f, (0.3f, "ATTACK"), (0.6f, "ATTACK_END"))
            .AddClip("cp0", 1f, (1f, "CP_END")).AddClip("cp1", 1f, (1f, "CP_END")).AddClip("cp2", 1f, (1f, "CP_END"))
            .AddClip("xm0", 1f, (1f, "CP_END"))
            .AddClip("hit0", 0.3f, (0.3f, "HIT_END")).AddClip("bhit0", 0.5f, (0.5f, "HIT_END"))
            .AddClip("yj0", 1f)
            .AddClip("death0", 0.8f, (0.8f, "DEATH_END"));
        var ai = 主.gameObject.AddComponent<AI_豌豆射手>();
        ai.Data_主属性 = 主;
        ai.Data_等级 = Prefabs.子物体(主.gameObject, "等级", 0, 1.8f).AddComponent<SpriteRenderer>();
        ai.图像_1级 = Prefabs.图像("等级1");
        ai.图像_2级 = Prefabs.图像("等级2");
        ai.图像_3级 = Prefabs.图像("等级3");
        ai.图像_4级 = Prefabs.图像("等级4");
        ai.物体_子弹 = Field.豌豆子弹();
        ai.音效_攻击 = Prefabs.音效("豌豆射手_攻击");
        ai.音效_升级 = Prefabs.音效("豌豆射手_升级");
        return 主.gameObject;
    }
}
