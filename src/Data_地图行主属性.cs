/*
 * Tags each object entering this row's trigger with the row number 序号. The unit is registered with
 * the game manager under that row, and a unit or skill gets its 判断_行 set. A unit on layer 6 or 10
 * is moved to layer 7 or 11.
 */
using UnityEngine;
using DragonBones;
using Spine.Unity;

public class Data_地图行主属性 : MonoBehaviour
{
    public int 序号 = 1;
    
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        Manager_游戏管理器.GetManager.单位集_添加(序号, collision.GetComponent<Data_单位主属性>());

        Data_单位主属性 Data_单位 = collision.gameObject.GetComponent<Data_单位主属性>();
        if (Data_单位 != null)
        {
            /*-- 属性判断 --*/
            Data_单位.判断_行 = 序号;

            /*-- 攻击判断 --*/
            switch (collision.gameObject.layer)
            {
                case 6: collision.gameObject.layer = 7; break;
                case 10: collision.gameObject.layer = 11; break;
            }
        }

        Data_技能主属性 Data_技能 = collision.gameObject.GetComponent<Data_技能主属性>();
        if (Data_技能 != null)
        {
            Data_技能.判断_行 = 序号;
        }
    }
}
