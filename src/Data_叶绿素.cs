/*
 * A 叶绿素 pickup that moves each frame by its mode and, once picked, flies to the on-screen counter.
 * A produced one is thrown with its X and Y speeds and picks itself up on falling below 位置_Y落点. A
 * fallen one moves at a steady speed and rests at that height until 事件_拾取 is called. Picking
 * switches the mode to 收集, so the count is added once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_叶绿素 : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        if (图像_叶绿素光芒 != null)
        {
            // The glow turns 60 degrees per second of game time and stops when the game speed is
            // 0.
            图像_叶绿素光芒.transform.Rotate(new Vector3(0, 0, 1f) * Time.deltaTime * 游戏速度 * 60f);
        }

        switch (属性_叶绿素类型)
        {

            case 类型_叶绿素类型.生产:
                更新_生产();
                break;
            case 类型_叶绿素类型.天降:
                更新_天降();
                break;
            case 类型_叶绿素类型.收集:
                更新_收集();
                break;
        }
    }

    private void 更新_生产()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        transform.Translate(new Vector3(速度_X速度, 速度_Y速度, 0) * Time.deltaTime * 游戏速度, Space.World);

        if (transform.position.y < 位置_Y落点)
        {
            transform.position = new Vector3(transform.position.x, 位置_Y落点, 0);

            速度_X速度 = 0;

            事件_拾取();
        }

        // Gravity takes 12 from the Y speed per second of game time: thrown up at 6 with speed 1,
        // it peaks after 0.5 seconds.
        速度_Y速度 = 速度_Y速度 - (Time.deltaTime * 游戏速度 * 12f);

        // Drag takes 4 a second from the X speed; a speed smaller than one frame's step is set to
        // 0 so it cannot flip sign around zero.
        if(Mathf.Abs(速度_X速度) < Time.deltaTime * 游戏速度 * 4f)
        {
            速度_X速度 = 0;
        }

        if (速度_X速度 > 0)
        {
            速度_X速度 = 速度_X速度 - Time.deltaTime * 游戏速度 * 4f;
        }
        else if (速度_X速度 < 0)
        {
            速度_X速度 = 速度_X速度 + Time.deltaTime * 游戏速度 * 4f;
        }
    }

    private void 更新_天降()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        transform.Translate(new Vector3(速度_X速度, 速度_Y速度, 0) * Time.deltaTime * 游戏速度, Space.World);

        if (transform.position.y < 位置_Y落点)
        {
            transform.position = new Vector3(transform.position.x, 位置_Y落点, 0);
        }
    }

    private void 更新_收集()
    {
        Manager_UI管理器 临时管理器 = Manager_UI管理器.GetManager;
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        if(临时管理器.UI_叶绿素显示 != null)
        {

            Vector3 临时位置 = Camera.main.ScreenToWorldPoint(临时管理器.UI_叶绿素显示.transform.position);
            // The converted point lies at the camera's depth; zeroing z keeps the distance check
            // in the plane.
            临时位置.z = 0;

            // Each frame covers a share of the remaining distance, so it slows near the counter
            // and is removed once within 1.
            transform.position = Vector3.Lerp(transform.position, 临时位置, 4f * Time.deltaTime * 游戏速度);

            if (Vector3.Distance(transform.position, 临时位置) < 1f)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void 事件_拾取()
    {
        Manager_UI管理器 临时管理器 = Manager_UI管理器.GetManager;

        输出.输出_音效(音效_收集[UnityEngine.Random.Range(0, 音效_收集.Count)]);

        属性_叶绿素类型 = 类型_叶绿素类型.收集;
        临时管理器.属性_叶绿素 = 临时管理器.属性_叶绿素 + 属性_叶绿素值;

        Collider2D 碰撞体 = transform.GetComponent<Collider2D>();

        if(碰撞体 != null)
        {
            // With the collider off, it cannot be picked a second time.
            碰撞体.enabled = false;
        }
    }

    //这是图像//

    [Header("图像")]
    public SpriteRenderer 图像_叶绿素核心;
    public SpriteRenderer 图像_叶绿素光芒;
    [Header("属性")]
    public 类型_叶绿素类型 属性_叶绿素类型;
    public int 属性_叶绿素值;
    [Header("速度")]
    public float 速度_X速度;
    public float 速度_Y速度;
    [Header("位置")]
    public float 位置_Y落点;
    //音效///////////////////////
    [Header("音效")]
    public List<AudioClip> 音效_收集 = new List<AudioClip>();
    
    public enum 类型_叶绿素类型
    {
        生产,
        天降,
        收集
    }

}
