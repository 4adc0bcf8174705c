/*
 * Drives one ranged unit that lobs projectiles along its row. Update runs every frame: it decays
 * accumulated hit force, picks the requested animation, applies facing, scale and animation speed,
 * and sets the draw order. A repeating invoke rescans the row for targets. Spine animation events
 * drive the throw itself: ATTACK_REDY decides whether the next shot is the big projectile, ATTACK
 * spawns and configures it, and the *_END events return the unit to idle or destroy it. All state
 * passes through Data_主属性, where 动画_当前动画 is the requested animation and 动画_播放动画 the one actually
 * started.
 */
using Spine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_玉米投手 : MonoBehaviour
{
    // 组件
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    // 状态
    [Header("状态")]
    public bool 状态_投掷黄油;
    /// <summary>
    /// Set right after a big throw and cleared by the ATTACK_TZ_END or ATTACK_REDY events; while it
    /// is set during an attack, track 2 shows "nullzd".
    /// </summary>
    public bool 状态_投掷完毕;
    // 物体
    [Header("物体")]
    public GameObject 物体_子弹;
    /// <summary>
    /// Spawned in place of 物体_子弹 when 状态_投掷黄油 is set at the ATTACK event; both prefabs need a
    /// Data_子弹主属性 component.
    /// </summary>
    public GameObject 物体_大子弹;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        //启动时调用
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        if (游戏管理器 != null)
        {
            // The first scan waits for the manager's shared 检测单位_时间点, which then moves on by one
            // frame's deltaTime and wraps to 0 past its limit, so units spawned one after another
            // scan at different offsets.
            InvokeRepeating(nameof(更新_目标集判断), 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限) 游戏管理器.检测单位_时间点 = 0;
        }
        // 播放对应动画
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            // "redy" plays only on a first start outside sandbox mode; its REDY_END event switches
            // to idle.
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }
        // 添加订阅
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Calling Update here applies the chosen animation, scale and sort order at once instead
        // of waiting a frame.
        Update();
        Data_主属性.状态_初始化 = true;
    }

    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    #region 生命值更新
    private void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Lerp toward zero with t = deltaTime/3 times game speed gives exponential decay; at
            // 60 fps and speed 1, t is about 0.0056, so about 0.56% is lost per frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, (Time.deltaTime / 3f) * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        if (Data_主属性.抗性_生命值 <= 0)
        {
            // Only requests the death animation; the object is destroyed later by the DEATH_END
            // event.
            Data_主属性.动画_当前动画 = "death";
        }

        // Track 2 is an overlay re-set every frame: "nullzd" after a big throw, "hy" while a big
        // throw is pending, and "null" otherwise or outside attacks.
        if (Data_主属性.动画_当前动画 == "attack")
        {
            if (状态_投掷完毕)
            {
                Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "nullzd", true);
            }
            else if (状态_投掷黄油)
            {
                Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "hy", true);
            }
            else
            {
                Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true);
            }
        }
        else
        {
            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true);
        }
    }
    #endregion

    #region 状态更新
    public void 更新_状态更新()
    {

        // 是否在不攻击动画中来更改朝向
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            // Outside these states, such as hit or bhit, the facing set by the damage handler is
            // kept.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        // 攻击
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The cooldown grows by scaled time and stops growing once it reaches the limit.
            Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔 + (Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        // 判断
        if (Data_主属性.判断_当前目标 != null)
        {
            // The target is checked again every frame and dropped as soon as it dies, leaves
            // range, moves behind, or changes row.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        // 晕厥
        if (Data_主属性.状态_晕厥 > 0)
        {
            // Stun does not override death or hit animations, so it takes over again on the frame
            // after HIT_END returns to idle.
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

        // 判断状态
        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                // 播放攻击
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                    {
                        // Clearing 动画_播放动画 makes 更新_动画更新 restart the clip even if its name has not
                        // changed.
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                        // Restarting from ±0.1 adds jitter; with a limit of 3, the next attack
                        // comes after 2.9 to 3.1 scaled seconds.
                        Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    }
                }
                break;
            case "attack":
                // 可攻击判断
                if (Data_主属性.状态_无法攻击)
                {
                    // A unit that cannot attack drops out of the attack at once.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "death":
                break;
        }
    }
    #endregion

    #region 动画更新
    /// <summary>
    /// Only starts a clip when the requested and playing names differ, then sets the track-0 time
    /// scale every frame.
    /// </summary>
    public void 更新_动画更新()
    {
        // 更改朝向
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        // 动画同步
        Data_主属性.Data_Ske.gameObject.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // 替换动画
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int 随机动画 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    // Integer Random.Range excludes its maximum, so this is always 0 and every
                    // clip is looked up as the name plus "0", for example "attack0".
                    随机动画 = Random.Range(0, 1);
                    break;
                case "death":
                    随机动画 = Random.Range(0, 1);
                    break;
                case "bhit":
                    随机动画 = Random.Range(0, 1);
                    break;
                case "hit":
                    随机动画 = Random.Range(0, 1);
                    break;
            }

            bool 循环 = false;
            // Only idle and stun loop; every other clip relies on its END event to return to idle.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj")
            {
                循环 = true;
            }

            Spine.TrackEntry 动画 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 随机动画, 循环);
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // A short mix lets hit and stun reactions cut in almost at once.
                动画.MixDuration = 0.05f;
            }
        }



        // The time scale is rolled again every frame between 0.8 and 1.2; attack uses the attack
        // multiplier and all other states use the move multiplier.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = (Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = (Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * Random.Range(0.8f, 1.2f);
                break;
        }
    }
    #endregion

    #region 层更新
    public void 更新_层更新()
    {
        var 层 = Data_主属性.Data_Ske.GetComponent<SortingGroup>();
        // Lower units draw on top: y = 1.5 gives -150 and y = -2 gives 200, with the cast
        // truncating toward zero.
        层.sortingOrder = (int)(transform.position.y * -100);
    }
    #endregion

    /// <summary>
    /// Row 0 turns scanning off. A unit is assigned only when 判断_目标判断 accepts it against the
    /// current target, so after the loop the target is the one that won each comparison.
    /// </summary>
    public void 更新_目标集判断()
    {
        // 是否开启判断
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null && 判断_目标判断(单位集[i]))
                {
                    Data_主属性.判断_当前目标 = 单位集[i];
                }
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // 生命值判断 
        if (data.抗性_生命值 > data.抗性_生命值_尸体 == false) return false;
        // 阵营判断
        if (Data_主属性.判断_阵营 == data.判断_阵营) return false;
        // 检测判断
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程) return false;
        // 碰撞类型判断
        if (data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.飞行) return false;

        // 方向判断
        if (Data_主属性.移动_当前方向 > 0)
        {
            // 右
            if (data.transform.position.x < transform.position.x)
                return false;
        }
        else
        {
            // 左
            if (data.transform.position.x > transform.position.x)
                return false;
        }

        // 攻击距离判断
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) return false;

        // 行判断 
        if (data.判断_行 != Data_主属性.判断_行) return false;

        // 现有单位判断
        if (Data_主属性.判断_当前目标 != null)
        {
            // 是否为同单位
            if (data != Data_主属性.判断_当前目标)
            {
                // 优先级判断
                if (data.判断_标签_障碍物 == false && Data_主属性.判断_当前目标.判断_标签_障碍物)
                {
                    // A unit that is not an obstacle always beats an obstacle target; otherwise
                    // the closer edge wins and ties keep the current target.
                    return true;
                }
                else if (data.判断_标签_障碍物 == true && Data_主属性.判断_当前目标.判断_标签_障碍物 == false)
                {
                    return false;
                }

                // 距离判断
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - (Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
                {
                    return false;
                }
            }
        }

        return true;
    }

    #region 事件响应
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // Dispatches on the event's string payload set in the Spine animation.
        switch (E.String)
        {
            case "DEATH_END":
                // 移除实例
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_TZ_END":
                状态_投掷完毕 = false;
                break;
            case "ATTACK_REDY":
                状态_投掷完毕 = false;
                // Integer range 0 to 99 with <= 25 covers 26 values, a 26% chance of a big throw.
                if (Random.Range(0, 100) <= 25)
                {
                    状态_投掷黄油 = true;
                }
                else
                {
                    状态_投掷黄油 = false;
                }
                break;
            case "ATTACK":

                // With no target, the shot lands 10 units ahead.
                float 落点 = transform.position.x + (Data_主属性.移动_当前方向 * 10f);

                // The target is checked and scanned again at release so the aim uses the newest
                // target.
                if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) Data_主属性.判断_当前目标 = null;
                更新_目标集判断();
                // The clip list must not be empty, or the index is out of range.
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                GameObject 物体 = null;

                if (状态_投掷黄油)
                {
                    物体 = Instantiate(物体_大子弹, transform.position, Quaternion.identity);
                }
                else
                {
                    物体 = Instantiate(物体_子弹, transform.position, Quaternion.identity);
                }

                Data_子弹主属性 data = 物体.GetComponent<Data_子弹主属性>();
                data.判断_阵营 = Data_主属性.判断_阵营;
                输出.输出_阵营_子弹(data, data.判断_阵营);
                if (状态_投掷黄油)
                {
                    // 属性记录
                    data.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害 * 2.5f;
                    float 随机系数 = Random.Range(0.75f, 1.25f);
                    data.攻击_击退 = Data_主属性.攻击_击退 * 随机系数 * 3f;
                    data.攻击_力度 = Data_主属性.攻击_力度 * 随机系数 * 3f;
                    data.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                    状态_投掷完毕 = true;
                    状态_投掷黄油 = false;
                    Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "nullzd", true);
                }
                else
                {
                    // 属性记录
                    data.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
                    float 随机系数 = Random.Range(0.75f, 1.25f);
                    data.攻击_击退 = Data_主属性.攻击_击退 * 随机系数;
                    data.攻击_力度 = Data_主属性.攻击_力度 * 随机系数;
                    data.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                }
                data.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
                data.判断_行 = Data_主属性.判断_行;
                // Projectiles get 1 health point.
                data.抗性_生命值 = 1f;
                data.抗性_生命值_上限 = 1f;
                data.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                if (Data_主属性.判断_当前目标 != null)
                {
                    float 提前量 = 0f;
                    // Leads the target by its current speed along its facing, plus a quarter of
                    // its height. With direction -1, speed 2 and height 4, the aim point is 1
                    // unit before the target's x.
                    提前量 = Data_主属性.判断_当前目标.移动_当前方向 * Data_主属性.判断_当前目标.移动_当前速度 + (Data_主属性.判断_当前目标.判断_高度 * 0.25f);
                    落点 = Data_主属性.判断_当前目标.transform.position.x + 提前量;
                    data.判断_当前目标 = Data_主属性.判断_当前目标;
                }
                data.判断_高度 = 4f;

                data.移动_速度倍率 = Random.Range(0.7f, 1f);

                // Height 4 gives a vertical speed of 21.
                data.移动_Y速度 = 25 - data.判断_高度;

                // Horizontal speed scales with the distance to the landing point; from x = 0 to 8
                // with a multiplier of 0.8, it is 6.4.
                data.移动_移动速度 = Mathf.Abs(data.transform.position.x - 落点) * data.移动_速度倍率;
                data.移动_前进方向 = Data_主属性.移动_当前方向;
                // The collision box anchor must be set to the thrower's x before 更新_碰撞箱更新 runs.
                data.碰撞_碰撞箱上位置 = transform.position.x;
                data.更新_碰撞箱更新();
                data.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1);
                break;
        }
    }
    #endregion

    #region 事件响应
    public void 事件响应_伤害(object[] A)
    {
        // The argument layout is: source at index 1, then damage, force, knockback, direction,
        // damage attribute and ammo type at indices 2 to 7.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 伤害属性 = (伤害_属性类型)A[6];
        伤害_弹药类型 伤害弹药 = (伤害_弹药类型)A[7];

        float 防具力度 = 0;
        // Armor adds its force resistance only while it still has health.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        // 力度表
        Data_主属性.抗性_累计力度 += 力度;

        // 防御判断
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
        {
            输出.输出_击退(gameObject, 击退 * 4, 方向);

            // 动画
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            // 转向判断
            if (Data_主属性.抗性_生命值 > 0)
            {
                // A living unit turns to face back against the hit direction.
                Data_主属性.移动_当前方向 = -方向;
            }
            Data_主属性.抗性_累计力度 = 0;
        }

        // 大尺寸硬直判断
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度)
        {
            // Skips a lighter hit when bhit was already requested.
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                输出.输出_击退(gameObject, 击退 * 2, 方向);
                // 动画
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";
                // 转向判断
                if (Data_主属性.抗性_生命值 > 0)
                {
                    Data_主属性.移动_当前方向 = -方向;
                }
                Data_主属性.抗性_累计力度 = 0;
            }
        }
    }


    #endregion
}
