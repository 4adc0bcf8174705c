/*
 * Runs the per-frame behaviour of one unit whose shared state lives in Data_主属性. Each Update runs
 * four steps in a fixed order: force decay and death check, cooldowns and the switch to "spell",
 * clip selection and Spine time scale, then sorting order. Code asks for a new clip by writing the
 * wanted name into 动画_当前动画 and clearing 动画_播放动画; the animation step starts any clip whose name
 * differs from the one playing. Spine events then take over: they return the unit to idle, pick
 * "cp" at random, destroy it on DEATH_END and spawn 物体_阳光 on SPELL, while 事件响应_伤害 turns
 * accumulated force into hit or bhit.
 */
using System;
using UnityEngine.Rendering;
using System.Collections.Generic;
using UnityEngine;

public class AI_向日葵 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("技能")]
    public float 技能_间隔上限;
    public float 技能_间隔;
    [Header("物体")]
    public GameObject 物体_阳光;
    [Header("音效")]
    public List<AudioClip> 音效_技能 = new List<AudioClip>();
    void Start()
    {
        // An uninitialised unit outside sandbox mode starts on "redy", and its REDY_END event
        // later moves it to idle. Initialised or sandbox units start straight in idle.
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }
        // Subscribed before the first Update, so events from the very first clip reach 响应_事件响应.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // One frame of logic runs here so the first clip, scale and sorting order are set before
        // the first render.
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
    public void 更新_生命值更新() 
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Lerp toward 0 gives exponential decay that never quite reaches zero. At deltaTime
            // 0.016 and speed 1, t is about 0.0053, so 10 becomes about 9.947.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // This is forced every frame while health is at or below zero and overrides any other
            // clip. The death clip's DEATH_END event then destroys the object.
            Data_主属性.动画_当前动画 = "death";
        }
    }
    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // Facing resets to 移动_前进方向 only in these states. During hit or bhit, the direction set in
        // 事件响应_伤害 stays until the unit returns to idle.
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle"  || Data_主属性.动画_当前动画 == "attack")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限) 
        {
            // Both cooldowns scale with the global and attack animation rates and the game speed.
            // Each stops once it reaches its cap, and can overshoot the cap by one frame's step.
            Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔 + Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 游戏速度;
        }
        if (技能_间隔 < 技能_间隔上限)
        {
            技能_间隔 = 技能_间隔 + Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 游戏速度;
        }
        if (Data_主属性.判断_当前目标 != null)
        {
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }
        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                if (技能_间隔 >= 技能_间隔上限 && Data_主属性.动画_当前动画 != "spell")
                {
                    // Clearing 动画_播放动画 forces 更新_动画更新 to restart the clip. The spell starts only
                    // from idle or cp, so a hit, stun or death delays it.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "spell";
                    技能_间隔 = 0;
                }
                break;
            case "cp":
                if (技能_间隔 >= 技能_间隔上限 && Data_主属性.动画_当前动画 != "spell")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "spell";
                    技能_间隔 = 0;
                }
                break;
            case "death":
                break;
        }
    }
    public void 更新_动画更新()
    {
        // A negative 移动_当前方向 mirrors the unit. For example, -1 with size 1.5 gives a scale of
        // (-1.5, 1.5, 1.5).
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // Stun overrides every clip except death, hit and bhit. When the stun ends, only "yj" is
        // sent back to idle.
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else
        {
            if (Data_主属性.动画_当前动画 == "yj")
            {
                Data_主属性.动画_当前动画 = "idle";
            }
        }
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            // The Spine clip name is the base name plus a variant index, so "cp" with 1 becomes
            // "cp1". Integer Random.Range excludes its maximum, so (0,1) always gives 0 and (0,2)
            // gives 0 or 1. Unlisted names use 0, as in "idle0".
            int 动画变体 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "death":
                    动画变体 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    动画变体 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    动画变体 = UnityEngine.Random.Range(0, 1);
                    break;
                case "cp":
                    动画变体 = UnityEngine.Random.Range(0, 2);
                    break;
            }
            bool 动画循环 = false;
            // Only idle and yj loop. Every other clip plays once and relies on its end event to
            // move on.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj")
            {
                动画循环 = true;
            }
            Spine.TrackEntry Track = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画变体, 动画循环);
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit") 
            {
                // A short mix makes hit reactions cut in almost at once.
                Track.MixDuration = 0.05f;
            }
        }
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // TimeScale is recomputed every frame with a fresh 0.8–1.2 factor. "spell" uses 状态_攻击动画
        // instead of 状态_移动动画. Names not listed here keep the previous TimeScale.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
            case "cp":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
            case "spell":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 游戏速度 * (UnityEngine.Random.Range(0.8f, 1.2f));
                break;
        }
    }
    public void 更新_层更新() 
    {
        // Lower units draw in front. y = 1.25 gives -125 and y = -2 gives 200, and the int cast
        // truncates toward zero.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    /// <summary>
    /// A row of 0 skips the lookup. Because 判断_目标判断 accepts a new candidate only if it is strictly
    /// closer than the current target, the loop ends holding the nearest valid unit, and ties keep
    /// the earlier one.
    /// </summary>
    public void 更新_目标集判断() 
    {
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = new List<Data_单位主属性>();
            单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null && 判断_目标判断(单位集[i]) == true)
                {
                    Data_主属性.判断_当前目标 = 单位集[i];
                }
            }
        }
    }
    /// <summary>
    /// Returns false at the first failed test. Range uses the gap to the target's scaled edge. For
    /// example, distance 3 minus 碰撞范围 0.5 × size 2 gives 2, which exceeds an attack range of 1 ×
    /// size 1.5, so the target is rejected.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        //生存状态
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        //阵营判断
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        //无法检测
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        //碰撞判断
        if (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空 || data.判断_碰撞类型 == 单位_碰撞类型.低矮)
        {

        }
        else
        {
            return false;
        }
        //朝向判断
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x >= transform.position.x)
            {
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x <= transform.position.x)
            {
            }
            else
            {
                return false;
            }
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
        //距离远近
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
        {
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) < Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - (Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
            {
            }
            else
            {
                return false;
            }
        }
        return true;
    }


    void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        // Events are matched on the event's string value, not its name.
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "IDLE_END":
                // Integer Range(1,10) yields 1–9, so about one idle cycle in nine switches to cp.
                if (UnityEngine.Random.Range(1, 10) == 1)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "cp";
                }
                break;
            case "CP_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "HIT_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL":
                if (音效_技能.Count > 0)
                {
                    输出.输出_音效(音效_技能[(UnityEngine.Random.Range(0, 音效_技能.Count))]);
                }
                // The spawn point is above the unit at 判断_高度 + 身高 × 0.75 × size. With height 0, 身高
                // 2 and size 1, it sits 1.5 units up, and 位置_Y落点 is the unit's own y.
                GameObject 阳光 = GameObject.Instantiate(物体_阳光,transform.position + new Vector3(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.75f * Data_主属性.属性_尺寸), Quaternion.identity);
                Data_叶绿素 阳光数据 = 阳光.GetComponent<Data_叶绿素>();
                阳光数据.属性_叶绿素值 = 25;
                阳光数据.速度_Y速度 = 10;
                阳光数据.速度_X速度 = UnityEngine.Random.Range(-4f, 4f);
                阳光数据.位置_Y落点 = transform.position.y;
                阳光.transform.localScale = new Vector3(Data_主属性.属性_尺寸 * 1.5f, Data_主属性.属性_尺寸 * 1.5f, Data_主属性.属性_尺寸 * 1.5f);
                break;
        }
    }
    public void 事件响应_伤害(System.Object[] A)
    {
        // Expects the payload as source, damage, force, knockback, knockback direction, damage type
        // and ammo type at indexes 1 to 7; index 0 is not read here.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 击退方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        float 防具力度 = 0;
        // Armour force counts only while the armour still has health.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }
        Data_主属性.抗性_累计力度 = Data_主属性.抗性_累计力度 + 力度;
        // More than twice the threshold gives bhit with four times the knockback. More than the
        // threshold alone gives hit with double knockback. For example, with 抗性_力度 10 and no
        // armour, 15 + 8 = 23 exceeds 20, so bhit plays and the reset to 0 stops the hit branch.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
        {
            输出.输出_击退(this.gameObject, 击退 * 4, 击退方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if (Data_主属性.抗性_生命值 > 0)
            {
                // The unit turns to face against the knockback direction, and a dead unit keeps
                // its facing.
                Data_主属性.移动_当前方向 = -击退方向;
            }
            Data_主属性.抗性_累计力度 = 0;
        }
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度)
        {
            // A hit never replaces a bhit that is already playing.
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                输出.输出_击退(this.gameObject, 击退 * 2, 击退方向);
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";
                if (Data_主属性.抗性_生命值 > 0)
                {
                    Data_主属性.移动_当前方向 = -击退方向;
                }
                Data_主属性.抗性_累计力度 = 0;
            }
        }
    }
}
