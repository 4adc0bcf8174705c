/*
 * Runs a magnet-mushroom unit. Its state is the animation name in the shared Data_单位主属性 record, in
 * 动画_当前动画. The unit picks nearby enemies tagged as iron, spawns an iron drop object from the
 * target and pulls it in. Start staggers a repeating target scan through the game manager's shared
 * time point, subscribes to Spine events and runs one Update at once. Each frame, the state step
 * writes 动画_当前动画 and the animation step restarts the Spine track whenever that differs from
 * 动画_播放动画, so clearing 动画_播放动画 forces a replay. Spine "_END" events and the 事件响应_伤害 message move
 * the state on between frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
/// <summary>
/// AI磁力菇
/// </summary>
public class AI_磁力菇 : MonoBehaviour
{
    /// <summary>
    /// Both sound lists must be non-empty when used: Random.Range(0, 0) returns 0, and indexing an
    /// empty list throws.
    /// </summary>
    [Header("音效")]
    public List<AudioClip> 音效_吸取 = new List<AudioClip>();
    public List<AudioClip> 音效_吸中 = new List<AudioClip>();
	[Header("属性")]
    public float 属性_铁制品方向;
	[Header("组件")]
    public Data_单位主属性 Data_主属性;
    /// <summary>
    /// The iron drop this mushroom is pulling or holding. While it is non-null, idle turns into
    /// xq_idle and no new drop is spawned. Once it reads null, as a destroyed Unity object does,
    /// the unit returns to idle.
    /// </summary>
    public Data_铁制品掉落物主属性 Data_铁制品;
	[Header("物体")]
    public GameObject 物体_睡觉;
    //==========
    private void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // The first delay is the manager's shared time point, which each starting unit then
            // pushes forward by one frame's deltaTime. Units started in one frame get delays 0,
            // dt, 2dt…, wrapping to 0 past the upper limit, so their scans don't all fire in the
            // same frame.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }
        // A fresh unit starts in the planting animation "redy" outside sandbox mode and straight
        // in idle inside it. Data that is already initialized resumes in idle.
        if (Data_主属性.状态_初始化 == false)//等于FALSE代表还没初始化过
        {
            //刚种下的目标形态
            if (Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
            {
                Data_主属性.动画_当前动画 = "redy";
            }
            else
            {
                Data_主属性.动画_当前动画 = "idle";
            }
            //白天判断
            if (Manager_UI管理器.GetManager.沙盒_沙盒模式 == true)
            {
                if (Manager_游戏管理器.GetManager.游戏属性_白天 == true)
                {
                    Data_主属性.状态_蘑菇睡觉 = true;
                    // The sleep effect is scaled to the unit's size and given the same data record
                    // it acts on.
                    GameObject buff = Instantiate(物体_睡觉, transform.position, Quaternion.identity);
                    buff.transform.localScale = new Vector3(Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                    buff.GetComponent<Buff_蘑菇睡觉效果>().Data_主属性 = Data_主属性;
                }
            }
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }
        // All later state changes driven by animation ends (REDY_END, XQ_END, CP_END, DEATH_END…)
        // arrive through this handler.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // An immediate Update applies scale, height, animation and sorting before the first
        // rendered frame.
        Update();
        Data_主属性.状态_初始化 = true;
    }
    /// <summary>
    /// The order matters: health can set death before the state step runs, and the state step runs
    /// before the animation step, so a new state plays in the same frame.
    /// </summary>
    private void Update()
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
            // The Lerp toward 0 with t = deltaTime/3 × game speed is an exponential decay. At 60
            // fps and speed 1, t≈0.0056, so an accumulated 30 drops to about 29.83 the next frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, (Time.deltaTime / 3) * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        // Death is set again every frame while health is at or below zero, so no other transition
        // can hold. The object is destroyed only by the DEATH_END event.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }
    }
    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "walk" ||
            Data_主属性.动画_当前动画 == "idle" ||
            Data_主属性.动画_当前动画 == "xq_idle")
        {
            // In walk, idle and xq_idle the facing snaps back to the forward direction every
            // frame. A facing turned toward the iron drop therefore lasts only through xq and
            // xq_end.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
        // 攻击间隔计时器
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The attack timer grows, scaled by the global and attack animation multipliers and by
            // game speed, until it reaches its upper limit.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }
        // 目标判断检测
        if (Data_主属性.判断_当前目标 != null)
        {
            // The target is dropped as soon as it stops passing the same checks the scan uses:
            // dead, out of range, undetectable, and so on.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }
        // Stun forces the yj animation unless the unit is dying, being hit or pulling. xq_idle is
        // not exempt, so a holding mushroom can be stunned, return to idle and then go back to
        // xq_idle through the idle case.
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death" &&
                Data_主属性.动画_当前动画 != "hit" &&
                Data_主属性.动画_当前动画 != "bhit" &&
                Data_主属性.动画_当前动画 != "xq" &&
                Data_主属性.动画_当前动画 != "xq_end")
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
        switch (Data_主属性.动画_当前动画)
        {
            // Idle priority: sleeping goes to sj, holding a drop goes to xq_idle, and having a
            // target starts a pull.
            case "idle":
                if (Data_主属性.状态_蘑菇睡觉 == false)
                {
                    if (Data_铁制品 != null)
                    {
                        if (Data_主属性.动画_当前动画 != "xq_idle")
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "xq_idle";
                        }
                    }
                    else if (Data_主属性.判断_当前目标 != null)
                    {
                        Data_铁制品主属性 铁制品 = Data_主属性.判断_当前目标.GetComponent<Data_铁制品主属性>();
                        // The target's GameObject gets the message 事件响应_吸取铁制品 before the drop is
                        // created from its data.
                        Data_主属性.判断_当前目标.SendMessage("事件响应_吸取铁制品");
                        Vector3 生成位置 = new Vector3(0, 0, 0);
                        // The target bone named by 属性_铁制品位置 places the drop. For example, target
                        // x=3, bone WorldX 0.4 and size 1.5 put the drop at x=3.6 on the target's
                        // y. The bone's height is kept separately in 属性_高度.
                        Bone Bone = Data_主属性.判断_当前目标.Data_Ske.Skeleton.FindBone(铁制品.属性_铁制品位置);
                        生成位置 = Data_主属性.判断_当前目标.transform.position + new Vector3(Bone.WorldX * Data_主属性.判断_当前目标.属性_尺寸, 0);
                        GameObject obj铁制品 = Instantiate((GameObject)Resources.Load("Obj_铁制品"), 生成位置, Quaternion.identity);
                        Data_铁制品掉落物主属性 data = obj铁制品.GetComponent<Data_铁制品掉落物主属性>();
                        // Storing the drop here is what later sends this unit to xq_idle instead
                        // of spawning again.
                        Data_铁制品 = data;
                        data.Data_主属性 = Data_主属性;
                        data.Data_图像.sprite = 铁制品.属性_铁制品图像;
                        data.属性_方向 = Data_主属性.判断_当前目标.移动_当前方向;
                        data.属性_高度 = Bone.WorldY * Data_主属性.判断_当前目标.属性_尺寸;
                        data.属性_尺寸 = Data_主属性.判断_当前目标.属性_尺寸;
                        if (obj铁制品.transform.position.x > transform.position.x)
                        {
                            属性_铁制品方向 = 1;
                        }
                        else
                        {
                            属性_铁制品方向 = -1;
                        }
                        if (Data_主属性.动画_当前动画 != "xq")
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "xq";
                            Data_主属性.移动_当前方向 = 属性_铁制品方向;
                            输出.输出_音效(音效_吸取[UnityEngine.Random.Range(0, 音效_吸取.Count)]);

                        }
                    }
                }
                else
                {
                    Data_主属性.动画_当前动画 = "sj";
                }
                break;
            // While pulling, the check point is the head bone's x, mirrored by facing and scaled,
            // on the mushroom's own y. For example, mushroom at (2,0), bone WorldX 0.3, facing -1,
            // size 1 gives (1.7,0). A drop closer than 0.5 ends the pull.
            case "xq":
                if (Data_铁制品 != null)
                {
                    Bone Bone = Data_主属性.Data_Ske.Skeleton.FindBone("头部节点");
                    Vector3 目标点 = new Vector3((Data_主属性.transform.position + new Vector3(Bone.WorldX * Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Bone.WorldY * Data_主属性.属性_尺寸)).x, Data_主属性.transform.position.y);
                    if (Vector3.Distance(目标点, Data_铁制品.transform.position) < 0.5f)
                    {
                        if (Data_主属性.动画_当前动画 != "xq_end")
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "xq_end";
                            输出.输出_音效(音效_吸中[UnityEngine.Random.Range(0, 音效_吸中.Count)]);
                        }
                    }
                }
                else
                {
                    // If the drop disappears mid-pull, the unit goes back to idle.
                    if (Data_主属性.动画_当前动画 != "idle")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "idle";
                    }
                }
                break;
            case "xq_idle":
                if (Data_铁制品 == null)
                {
                    if (Data_主属性.动画_当前动画 != "idle")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "idle";
                    }
                }
                break;
            // cp is entered at random from IDLE_END. A target found while in cp starts a pull at
            // once with the same spawn steps as idle; without one the unit stays in cp until
            // CP_END.
            case "cp":
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_铁制品主属性 铁制品 = Data_主属性.判断_当前目标.GetComponent<Data_铁制品主属性>();
                    Data_主属性.判断_当前目标.SendMessage("事件响应_吸取铁制品");
                    Vector3 生成位置 = new Vector3(0, 0, 0);
                    Bone Bone = Data_主属性.判断_当前目标.Data_Ske.Skeleton.FindBone(铁制品.属性_铁制品位置);
                    生成位置 = Data_主属性.判断_当前目标.transform.position + new Vector3(Bone.WorldX * Data_主属性.判断_当前目标.属性_尺寸, 0);
                    GameObject obj铁制品 = Instantiate((GameObject)Resources.Load("Obj_铁制品"), 生成位置, Quaternion.identity);
                    Data_铁制品掉落物主属性 data = obj铁制品.GetComponent<Data_铁制品掉落物主属性>();
                    Data_铁制品 = data;
                    data.Data_主属性 = Data_主属性;
                    data.Data_图像.sprite = 铁制品.属性_铁制品图像;
                    data.属性_方向 = Data_主属性.判断_当前目标.移动_当前方向;
                    data.属性_高度 = Bone.WorldY * Data_主属性.判断_当前目标.属性_尺寸;
                    data.属性_尺寸 = Data_主属性.判断_当前目标.属性_尺寸;
                    if (obj铁制品.transform.position.x > transform.position.x)
                    {
                        属性_铁制品方向 = 1;
                    }
                    else
                    {
                        属性_铁制品方向 = -1;
                    }
                    if (Data_主属性.动画_当前动画 != "xq")
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "xq";
                        Data_主属性.移动_当前方向 = 属性_铁制品方向;
                        输出.输出_音效(音效_吸取[UnityEngine.Random.Range(0, 音效_吸取.Count)]);
                    }
                }
                break;
            // Death waits here until the DEATH_END event destroys the object.
            case "death":

                break;
            default:
                break;
        }
    }
    public void 更新_动画更新()
    {
        // The sign of the x scale mirrors the skeleton for facing, and the size is applied
        // uniformly.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // The Spine animation name is the state plus a variant digit. Range(0, 1) on ints always
        // gives 0, so "hit" plays "hit0", while cp picks "cp0" or "cp1".
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 动画变体 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    动画变体 = UnityEngine.Random.Range(0, 1);
                    break;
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
                default:
                    break;
            }
            // Only these states loop. The others play once and depend on their _END events to
            // leave.
            bool 动画循环 = false;
            if (
                Data_主属性.动画_播放动画 == "idle" ||
                Data_主属性.动画_播放动画 == "yj" ||
                Data_主属性.动画_播放动画 == "xq" ||
                Data_主属性.动画_播放动画 == "xq_idle" ||
                Data_主属性.动画_播放动画 == "sj")
            {
                动画循环 = true;
            }
            TrackEntry TE;
            TE = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画变体.ToString(), 动画循环);
            if (
                Data_主属性.动画_播放动画 == "hit" ||
                Data_主属性.动画_播放动画 == "bhit" ||
                Data_主属性.动画_播放动画 == "yj" ||
                Data_主属性.动画_播放动画 == "xq_end")
            {
                // A short 0.05 s blend lets hit, bhit, stun and pull-end reactions show almost
                // immediately.
                TE.MixDuration = 0.05f;
            }
        }
        // TimeScale is recomputed every frame, and for most states the 0.8–1.2 random factor is
        // drawn again each frame, which makes the speed jitter. ct has no random factor. States
        // not listed, such as attack or walk, keep the last TimeScale.
        switch (Data_主属性.动画_播放动画)
        {
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "sj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "xq":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "xq_idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "xq_end":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "cp":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "ct":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 1;
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            default:
                break;
        }
    }
    public void 更新_层更新()
    {
        // Units lower on screen draw in front: y=1.25 gives order -125, and y=-0.5 gives 50. The
        // int cast truncates toward zero.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    /// <summary>
    /// Runs on the InvokeRepeating schedule and scans only in idle or cp, over rows 行-2 to 行+2.
    /// Rows returning null are skipped. A 判断_行 of 0 skips the scan.
    /// </summary>
    public void 更新_目标集判断()
    {
        if (Data_主属性.动画_当前动画 == "idle" ||
            Data_主属性.动画_当前动画 == "cp")
        {
            if (Data_主属性.判断_行 != 0)
            {
                Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                List<Data_单位主属性> 当前判断总集 = new List<Data_单位主属性>();
                List<Data_单位主属性> 目标集 = 游戏管理器.单位集_获取(Data_主属性.判断_行);
                if (目标集 != null)
                {
                    当前判断总集.AddRange(目标集);
                }
                List<Data_单位主属性> 目标集_1 = 游戏管理器.单位集_获取(Data_主属性.判断_行 + 1);
                if (目标集_1 != null)
                {
                    当前判断总集.AddRange(目标集_1);
                }
                List<Data_单位主属性> 目标集_2 = 游戏管理器.单位集_获取(Data_主属性.判断_行 + 2);
                if (目标集_2 != null)
                {
                    当前判断总集.AddRange(目标集_2);
                }
                List<Data_单位主属性> 目标集_N1 = 游戏管理器.单位集_获取(Data_主属性.判断_行 - 1);
                if (目标集_N1 != null)
                {
                    当前判断总集.AddRange(目标集_N1);
                }
                List<Data_单位主属性> 目标集_N2 = 游戏管理器.单位集_获取(Data_主属性.判断_行 - 2);
                if (目标集_N2 != null)
                {
                    当前判断总集.AddRange(目标集_N2);
                }
                // Every candidate that passes becomes the target, and the check rejects anyone not
                // strictly nearer than the current target. The loop therefore ends on the nearest
                // valid unit, or keeps the old target if none is closer.
                for (int i = 0; i < 当前判断总集.Count; i++)
                {
                    if (当前判断总集[i] != null)
                    {
                        if (判断_目标判断(当前判断总集[i]) == true)
                        {
                            Data_主属性.判断_当前目标 = 当前判断总集[i];
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// A valid target is alive, of another camp, detectable, tagged as iron, has a collision type,
    /// lies within attack range and within two rows, and is strictly nearer than any current
    /// target.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) return false;
        //判断阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        //判断是否无法检测
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true) return false;
        //判断标签类型
        if (data.判断_标签_铁制品 == false) return false;
        //判断碰撞类型
        if (data.判断_碰撞类型 == 单位_碰撞类型.无) return false;
        // Distance is measured to the target's edge. For example, mushroom x=0, target x=5,
        // collision range 0.5 and size 2 give 5-1=4, which is within attack range 3 × own size 1.5
        // = 4.5.
        if (Mathf.Abs((transform.position.x) - (data.transform.position.x)) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) return false;
        if (Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 2) return false;
        // The current target itself always passes this test, so re-checking it never rejects it
        // for distance against itself.
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && Mathf.Abs((transform.position.x) - (data.transform.position.x)) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs((transform.position.x) - (Data_主属性.判断_当前目标.transform.position.x)) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸) return false;
        return true;
    }
    /// <summary>
    /// Finds a companion: another living, detectable idle mushroom of the same camp, with the name
    /// 磁力菇, in the same row, within 4 × own size edge distance, and nearest.
    /// </summary>
    private bool 判断_目标判断_磁力菇(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) return false;
        //判断阵营
        if (Data_主属性.判断_阵营 != data.判断_阵营) return false;
        //判断是否无法检测
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true) return false;
        //判断是否是磁力菇
        if (data.属性_名字 != "磁力菇") return false;
        if (data.动画_当前动画 != "idle") return false;
        if (data == Data_主属性) return false;
        //判断碰撞类型
        if (data.判断_碰撞类型 == 单位_碰撞类型.无) return false;
        if (Mathf.Abs((transform.position.x) - (data.transform.position.x)) - data.判断_碰撞范围 * data.属性_尺寸 > 4 * Data_主属性.属性_尺寸) return false;
        if (data.判断_行 != Data_主属性.判断_行) return false;
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && Mathf.Abs((transform.position.x) - (data.transform.position.x)) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs((transform.position.x) - (Data_主属性.判断_当前目标.transform.position.x)) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸) return false;
        return true;
    }
    void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // Transitions are keyed on the Spine event's string payload.
        switch (E.String)
        {
            case "DEATH_END":
                //死亡动画结束，清除物体
                Destroy(gameObject);
                break;
            case "REDY_END":
                //种下动画结束，切换形态
                Data_主属性.动画_当前动画 = "idle";
                //白天判断
                if (Manager_游戏管理器.GetManager.游戏属性_白天 == true)
                {
                    Data_主属性.状态_蘑菇睡觉 = true;
                    GameObject buff = Instantiate(物体_睡觉, transform.position, Quaternion.identity);
                    buff.transform.localScale = new Vector3(Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                    buff.GetComponent<Buff_蘑菇睡觉效果>().Data_主属性 = Data_主属性;
                }
                break;
            case "XQ_END":
                // A finished pull leaves the mushroom in the holding state.
                Data_主属性.动画_当前动画 = "xq_idle";
                break;
            case "IDLE_END":
                //空闲动画结束
                if (UnityEngine.Random.Range(0, 10) == 1)
                {
                    if (UnityEngine.Random.Range(0, 2) == 1)
                    {
                        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                        List<Data_单位主属性> 当前判断总集 = new List<Data_单位主属性>();
                        List<Data_单位主属性> 目标集 = 游戏管理器.单位集_获取(Data_主属性.判断_行);
                        if (目标集 != null)
                        {
                            当前判断总集.AddRange(目标集);
                        }
                        Data_单位主属性 同伴 = null;
                        for (int i = 0; i < 当前判断总集.Count; i++)
                        {
                            if (当前判断总集[i] != null)
                            {
                                if (判断_目标判断_磁力菇(当前判断总集[i]) == true)
                                {
                                    同伴 = 当前判断总集[i];
                                }
                            }
                        }
                        if (同伴 != null)
                        {
                            // The two mushrooms turn to face each other: a companion on the right
                            // faces -1 and this one faces +1. Both then start ct, and each has its
                            // played name cleared so both restart.
                            if (同伴.transform.position.x > transform.position.x)
                            {
                                同伴.移动_当前方向 = -1;
                                Data_主属性.移动_当前方向 = 1;
                            }
                            else
                            {
                                同伴.移动_当前方向 = 1;
                                Data_主属性.移动_当前方向 = -1;
                            }
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "ct";
                            同伴.动画_播放动画 = "";
                            同伴.动画_当前动画 = "ct";
                        }
                        else
                        {
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "cp";
                        }
                    }
                    else
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "cp";
                    }
                }
                break;
            case "CP_END":
                // Clearing the played name makes idle0 start fresh even though the state text
                // changes anyway.
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// A message-style damage handler. Elements 1–7 of the array must have exactly the cast types
    /// or the unboxing throws. The knockback decision uses the impact force, the knockback amount
    /// and the direction.
    /// </summary>
    public void 事件响应_伤害(object[] A)//受到伤害
    {
        GameObject 来源 = (GameObject)A[1];//伤害来源对象
        float 伤害 = (float)A[2];//物理伤害值
        float 力度 = (float)A[3];//击退力度
        float 击退 = (float)A[4];//击退量
        float 方向 = (float)A[5];//击退方向(±1)
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        // Armor adds its force resistance only while armor health remains.
        float 防具力度 = 0;
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 += Data_主属性.抗性_防具_力度;
        }
        Data_主属性.抗性_累计力度 += 力度;
        // Force still builds up during xq and xq_end, but the unit doesn't react until the pull is
        // over.
        if (Data_主属性.动画_当前动画 != "xq" && Data_主属性.动画_当前动画 != "xq_end")
        {
            // For example, with resistance 10 and no armor: an accumulated 25 (>20) gives bhit
            // with 4× knockback, resets the force and wakes a sleeping unit. Because of that
            // reset, the hit check below is skipped. An accumulated 15 gives hit instead.
            if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
            {
                输出.输出_击退(gameObject, 击退 * 4, 方向);
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "bhit";
                if (Data_主属性.抗性_生命值 > 0)
                {
                    // The unit turns toward the hit, opposite the knockback direction, only while
                    // alive.
                    Data_主属性.移动_当前方向 = -方向;
                    //转向
                }
                Data_主属性.抗性_累计力度 = 0;
                Data_主属性.状态_蘑菇睡觉 = false;
            }
            if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度))
            {
                // A sleeping unit in sj or one already in bhit does not fall into a light hit, and
                // a light hit does not wake it.
                if (Data_主属性.动画_当前动画 != "bhit" && Data_主属性.动画_当前动画 != "sj")
                {
                    输出.输出_击退(gameObject, 击退 * 2, 方向);
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "hit";
                    if (Data_主属性.抗性_生命值 > 0)
                    {
                        Data_主属性.移动_当前方向 = -方向;
                        //转向
                    }
                    Data_主属性.抗性_累计力度 = 0;
                }
            }
        }
    }
}
