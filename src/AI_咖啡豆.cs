/*
 * Drives a unit that plays "redy" once and reacts to its Spine events. On ATTACK it takes every
 * unit in its own row that passes 判断_目标判断, sets that unit's 状态_蘑菇睡觉 to false and switches it to
 * bhit. Update runs the health, facing, animation and sorting steps in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AI_咖啡豆 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    void Start()
    {
        // Always starts on "redy", whatever 状态_初始化 or sandbox mode says.
        Data_主属性.动画_当前动画 = "redy";
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        Update();
        Data_主属性.状态_初始化 = true;
    }

    // Update is called once per frame
    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
    private void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // Destroyed as soon as health is gone, with no death clip.
            Destroy(gameObject);
        }
    }
    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "redy")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
    }
    public void 更新_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 动画变体 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "redy":
                    // Integer Range(0,1) is always 0, so the clip played is "redy0".
                    动画变体 = UnityEngine.Random.Range(0, 1);
                    break;
            }
            bool 动画循环 = false;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画变体, 动画循环);
        }
        // TimeScale is set only while "redy" plays.
        if (Data_主属性.动画_播放动画 == "redy")
        {
            Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
        }
    }
    public void 更新_层更新()
    {
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    /// <summary>
    /// Accepts only living, detectable units of the same faction with 状态_蘑菇睡觉 true, in range and in
    /// the same row. There is no facing test, so range applies on either side.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        //生存状态
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        //阵营判断
        if (Data_主属性.判断_阵营 != data.判断_阵营)
        {
            return false;
        }
        //无法检测
        if (data.无法检测_真实 || data.无法检测_隐形)
        {
            return false;
        }
        //增益
        if (data.状态_蘑菇睡觉 == false)
        {
            return false;
        }
        //攻击范围
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) <= Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
        }
        else
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        return true;
    }
    void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "ATTACK":
                Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                if (音效_攻击.Count > 0)
                {
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                }
                List<Data_单位主属性> 范围集 = new List<Data_单位主属性>();
                // The null check guards AddRange, which throws on a null collection.
                if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
                {
                    范围集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
                }
                for (int i = 0; i < 范围集.Count; i++)
                {
                    if (范围集[i] != null && 判断_目标判断(范围集[i]) == true)
                    {
                        // Clearing the playing name forces bhit to start even if it is already the
                        // current clip, and clearing 状态_蘑菇睡觉 stops a second ATTACK from picking
                        // the same unit.
                        范围集[i].动画_播放动画 = "";
                        范围集[i].动画_当前动画 = "bhit";
                        范围集[i].状态_蘑菇睡觉 = false;
                    }
                }
                break;
        }
    }
}
