/*
 * Ends the game in defeat when a unit of faction 2 enters: it sets the failure flag and shows the
 * failure screen.
 */
using UnityEngine;
using DragonBones;
using Spine.Unity;

public class Data_失败边界 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_单位主属性 Data_单位 = collision.GetComponent<Data_单位主属性>();
        if (Data_单位 != null)
        {
            if (Data_单位.判断_阵营 == 2) { Manager_UI管理器.GetManager.状态_失败 = true; Manager_UI管理器.GetManager.UI_失败界面.gameObject.SetActive(true); }
        }
    }
}
