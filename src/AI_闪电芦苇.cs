/*
 * Runs a unit that attacks with chained lightning. Update handles stagger decay, state changes,
 * Spine playback and draw order each frame, and a repeating invoke refreshes the current target
 * from the unit's row and its two neighbouring rows. States are requested by writing 动画_当前动画, and
 * 更新_动画更新 starts the matching clip when it differs from 动画_播放动画, so clearing 动画_播放动画 forces a
 * restart. Spine events drive the rest: ATTACK strikes the target and chains up to three
 * half-damage hops, the *_END events return to idle, and DEATH_END destroys the object. 事件响应_伤害
 * turns incoming force into hit or bhit reactions.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_闪电芦苇 : MonoBehaviour
{

    #region 音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    #endregion

    #region 组件
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    #endregion

    #region 判断
    [Header("判断")]
    public List<Data_单位主属性> 判断_目标集 = new List<Data_单位主属性>();
    /// <summary>
    /// State for the bounce search. It holds the best candidate found so far, the point where the
    /// last strike landed and that unit's row. All three are overwritten on every hop.
    /// </summary>
    public Data_单位主属性 判断_闪电目标;
    public Vector3 判断_闪电位置;
    public int 判断_闪电行;
    #endregion

    #region 物体
    [Header("物体")]
    public GameObject 物体_闪电;
    public GameObject 物体_闪电球;
    #endregion

    /// <summary>
    /// The first target search is delayed by the manager's shared 检测单位_时间点, which is then advanced
    /// by one frame and wrapped to 0 past 检测单位_时间上限. Units spawned one after another therefore
    /// search at different offsets, e.g. 0.02 becomes 0.036 after a 0.016 s frame.
    /// </summary>
    private void Start()
    {
        var manager = Manager_游戏管理器.GetManager;
        if (manager != null)
        {
            InvokeRepeating("更新_目标集判断", manager.检测单位_时间点, manager.检测单位_时间间隔);
            manager.检测单位_时间点 += Time.deltaTime;
            if (manager.检测单位_时间点 > manager.检测单位_时间上限)
            {
                manager.检测单位_时间点 = 0;
            }
        }
        // A fresh unit outside sandbox mode plays the "redy" entrance. With 被动技能_晋升 active its
        // experience gain is raised by 1.3×, e.g. 10 becomes 13. An already-initialised unit goes
        // straight to idle.
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            Data_主属性.动画_当前动画 = "redy";
            var UI管理器 = Manager_UI管理器.GetManager;
            if (UI管理器 != null && UI管理器.被动技能_晋升)
            {
                Data_主属性.经验_经验获取 = Data_主属性.经验_经验获取 * 1.3f;
            }
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }
        // The handler is subscribed before Update runs here, so the clip chosen above is applied
        // in this same frame and can already raise events.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        Update();
        Data_主属性.状态_初始化 = true;
    }
    private void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
    private void 更新_生命值更新()
    {
        // Stagger force decays toward zero with Lerp using t = deltaTime / 3 × game speed. At 60
        // fps and speed 1, t is about 0.0056, so 10 falls to about 9.94 in one frame.
        if (Data_主属性.抗性_累计力度 > 0)
        {
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        // Death is forced every frame while health is at or below 0. The return ends only this
        // method; Update still runs the other steps.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
            return;
        }
    }
    public void 更新_状态更新()
    {
        // In walk, idle and attack, facing is reset to 移动_前进方向. The turn applied by a hit
        // therefore lasts only while hit or bhit plays.
        if (Data_主属性.动画_当前动画 == "walk"
                || Data_主属性.动画_当前动画 == "idle"
                || Data_主属性.动画_当前动画 == "attack"
                )
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
        // The cooldown grows scaled by the global and attack animation multipliers and by game
        // speed. The attack is ready once it reaches 攻击_间隔上限.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime
                * Data_主属性.状态_全局动画
                * Data_主属性.状态_攻击动画
                * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                ;
        }
        // A target that no longer passes 判断_目标判断 is dropped, for example when it is dead, behind
        // the unit or out of range.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }
        // Stun overrides every state except death, hit and bhit. When the stun ends, yj falls back
        // to idle.
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death"
            && Data_主属性.动画_当前动画 != "hit"
            && Data_主属性.动画_当前动画 != "bhit"
            )
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "idle";
        }
        switch (Data_主属性.动画_当前动画)
        {
            // From idle or cp, a ready cooldown with a target starts the attack. The cooldown
            // restarts at a random value in [-0.1, 0.1), which offsets each unit's next attack by
            // up to 0.1. Clearing 动画_播放动画 forces the clip to restart.
            case "idle":
                if (Data_主属性.判断_当前目标 != null
                && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限
                && Data_主属性.动画_当前动画 != "attack"
                )
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                }
                break;
            case "cp":
                if (Data_主属性.判断_当前目标 != null
                && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限
                && Data_主属性.动画_当前动画 != "attack"
                )
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                }
                break;
            case "attack":
                // If the unit cannot attack, an attack already in progress is aborted back to
                // idle.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "death":
                break;
        }
    }

    #region 更新_动画更新
    public void 更新_动画更新()
    {
        // The sign of facing mirrors the sprite. For example, facing -1 with size 1.2 gives a
        // scale of (-1.2, 1.2, 1.2).
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            // The clip name is the state plus a numeric suffix. Random.Range with ints excludes
            // the maximum, so attack, hit and bhit always play suffix 0, cp picks 0–2, and every
            // other state uses 0.
            int 动画_随机值 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    动画_随机值 = UnityEngine.Random.Range(0, 1);
                    break;
                case "cp":
                    动画_随机值 = UnityEngine.Random.Range(0, 3);
                    break;
                case "bhit":
                    动画_随机值 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    动画_随机值 = UnityEngine.Random.Range(0, 1);
                    break;
            }
            bool 动画_循环 = false;
            // Only idle and yj loop. Every other clip depends on its *_END event to move on.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj")
            {
                动画_循环 = true;
            }
            Spine.TrackEntry 动画轨道 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画_随机值, 动画_循环);
            // A short 0.05 s mix makes hit, bhit and stun reactions take over almost at once.
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                动画轨道.MixDuration = 0.05f;
            }
        }
        // TimeScale is recomputed every frame with a fresh random factor between 0.8 and 1.2, so
        // playback speed jitters. Attack uses 状态_攻击动画 in place of 状态_移动动画. States not listed keep
        // their last TimeScale.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
            case "cp":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画
                    * Manager_游戏管理器.GetManager.游戏属性_游戏速度
                    * UnityEngine.Random.Range(0.8f, 1.2f)
                    ;
                break;
        }
    }
    #endregion

    public void 更新_层更新()
    {
        SortingGroup 层组 = Data_主属性.Data_Ske.GetComponent<SortingGroup>();
        // Lower units draw on top. For example, y = 2.5 gives -250, and fractions are truncated
        // toward zero.
        层组.sortingOrder = (int)(transform.position.y * -100f);
    }
    public void 更新_目标集判断()
    {
        // Row 0 skips the search entirely. Units from the unit's own row and the rows above and
        // below it are gathered, and rows that return null are skipped.
        if (Data_主属性.判断_行 != 0)
        {
            var manager = Manager_游戏管理器.GetManager;
            List<Data_单位主属性> 单位组 = new List<Data_单位主属性>();
            if (manager.单位集_获取(Data_主属性.判断_行) != null)
            {
                单位组.AddRange(manager.单位集_获取(Data_主属性.判断_行));
            }
            if (manager.单位集_获取(Data_主属性.判断_行 + 1) != null)
            {
                单位组.AddRange(manager.单位集_获取(Data_主属性.判断_行 + 1));
            }
            if (manager.单位集_获取(Data_主属性.判断_行 - 1) != null)
            {
                单位组.AddRange(manager.单位集_获取(Data_主属性.判断_行 - 1));
            }
            // Each accepted unit becomes the current target, and 判断_目标判断 compares later units
            // against it. The loop therefore ends on the best candidate. If no unit passes, the
            // previous target is kept.
            for (int i = 0; i < 单位组.Count; i += 1)
            {
                if (单位组[i] != null && 判断_目标判断(单位组[i]) == true)
                {
                    Data_主属性.判断_当前目标 = 单位组[i];
                }
            }
        }
    }
    #region 更新_闪电判断
    /// <summary>
    /// Same gathering as 更新_目标集判断, but centred on the last strike's row, and with no check for row
    /// 0.
    /// </summary>
    public void 更新_闪电判断()
    {
        var manager = Manager_游戏管理器.GetManager;
        List<Data_单位主属性> 单位组 = new List<Data_单位主属性>();
        if (manager.单位集_获取(判断_闪电行) != null)
        {
            单位组.AddRange(manager.单位集_获取(判断_闪电行));
        }
        if (manager.单位集_获取(判断_闪电行 + 1) != null)
        {
            单位组.AddRange(manager.单位集_获取(判断_闪电行 + 1));
        }
        if (manager.单位集_获取(判断_闪电行 - 1) != null)
        {
            单位组.AddRange(manager.单位集_获取(判断_闪电行 - 1));
        }
        // The candidate is reset so that each hop picks afresh instead of comparing against the
        // previous hop's unit.
        判断_闪电目标 = null;
        for (int i = 0; i < 单位组.Count; i += 1)
        {
            if (单位组[i] != null && 判断_目标判断_闪电弹射(单位组[i]) == true)
            {
                判断_闪电目标 = 单位组[i];
            }
        }
    }
    #endregion

    #region 判断_目标判断
    /// <summary>
    /// Checks run in this order: corpse, same faction, undetectable flags, collision type, side,
    /// range, row gap, then comparison with the current target. Range is measured to the target's
    /// edge. For example, at distance 4 with 碰撞范围 0.5 and size 2 the edge is 3 away, which passes
    /// if 攻击_范围 × 属性_尺寸 is at least 3.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实
            || data.无法检测_隐形
            || data.无法检测_远程
            )
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面
            && data.判断_碰撞类型 != 单位_碰撞类型.低空
            && data.判断_碰撞类型 != 单位_碰撞类型.低矮
            && data.判断_碰撞类型 != 单位_碰撞类型.飞行
            )
        {
            return false;
        }
        // A unit at exactly the same x passes for either facing.
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x > transform.position.x)
            {
                return false;
            }
        }
        if ((Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸) > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
        {
            return false;
        }
        // A non-obstacle beats an obstacle regardless of distance. Otherwise the candidate must be
        // strictly closer at its edge; on a tie the current target is kept.
        if (Data_主属性.判断_当前目标 != null
            && data != Data_主属性.判断_当前目标
            )
        {
            if (data.判断_标签_障碍物 == false
            && Data_主属性.判断_当前目标.判断_标签_障碍物 == true
            )
            {
                return true;
            }
            if (data.判断_标签_障碍物 == true
            && Data_主属性.判断_当前目标.判断_标签_障碍物 == false
            )
            {
                return false;
            }
            if ((Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸) >= (Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x)) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 判断_目标判断_闪电弹射
    /// <summary>
    /// Mirrors 判断_目标判断, but distances are measured from the last strike point and row. There is no
    /// facing check, and units already in the chain are excluded.
    /// </summary>
    private bool 判断_目标判断_闪电弹射(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (判断_目标集.Count > 0)
        {
            for (int i = 0; i < 判断_目标集.Count; i += 1)
            {
                if (data == 判断_目标集[i])
                {
                    return false;
                }
            }
        }
        if (data.无法检测_真实
            || data.无法检测_隐形
            || data.无法检测_远程
            )
        {
            return false;
        }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面
            && data.判断_碰撞类型 != 单位_碰撞类型.低空
            && data.判断_碰撞类型 != 单位_碰撞类型.低矮
            && data.判断_碰撞类型 != 单位_碰撞类型.飞行
            )
        {
            return false;
        }
        // Reach is a fixed 5 to the target's edge. For example, a strike at x 10 and a candidate
        // at x 16 with 碰撞范围 0.5 and size 2 gives 6 − 1 = 5, which passes.
        if ((Mathf.Abs(判断_闪电位置.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸) > 5)
        {
            return false;
        }
        if (Mathf.Abs(data.判断_行 - 判断_闪电行) > 1)
        {
            return false;
        }
        if (判断_闪电目标 != null
            && data != 判断_闪电目标
            )
        {
            if (data.判断_标签_障碍物 == false
            && 判断_闪电目标.判断_标签_障碍物 == true
            )
            {
                return true;
            }
            if (data.判断_标签_障碍物 == true
            && 判断_闪电目标.判断_标签_障碍物 == false
            )
            {
                return false;
            }
            if ((Mathf.Abs(判断_闪电位置.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸) >= (Mathf.Abs(判断_闪电位置.x - 判断_闪电目标.transform.position.x)) - 判断_闪电目标.判断_碰撞范围 * 判断_闪电目标.属性_尺寸)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 响应_事件响应
    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "ATTACK":
                // The target is revalidated and searched again at the moment of the event, so
                // damage goes to whatever is valid when the strike actually happens.
                if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) Data_主属性.判断_当前目标 = null;
                更新_目标集判断();
                if (Data_主属性.判断_当前目标 != null)
                {
                    判断_目标集.Clear();
                    // 音效_攻击 must hold at least one clip, or the index fails.
                    输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                    Data_单位主属性 data = Data_主属性.判断_当前目标;
                    // The bolt starts 0.75 × size ahead of the unit and 判断_高度 + 1.75 × size up.
                    GameObject 闪电 = Instantiate(物体_闪电, transform.position + new Vector3(Data_主属性.移动_当前方向 * 0.75f * Data_主属性.属性_尺寸, Data_主属性.判断_高度 + 1.75f * Data_主属性.属性_尺寸), Quaternion.identity);
                    // The aim point is the target's mid-height, jittered within ±碰撞范围 horizontally
                    // and ±half 身高 vertically.
                    Vector3 目标点 = data.transform.position + new Vector3(0, data.判断_高度 + data.判断_身高 * 0.5f * data.属性_尺寸) + new Vector3(UnityEngine.Random.Range(-data.判断_碰撞范围, data.判断_碰撞范围), UnityEngine.Random.Range(-data.判断_身高 * 0.5f, data.判断_身高 * 0.5f));
                    float 距离 = Vector3.Distance(闪电.transform.position, 目标点);
                    // The bolt is stretched along its local up axis and then pointed at the aim
                    // point. A distance of 13.7 gives a y scale of 2.
                    闪电.transform.localScale = new Vector3(Data_主属性.属性_尺寸, 距离 / 6.85f, 0);
                    闪电.transform.up = (目标点 - 闪电.transform.position).normalized;
                    GameObject 球 = Instantiate(物体_闪电球, 目标点, Quaternion.identity);
                    球.transform.localScale = new Vector3(Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, 0);
                    // The facing sign is passed as the knockback direction; a facing of 0 yields
                    // 1.
                    float 转向 = 1;
                    if (Data_主属性.移动_当前方向 < 0)
                    {
                        转向 = -1;
                    }
                    // The target's row and the aim point become the origin for the first bounce
                    // search.
                    判断_闪电行 = Data_主属性.判断_当前目标.判断_行;
                    判断_闪电位置 = 目标点;
                    判断_目标集.Add(data);
                    // The first strike deals full damage, e.g. (20 + 4) × 1.5 = 36.
                    输出.输出_伤害(data.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 转向, 伤害_属性类型.闪电, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                    data.抗性_电击死亡 = true;
                    判断_闪电目标 = null;
                    // Up to three hops follow, each starting from the previous strike point at
                    // half damage, e.g. 18. The chain stops at the first hop that finds no
                    // candidate.
                    for (int i = 0; i < 3; i += 1)
                    {
                        更新_闪电判断();
                        if (判断_闪电目标 != null)
                        {
                            闪电 = Instantiate(物体_闪电, 判断_闪电位置, Quaternion.identity);
                            data = 判断_闪电目标;
                            目标点 = data.transform.position + new Vector3(0, data.判断_高度 + data.判断_身高 * 0.5f * data.属性_尺寸) + new Vector3(UnityEngine.Random.Range(-data.判断_碰撞范围, data.判断_碰撞范围), UnityEngine.Random.Range(-data.判断_身高 * 0.5f, data.判断_身高 * 0.5f));
                            距离 = Vector3.Distance(闪电.transform.position, 目标点);
                            闪电.transform.localScale = new Vector3(Data_主属性.属性_尺寸, 距离 / 6.85f, 0);
                            闪电.transform.up = (目标点 - 闪电.transform.position).normalized;
                            球 = Instantiate(物体_闪电球, 目标点, Quaternion.identity);
                            转向 = 1;
                            if (Data_主属性.移动_当前方向 < 0)
                            {
                                转向 = -1;
                            }
                            // The hop origin moves to the unit just struck, and the unit is added
                            // to 判断_目标集 so later hops skip it.
                            判断_闪电行 = data.判断_行;
                            判断_闪电位置 = 目标点;
                            判断_目标集.Add(data);
                            输出.输出_伤害(data.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害 * 0.5f, Data_主属性.攻击_力度, Data_主属性.攻击_击退, 转向, 伤害_属性类型.闪电, 伤害_弹药类型.射击, Data_主属性.攻击_破甲比例, Data_主属性.攻击_防具穿透);
                            data.抗性_电击死亡 = true;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "IDLE_END":
                // Random.Range(1, 10) returns 1–9, so each idle cycle has a 1 in 9 chance of
                // switching to cp.
                if (UnityEngine.Random.Range(1, 10) == 1)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "cp";
                }
                break;
            case "CP_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "DEATH_END":
                // The object is destroyed only when the death clip raises its end event.
                Destroy(gameObject);
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
        }
    }
    #endregion

    #region 事件响应_伤害
    public void 事件响应_伤害(object[] A)
    {
        // Argument layout: index 1 is the source, 2 damage, 3 force, 4 knockback, 5 direction, 6
        // and 7 the types. The casts fail if the types differ. Only the force is used here, for
        // stagger.
        GameObject 来源 = (GameObject)A[1];
        float 伤害值 = (float)A[2];
        float 攻击力度 = (float)A[3];
        float 攻击击退 = (float)A[4];
        float 伤害转向 = (float)A[5];
        伤害_属性类型 伤害类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        float 防具力度 = 0;
        // Armour adds its force only while the armour still has health.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }
        Data_主属性.抗性_累计力度 += 攻击力度;
        // With 抗性_力度 10 and no armour, accumulated force above 20 triggers bhit with 4× knockback
        // and resets to 0, so the next check then fails. Force above 10 triggers hit with 2×
        // knockback. A live unit turns opposite to 伤害转向.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2f)
        {
            输出.输出_击退(gameObject, 攻击击退 * 4, 伤害转向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if (Data_主属性.抗性_生命值 > 0)
            {
                Data_主属性.移动_当前方向 = -伤害转向;
            }
            Data_主属性.抗性_累计力度 = 0;
        }
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度))
        {
            // An ongoing bhit is not downgraded to hit, and force keeps accumulating meanwhile.
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                输出.输出_击退(gameObject, 攻击击退 * 2f, 伤害转向);
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";
                if (Data_主属性.抗性_生命值 > 0)
                {
                    Data_主属性.移动_当前方向 = -伤害转向;
                }
                Data_主属性.抗性_累计力度 = 0;
            }
        }
    }
    #endregion
}
