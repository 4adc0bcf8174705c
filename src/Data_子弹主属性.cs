using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Spine.Unity;

/// <summary>
/// Bullet data. For stretched bullets, the collider grows from the start X to cover the whole path.
/// </summary>
public class Data_子弹主属性 : MonoBehaviour
{
    /*-- 组件 --*/
    [Header("组件")]
    public UnityArmatureComponent Data_Arm;
    public SkeletonAnimation Data_Ske;
    public BoxCollider2D Data_Col;

    /*-- 碰撞 --*/
    [Header("碰撞")]
    public float 碰撞_碰撞箱上位置 = 0;
    public float 碰撞_碰撞箱厚度;
    public bool 碰撞_初始化 = false;

    /*-- 移动 --*/
    [Header("移动")]
    public Vector2 移动_移动方向;
    public Vector2 移动_目标点;
    public float 移动_前进方向;
    public float 移动_移动速度;
    public float 移动_Y速度;
    public float 移动_速度倍率;

    /*-- 抗性 --*/
    [Header("抗性")]
    public float 抗性_生命值_上限;
    public float 抗性_生命值;

    /*-- 攻击 --*/
    [Header("攻击")]
    public float 攻击_伤害;
    public float 攻击_力度;
    public float 攻击_击退;
    public float 攻击_破甲比例;
    public float 攻击_防具穿透;

    /*-- 判断 --*/
    [Header("判断")]
    public Data_单位主属性 判断_当前目标;
    public Data_单位主属性 判断_主人;
    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();
    public float 判断_高度;
    public int 判断_阵营;
    public int 判断_行;

    /*-- 状态 --*/
    [Header("状态")]
    public bool 状态_命中;
    private bool 状态_投掷;

    private void Awake()
    {
        // Data_Col is assigned in the inspector at this point; Start reassigns it with
        // GetComponent.
        if (Data_Col != null) { 碰撞_碰撞箱厚度 = Data_Col.size.x; }
    }

    void Start()
    {
        Data_Col = GetComponent<BoxCollider2D>();
        if (Data_Col != null)
        {
            // Zero means unset, so the spawn X is used. A genuine start position of x = 0 is
            // treated the same way.
            if (碰撞_碰撞箱上位置 == 0) { 碰撞_碰撞箱上位置 = transform.position.x; }
        }
    }

    void Update()
    {
        float 帧时间 = Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // A bullet thrown with upward speed is lobbed for its whole flight, even once that speed
        // has turned negative.
        if (移动_Y速度 > 0) { 状态_投掷 = true; }

        if (状态_投掷)
        {
            // A crumb heads for its landing point and stops there; a kernel keeps its direction.
            // With height h and upward speed 25 - h, the arc lands after 1 / 速度倍率 seconds.
            if (移动_目标点 != Vector2.zero) { transform.position = Vector3.MoveTowards(transform.position, 移动_目标点, 移动_移动速度 * 帧时间); }
            else { transform.Translate(移动_移动方向 * 移动_移动速度 * 帧时间, Space.World); }
            判断_高度 += 移动_Y速度 * 帧时间 * 移动_速度倍率;
            移动_Y速度 -= 50 * 帧时间 * 移动_速度倍率;
            if (判断_高度 <= 0)
            {
                if (判断_当前目标 != null && 判断_当前目标集.Contains(判断_当前目标)) { 事件_命中(判断_当前目标, 伤害_弹药类型.投掷); }
                Destroy(gameObject);
            }
            return;
        }

        transform.Translate(移动_移动方向 * 移动_移动速度 * 帧时间, Space.World);
        // Past a lane's length from its start the bullet has met nothing in reach: it is spent.
        if (Mathf.Abs(transform.position.x - 碰撞_碰撞箱上位置) > 20) { Destroy(gameObject); return; }
        更新_碰撞箱更新();
        // The box reaches back past the start, so only enemies at or ahead of the start count; of
        // those, the one nearest the start is met first. Each enemy is hit once.
        Data_单位主属性 目标 = null;
        foreach (Data_单位主属性 data in 判断_当前目标集)
        {
            if (data == null || data.抗性_生命值 <= 0 || data.判断_阵营 == 判断_阵营 || data.判断_行 != 判断_行) { continue; }
            if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_子弹) { continue; }
            if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) { continue; }
            if ((data.transform.position.x - 碰撞_碰撞箱上位置) * 移动_前进方向 < 0) { continue; }
            if (目标 == null || Mathf.Abs(data.transform.position.x - 碰撞_碰撞箱上位置) < Mathf.Abs(目标.transform.position.x - 碰撞_碰撞箱上位置)) { 目标 = data; }
        }
        if (目标 != null)
        {
            事件_命中(目标, 伤害_弹药类型.直接);
            判断_当前目标集.Remove(目标);
            抗性_生命值 -= 1;
            if (抗性_生命值 <= 0) { Destroy(gameObject); }
        }
    }

    /*-- 命中 --*/
    private void 事件_命中(Data_单位主属性 目标, 伤害_弹药类型 弹药)
    {
        输出.输出_伤害(目标.gameObject, gameObject, 攻击_伤害, 攻击_力度, 攻击_击退, 移动_前进方向, 伤害_属性类型.物理, 弹药, 攻击_破甲比例, 攻击_防具穿透);
        SendMessage("事件响应_命中", 目标, SendMessageOptions.DontRequireReceiver);
        状态_命中 = true;
        // The shooter earns experience for the damage its bullet deals.
        if (判断_主人 != null) { 判断_主人.经验_经验值 += 攻击_伤害 * 判断_主人.经验_经验获取; }
    }

    /*-- 碰撞 更新 --*/
    public void 更新_碰撞箱更新()
    {
        // Example: start 2, now 5, thickness 1 gives size 7 and offset -3, so the box's right edge
        // stays at the bullet and extends back past the start.
        float length = Mathf.Abs(transform.position.x - 碰撞_碰撞箱上位置) * 2;
        Data_Col.size = new Vector2(length + 碰撞_碰撞箱厚度, Data_Col.size.y);
        Data_Col.offset = new Vector2(-(Data_Col.size.x / 2) + (碰撞_碰撞箱厚度 / 2), Data_Col.offset.y);
    }
}
