/*
 * Keeps an effect sized to its bullet, with its own base size multiplied by the bullet's scale,
 * and destroys it once the bullet's health reaches zero.
 */
using UnityEngine;
using DragonBones;
using Spine.Unity;

public class Data_子弹粒子主属性 : MonoBehaviour
{
    /*-- 组件 主 --*/
    [Header("组件")]
    public Data_子弹主属性 Data_主属性;

    /*-- 属性 --*/
    [Header("属性")]
    public float 属性_尺寸X;
    public float 属性_尺寸Y;

    void Start()
    {
        
    }

    void Update()
    {
        if (Data_主属性 != null)
        {
            transform.localScale = new Vector3(属性_尺寸X * Data_主属性.transform.localScale.x, 属性_尺寸Y * Data_主属性.transform.localScale.y, 1f);

            if (Data_主属性.抗性_生命值 <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
