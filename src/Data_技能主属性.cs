/*
 * Holds a skill object's faction, row, attack and movement values. The row is written by the row
 * trigger when the object enters it, and its own Start and Update do nothing.
 */
using UnityEngine;
using DragonBones;

public class Data_技能主属性 : MonoBehaviour
{
    /*-- 组件 --*/
    [Header("组件")]
    public UnityArmatureComponent Data_Arm;

    /*-- 判断 --*/
    [Header("判断")]
    public int 判断_阵营;
    public int 判断_行;

    /*-- 攻击 --*/
    [Header("攻击")]
    public float 攻击_伤害;
    public float 攻击_力度;
    public float 攻击_击退;
    public float 攻击_范围;
    public float 攻击_间隔上限;
    public float 攻击_间隔;
    public float 攻击_破甲比例;
    public float 攻击_防具穿透;

    /*-- 移动 --*/
    [Header("移动")]
    public float 移动_移动速度;
    public float 移动_当前方向 = 1;
    public float 移动_前进方向 = 1;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
