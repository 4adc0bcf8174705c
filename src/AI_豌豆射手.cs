/*
 * Drives one shooter unit frame by frame, keeping all of its state in the shared Data_主属性
 * component. Start staggers a repeating target scan, picks the opening animation and subscribes to
 * Spine events. Update then runs force decay, levelling, the state machine, Spine playback and
 * draw order, in that order. The state machine writes the wanted animation to 动画_当前动画, and 更新_动画更新
 * plays it once it differs from 动画_播放动画, so clearing 动画_播放动画 to "" forces a clip to restart.
 * Shots, state exits, destruction and pairing with a 双重豌豆 unit happen only when Spine fires an
 * event, and 事件响应_伤害 turns incoming force into hit reactions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class AI_豌豆射手 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    public SpriteRenderer Data_等级;
    [Header("图像")]
    public Sprite 图像_1级;
    public Sprite 图像_2级;
    public Sprite 图像_3级;
    public Sprite 图像_4级;
    [Header("物体")]
    public GameObject 物体_子弹;
    public GameObject 物体_升级;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_升级 = new List<AudioClip>();
    private void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // The first scan waits for the manager's shared 检测单位_时间点, which then advances by one
            // frame's deltaTime and wraps to 0 past 检测单位_时间上限. Units started in turn therefore
            // scan at offset phases instead of all in the same frame.
            InvokeRepeating(nameof(更新_目标集判断), 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
            {
                游戏管理器.检测单位_时间点 = 0;
            }
        }

        // Only while 状态_初始化 is false and sandbox mode is off does the unit play "redy" and, with
        // the 晋升 passive, gain 1.30× experience rate; the flag is set true at the end of Start.
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            Data_主属性.动画_当前动画 = "redy";

            Manager_UI管理器 ui = Manager_UI管理器.GetManager;
            if (ui != null && ui.被动技能_晋升)
            {
                Data_主属性.经验_经验获取 *= 1.30f;
            }
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }

        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Called directly so scale, height, the first clip and sorting order are applied before
        // the first rendered frame.
        Update();
        Data_主属性.状态_初始化 = true;
    }
    private void Update()
    {
        更新_生命值更新();
        更新_等级更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
    private void 更新_等级更新()
    {
        // The checks run in sequence, so several levels can be gained in one call: a level-0 unit
        // with 1200 experience passes the 250, 500 and 1000 steps to reach level 3 and plays three
        // sounds. 音效_升级 must not be empty, because Range(0, 0) gives index 0.
        if (Data_主属性.经验_等级 == 0 && Data_主属性.经验_经验值 >= 250)
        {
            Data_主属性.经验_等级 = 1;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 1 && Data_主属性.经验_经验值 >= 500)
        {
            Data_主属性.经验_等级 = 2;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 2 && Data_主属性.经验_经验值 >= 1000)
        {
            Data_主属性.经验_等级 = 3;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 3 && Data_主属性.经验_经验值 >= 2000)
        {
            Data_主属性.经验_等级 = 4;
            输出.输出_音效(音效_升级[UnityEngine.Random.Range(0, 音效_升级.Count)]);
        }


        // The badge is hidden at level 0, and levels 1 to 4 each pick their sprite; any other
        // level keeps the previous sprite.
        if (Data_主属性.经验_等级 == 0)
        {
            Data_等级.gameObject.SetActive(false);
        }
        else
        {
            Data_等级.gameObject.SetActive(true);
        }


        if (Data_主属性.经验_等级 == 1)
        {
            Data_等级.sprite = 图像_1级;
        }
        if (Data_主属性.经验_等级 == 2)
        {
            Data_等级.sprite = 图像_2级;
        }
        if (Data_主属性.经验_等级 == 3)
        {
            Data_等级.sprite = 图像_3级;
        }
        if (Data_主属性.经验_等级 == 4)
        {
            Data_等级.sprite = 图像_4级;
        }

    }
    private void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Accumulated force eases toward 0 by deltaTime / 3 × game speed per frame, which is
            // about 0.56% per frame at 60 fps and speed 1. It feeds the hit thresholds in 事件响应_伤害.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3.00f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        // Forced every frame while health is at or below 0; the object is destroyed only when
        // Spine fires DEATH_END.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }
    }
    public void 更新_状态更新()
    {
        // Facing snaps back to 移动_前进方向 only in these states, so a turn made by hit, bhit or
        // pairing lasts until one of them resumes.
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        // 攻击_间隔 is a cooldown that counts up to 攻击_间隔上限, scaled by the global and attack animation
        // factors and by game speed.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限) Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        // A held target is dropped once it fails the target rule, for example when it dies, moves
        // behind the unit or leaves range.
        if (Data_主属性.判断_当前目标 != null && !判断_目标判断(Data_主属性.判断_当前目标)) Data_主属性.判断_当前目标 = null;

        // While 状态_晕厥 is above 0 the unit loops "yj" unless it is dying or in a hit reaction; once
        // the counter ends, "yj" returns to idle.
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
                Data_主属性.动画_当前动画 = "yj";
        }
        else
        {
            if (Data_主属性.动画_当前动画 == "yj") Data_主属性.动画_当前动画 = "idle";
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                // Attack starts from idle or cp. The cooldown restarts at a random value in
                // [-0.10, 0.10], so with a limit of 1.5 the next shot needs between 1.4 and 1.6 of
                // accumulated time.
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.10f, 0.10f);
                }
                break;
            case "cp":
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.10f, 0.10f);
                }
                break;
            case "attack":
                // 状态_无法攻击 cuts an attack short and returns to idle.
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
    public void 更新_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // The clip name is the state plus an index. Integer Range excludes its upper bound, so
        // attack, death, bhit and hit always play "…0", while cp picks cp0 to cp2. Only idle and
        // yj loop, and hit, bhit and yj blend in over 0.05 s.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 随机动画 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    随机动画 = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    随机动画 = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    随机动画 = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    随机动画 = UnityEngine.Random.Range(0, 1);
                    break;
                case "cp":
                    随机动画 = UnityEngine.Random.Range(0, 3);
                    break;
            }
            bool 循环 = false;
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj") 循环 = true;
            TrackEntry 动画 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 随机动画.ToString(), 循环);
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj") 动画.MixDuration = 0.05f;
        }
        // TimeScale is recomputed every frame with 0.8 to 1.2 random jitter, except xm, which has
        // none. Attack scales by 状态_攻击动画 rather than 状态_移动动画, and states not listed, such as
        // "walk", keep the last TimeScale.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
            case "cp":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
            case "xm":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 1.00f;
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.80f, 1.20f);
                break;
        }
    }
    public void 更新_层更新()
    {
        // Lower units draw in front: y = 2.5 gives order -250 and y = -1 gives 100. The int cast
        // truncates toward zero.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    public void 更新_目标集判断()
    {
        // Scans run only with the cooldown ready and a non-zero row. They work on a copy of the
        // row's unit list and take the first unit, in list order, that passes 判断_目标判断.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> data_目标集 = new List<Data_单位主属性>(Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行));
            for (int i = 0; i < data_目标集.Count; i++)
            {
                if (data_目标集[i] != null && 判断_目标判断(data_目标集[i]))
                {
                    Data_主属性.判断_当前目标 = data_目标集[i];
                    return;
                }
            }
        }
    }
    /// <summary>
    /// A target must be alive, on another camp, have none of the three 无法检测 flags set, have ground
    /// or low-air collision, stand in front of the facing, share the row and be within range edge
    /// to edge. For example, a distance of 6 minus radius 0.5 × size 1 gives 5.5, which passes
    /// against a range of 6 × size 1.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) return false;
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_远程 == true) return false;

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空) return false;

        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x < transform.position.x) return false;
        }
        else
        {
            if (data.transform.position.x > transform.position.x) return false;
        }

        if ((Mathf.Abs((transform.position.x) - (data.transform.position.x))) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) return false;
        if (data.判断_行 != Data_主属性.判断_行) return false;
        return true;
    }
    /// <summary>
    /// A partner must be a live, same-camp, detectable 双重豌豆 in idle, other than this unit, with a
    /// collision type, in the same row and within 4 × size edge distance. When a target is held,
    /// the partner must also be strictly nearer than that target unless it is the target itself.
    /// </summary>
    private bool 判断_目标判断_双重豌豆(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) return false;
        if (Data_主属性.判断_阵营 != data.判断_阵营) return false;
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true) return false;

        if (data.属性_名字 != "双重豌豆" || data.动画_当前动画 != "idle" || data == Data_主属性) return false;

        if (data.判断_碰撞类型 == 单位_碰撞类型.无) return false;

        if ((Mathf.Abs((transform.position.x) - (data.transform.position.x))) - data.判断_碰撞范围 * data.属性_尺寸 > 4 * Data_主属性.属性_尺寸) return false;

        if (data.判断_行 != Data_主属性.判断_行) return false;

        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {
                if ((Mathf.Abs((transform.position.x) - (data.transform.position.x))) - data.判断_碰撞范围 * data.属性_尺寸 >= (Mathf.Abs((transform.position.x) - (Data_主属性.判断_当前目标.transform.position.x))) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸) return false;
            }
        }

        return true;
    }
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // Spine animation events are the only source of shots, state exits, pairing and
        // destruction.
        switch (E.String)
        {
            case "ATTACK":
                输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);

                // The bullet spawns 1.25 × size ahead of the unit and 1.25 × size above its
                // height. Knockback and force share one random rate, so a force of 10 at a rate of
                // 1.1 becomes 11 while knockback gains the same 10%.
                Data_子弹主属性 data_子弹现在 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 1.25f * Data_主属性.属性_尺寸, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
                data_子弹现在.判断_阵营 = Data_主属性.判断_阵营;
                data_子弹现在.判断_主人 = Data_主属性;
                输出.输出_阵营_子弹(data_子弹现在, data_子弹现在.判断_阵营);
                data_子弹现在.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;

                float rate = UnityEngine.Random.Range(0.75f, 1.25f);
                data_子弹现在.攻击_击退 = Data_主属性.攻击_击退 * rate;
                data_子弹现在.攻击_力度 = Data_主属性.攻击_力度 * rate;
                data_子弹现在.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                data_子弹现在.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
                data_子弹现在.判断_行 = Data_主属性.判断_行;
                data_子弹现在.抗性_生命值 = 1;
                data_子弹现在.抗性_生命值_上限 = 1;
                data_子弹现在.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                data_子弹现在.移动_移动速度 = 12;
                data_子弹现在.移动_前进方向 = Data_主属性.移动_当前方向;
                data_子弹现在.判断_高度 = Data_主属性.判断_高度 + 1.25f * Data_主属性.属性_尺寸;
                data_子弹现在.碰撞_碰撞箱上位置 = transform.position.x;
                // Runs after row, height and 碰撞_碰撞箱上位置 are set on the bullet.
                data_子弹现在.更新_碰撞箱更新();
                data_子弹现在.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1) * Data_主属性.属性_尺寸;
                break;
            case "CP_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END": 
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "DEATH_END":
                Destroy(this.gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "IDLE_END":
                // Each idle loop end has a 1 in 10 chance to act. Within that, half the time a
                // partner is sought, and finding one starts xm/ja and returns; otherwise the unit
                // plays cp. Pairing happens in 5% of loop ends at most, and cp in 5% to 10%.
                if (UnityEngine.Random.Range(0, 10) == 1)
                {
                    if (UnityEngine.Random.Range(0, 2) == 1)
                    {
                        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
                        List<Data_单位主属性> 目标集合 = new List<Data_单位主属性>();
                        if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
                        {
                            目标集合.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
                        }
                        Data_单位主属性 目标 = null;
                        // The loop keeps the last matching unit in the list, not the first.
                        for (int i = 0; i < 目标集合.Count; i++)
                        {
                            if (目标集合[i] != null && 判断_目标判断_双重豌豆(目标集合[i]))
                            {
                                目标 = 目标集合[i];
                            }
                        }
                        if (目标 != null)
                        {
                            // Each unit is turned to face the other, and the 128 reset does not
                            // undo this while in xm or ja.
                            if (目标.transform.position.x > transform.position.x)
                            {
                                目标.移动_当前方向 = -1;
                                Data_主属性.移动_当前方向 = 1;
                            }
                            else
                            {
                                目标.移动_当前方向 = 1;
                                Data_主属性.移动_当前方向 = -1;
                            }
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "xm";
                            目标.动画_播放动画 = "";
                            目标.动画_当前动画 = "ja";
                            return;
                        }
                    }
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "cp";
                }
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
        }
    }
    public void 事件响应_伤害(object[] A)
    {
        // The argument array holds the source at index 1, then damage, force, knockback, direction
        // and the two type values; a wrong element type throws InvalidCastException.
        var 来源 = (GameObject)A[1];
        var 攻击_伤害 = (float)A[2];
        var 攻击_力度 = (float)A[3];
        var 攻击_击退 = (float)A[4];
        var 攻击_方向 = (float)A[5];
        var 攻击_属性 = (伤害_属性类型)A[6];
        var 攻击_弹药 = (伤害_弹药类型)A[7];

        float 附加力度 = 0;
        // Armour adds its own force threshold only while armour health is above 0.
        if (Data_主属性.抗性_防具_生命值 > 0) 附加力度 = Data_主属性.抗性_防具_力度;

        Data_主属性.抗性_累计力度 += 攻击_力度;
        // Accumulated force above twice the threshold gives bhit with 4× knockback, and above the
        // threshold gives hit with 2× knockback. Both reset the sum to 0, so hit never follows
        // bhit in the same call. For example, with a threshold of 10, a sum of 25 gives bhit and
        // 15 gives hit. A living unit turns to face the attacker's side.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 附加力度) * 2)
        {
            输出.输出_击退(this.gameObject, 攻击_击退 * 4, 攻击_方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if (Data_主属性.抗性_生命值 > 0) Data_主属性.移动_当前方向 = -攻击_方向;
            Data_主属性.抗性_累计力度 = 0;
        }
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 附加力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            输出.输出_击退(this.gameObject, 攻击_击退 * 2, 攻击_方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
            if (Data_主属性.抗性_生命值 > 0) Data_主属性.移动_当前方向 = -攻击_方向;
            Data_主属性.抗性_累计力度 = 0;
        }
    }
}
