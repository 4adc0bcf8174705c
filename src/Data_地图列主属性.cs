/*
 * Tracks the units overlapping a column trigger and, every second after the first while the game
 * runs and the passive skill 绿化带 is on, grants 绿化带 to a run of six or more same-named leaf units
 * in it. Trigger enter and exit keep the list that the scan reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_地图列主属性 : MonoBehaviour
{

    public List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();//这里全部是单位

    void Start()
    {
        InvokeRepeating("更新_目标集判断", 1, 1);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// The run starts at the first leaf unit in entry order and ends at the first leaf of another
    /// name; units that are not leaves are skipped without ending it. For A, B, A only the first A
    /// counts.
    /// </summary>
    public void 更新_目标集判断()
    {
        if(Manager_游戏管理器.GetManager.游戏属性_游戏速度 > 0)
        {
            Manager_UI管理器 临时管理器 = Manager_UI管理器.GetManager;

            if (临时管理器 != null && 临时管理器.被动技能_绿化带)
            {
                if(单位集.Count > 0)
                {
                    string 名字判断 = "";
                    float 计数 = 0;

                    List<Data_单位主属性> 作用单位 = new List<Data_单位主属性>();

                    for (int i = 0; i < 单位集.Count; i++)//同种类检测
                    {
                        if (单位集[i] != null && 单位集[i].标签_绿叶)
                        {
                            if (名字判断 == "")
                            {
                                作用单位.Add(单位集[i]);

                                名字判断 = 单位集[i].属性_名字;
                                计数 = 计数 + 1;
                            }
                            else
                            {
                                if(单位集[i].属性_名字 == 名字判断)
                                {
                                    作用单位.Add(单位集[i]);
                                    计数 = 计数 + 1;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Buffs last 3 seconds and the scan repeats every second, so a run that stays
                    // together keeps its buff without a gap.
                    if(计数 >= 6)
                    {
                        for(int i = 0; i < 作用单位.Count; i++)
                        {
                            if(作用单位[i] != null && 作用单位[i].标签_绿叶)
                            {

                                // Only units not already buffed get a new follow effect, so each
                                // unit has one.
                                if(作用单位[i].状态_Buff_绿化带 <= 0)
                                {
                                    GameObject 效果 = Instantiate(Resources.Load<GameObject>("Buff_绿化带效果"), 作用单位[i].transform.position, Quaternion.identity);
                                    效果.GetComponent<Buff_绿化带效果>().Data_主属性 = 作用单位[i];
                                }
                                输出.输出_状态(作用单位[i], "绿化带", 3f);
                            }
                        }
                    }

                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)//添加检测
    {
        Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();

        if (单位 != null)
        {
            // Destroyed units stay in the list as null entries, which is why the scan checks for
            // null.
            单位集.Add(单位);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)//移除检测
    {
        Data_单位主属性 单位 = collision.GetComponent<Data_单位主属性>();

        if (单位 != null)
        {
            单位集.Remove(单位);
        }
    }
}
