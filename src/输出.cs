using UnityEngine;

/// <summary>
/// Output helpers: damage, knockback and heal are sent as messages to the target, the others set
/// a unit's state, play a sound or put an object on its side's physics layer.
/// </summary>
public static class 输出
{
    /// <summary>
    /// Args: [0] target, [1] source, [2] damage, [3] force, [4] knockback, [5] direction,
    /// [6] damage kind, [7] ammo kind, [8] armour-break ratio, [9] shield penetration.
    /// </summary>
    public static void 输出_伤害(GameObject 目标, GameObject 来源, float 伤害, float 力度, float 击退, float 方向, 伤害_属性类型 属性, 伤害_弹药类型 弹药, float 破甲比例, float 防具穿透)
    {
        目标.SendMessage("事件响应_伤害", new object[] { 目标, 来源, 伤害, 力度, 击退, 方向, 属性, 弹药, 破甲比例, 防具穿透 });
    }

    public static void 输出_击退(GameObject 目标, float 击退, float 方向)
    {
        目标.SendMessage("事件响应_击退", new object[] { 目标, 击退, 方向 });
    }

    public static void 输出_治疗(GameObject 目标, GameObject 来源, float 治疗)
    {
        目标.SendMessage("事件响应_治疗", new object[] { 目标, 来源, 治疗 });
    }

    public static void 输出_状态(Data_单位主属性 单位, string 状态, float 时间)
    {
        switch (状态)
        {
            case "受伤": 单位.状态_受伤 = 时间; break;
            case "晕厥": 单位.状态_晕厥 = 时间; break;
            case "旗帜": 单位.状态_旗帜 = 时间; break;
            case "绿化带": 单位.状态_Buff_绿化带 = 时间; break;
        }
    }

    public static void 输出_音效(AudioClip 音效)
    {
        AudioSource.PlayClipAtPoint(音效, Vector3.zero);
    }

    /// <summary>
    /// Side 1 units go on layer 6 and side 2 units on layer 10; the lane moves them on to 7 and
    /// 11 when they enter it.
    /// </summary>
    public static void 输出_阵营_单位(Data_单位主属性 单位, int 阵营)
    {
        switch (阵营)
        {
            case 1: 单位.gameObject.layer = 6; break;
            case 2: 单位.gameObject.layer = 10; break;
        }
    }

    /// <summary>
    /// Side 1 bullets go on layer 8 and side 2 bullets on layer 12.
    /// </summary>
    public static void 输出_阵营_子弹(Data_子弹主属性 子弹, int 阵营)
    {
        switch (阵营)
        {
            case 1: 子弹.gameObject.layer = 8; break;
            case 2: 子弹.gameObject.layer = 12; break;
        }
    }
}
