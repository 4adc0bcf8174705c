/*
 * Feeds a bullet's target list: units entering this trigger are added to the linked bullet's
 * 判断_当前目标集 and removed on exit, and the bullet picks its hits from that list.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Spine.Unity;

public class Data_子弹碰撞主属性 : MonoBehaviour
{
    /*-- 组件 主 --*/
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 单位主 = collision.GetComponent<Data_单位主属性>();
        if (单位主 != null) { Data_主属性.判断_当前目标集.Add(单位主); }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Data_单位主属性 单位主 = collision.GetComponent<Data_单位主属性>();
        if (单位主 != null) { Data_主属性.判断_当前目标集.Remove(单位主); }
    }
}
