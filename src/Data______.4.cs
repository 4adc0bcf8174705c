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
