/*
 * Drives a stationary ranged unit rendered by a Spine skeleton, with all its shared state kept in
 * the Data_主属性 component. Each frame, Update decays accumulated impact force, raises the level
 * from experience, runs a string-keyed animation state machine, plays the chosen animation and
 * sets the draw order. A repeating timer started in Start scans the unit's row for a target. Spine
 * events end one-shot animations, destroy the object after death and spawn a projectile on
 * "ATTACK". Requesting an animation means writing 动画_当前动画, and 动画_动画更新 restarts playback whenever
 * that differs from 动画_播放动画, so clearing 动画_播放动画 to "" forces a replay.
 */
using System.Collections.Generic;
using UnityEngine;

//组件
using Spine;
using Spine.Unity;

public class AI_双重豌豆 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    public SpriteRenderer Data_等级;

    [Header("图像")]
    public Sprite 图像_1级;
    public Sprite 图像_2级;
    public Sprite 图像_3级;
    public Sprite 图像_4级;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_升级 = new List<AudioClip>();



    [Header("物体")]
    public GameObject 物体_子弹;
    public GameObject 物体_大子弹;
    public GameObject 物体_升级;

    private void Start()
    {
        //全局管理器
        Manager_游戏管理器 manager = Manager_游戏管理器.GetManager;

        //全局管理器.单位管理器
        if (manager != null)
        {
            // The scan's first delay is read from a manager-wide time point, which is then
            // advanced and wrapped, so units created together start scanning at staggered offsets.
            // For example, a time point of 0.1 with a 0.016 frame step gives the next unit 0.116.
            InvokeRepeating("更新_目标集判断", manager.检测单位_时间点, manager.检测单位_时间间隔);

            manager.检测单位_时间点 += Time.deltaTime;

            if (manager.检测单位_时间点 > manager.检测单位_时间上限)
            {
                manager.检测单位_时间点 = 0;
            }
        }

        // A unit not yet initialized plays the "redy" intro, unless sandbox mode is on; its
        // REDY_END event later switches it to idle.
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            //准备动画
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }

        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;

        // The manual Update call applies scale, position and the first animation before the first
        // rendered frame. The initialized flag is set only afterwards, so the check above still
        // sees its earlier value.
        Update();

        Data_主属性.状态_初始化 = true;
    }

    private void Update()
    {
        // Order matters here: health is handled before the state update, so a "death" request is
        // already in place when the stun logic checks for it.
        更新_生命值更新();
        更新_等级更新();

        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    private void 更新_等级更新()
    {
        // The checks run in sequence within one call, so a jump from 0 to 600 experience reaches
        // level 2 in a single frame and plays two sounds. 音效_升级 must hold at least one clip.
        if (Data_主属性.经验_等级 == 0 && Data_主属性.经验_经验值 >= 250f)
        {
            Data_主属性.经验_等级 = 1f;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 1 && Data_主属性.经验_经验值 >= 500f)
        {
            Data_主属性.经验_等级 = 2f;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 2 && Data_主属性.经验_经验值 >= 1000f)
        {
            Data_主属性.经验_等级 = 3f;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 3 && Data_主属性.经验_经验值 >= 2000f)
        {
            Data_主属性.经验_等级 = 4f;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }

        // The badge is hidden at level 0, and each of levels 1 to 4 shows its own sprite.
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
            // This eases the force toward 0 with t = deltaTime/3 × game speed. At 60 fps and speed
            // 1, t is about 0.0056 per frame, so roughly 72% of the force is left after one
            // second.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        // "death" is requested again every frame while health is non-positive, so other
        // transitions cannot keep it away.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        // Facing falls back to the forward direction in these states, which undoes the turn
        // applied by the hit reactions in 事件响应_伤害.
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        // The attack cooldown fills faster or slower with the global and attack animation
        // multipliers and the game speed.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        if (Data_主属性.判断_当前目标 != null)
        {
            // The held target is rechecked every frame and dropped once it dies, leaves range or
            // otherwise fails 判断_目标判断.
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        // Stun overrides any state except death and the two hit reactions. When the stun ends,
        // only "yj" is returned to idle.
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

        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                // Both idle and the "cp" animation can be cut into an attack once a target is held
                // and the cooldown is full.
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";

                    // The cooldown restarts slightly off zero, between -0.1 and 0.1, so shots
                    // drift apart in timing.
                    Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                }
                break;
            case "cp":
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";

                    Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                }
                break;
            case "attack":
                // While 状态_无法攻击 is set, an attack in progress is abandoned for idle.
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
        // A negative direction mirrors the unit horizontally, while the size scales it uniformly.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);

        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            // Clip names are the state plus a numeric suffix. Random.Range(int, int) excludes its
            // upper bound, so most states play "name0", while "cp" picks one of "cp0" to "cp2".
            int rand = 0;

            switch (Data_主属性.动画_播放动画)
            {
                case "attack":
                    rand = Random.Range(0, 1);
                    break;
                case "death":
                    rand = Random.Range(0, 1);
                    break;
                case "bhit":
                    rand = Random.Range(0, 1);
                    break;
                case "hit":
                    rand = Random.Range(0, 1);
                    break;
                case "cp":
                    rand = Random.Range(0, 3);
                    break;
            }

            // Only idle and stun loop; every other clip relies on its end event to move the state
            // on.
            bool loop = false;

            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj")
            {
                loop = true;
            }

            //播放动画
            TrackEntry entry = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + rand, loop);

            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // The short mix makes the hit and stun poses snap in quickly.
                entry.MixDuration = 0.05f;
            }
        }

        // The attack clip's speed follows the attack multiplier, and the other clips follow the
        // movement multiplier. The 0.8 to 1.2 jitter is rerolled every frame, while "ja" gets no
        // jitter. Any state not listed keeps the previous TimeScale.
        switch (Data_主属性.动画_播放动画)
        {
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "ja":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "cp":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Lower units draw in front: y = -2.5 gives order 250 and y = 1.3 gives -130, truncated
        // toward zero by the cast.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "IDLE_END":
                // The integer range 1 to 9 gives a 1 in 9 chance, at each idle loop end, of
                // switching to the "cp" animation.
                if (Random.Range(1, 10) == 1)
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
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK":
                // 音效_攻击 must hold at least one clip.
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                GameObject 子弹 = null;

                if (Data_主属性.经验_等级 == 4)
                {
                    // The projectile spawns 1.25 × size ahead of the unit on the side it faces. At
                    // level 4 it uses the large projectile prefab.
                    子弹 = Instantiate(物体_大子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 1.25f * Data_主属性.属性_尺寸, 0, 0), Quaternion.identity);
                }
                else
                {
                    子弹 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 1.25f * Data_主属性.属性_尺寸, 0, 0), Quaternion.identity);
                }

                Data_子弹主属性 子弹主属性 = 子弹.GetComponent<Data_子弹主属性>();

                子弹主属性.判断_阵营 = Data_主属性.判断_阵营;
                子弹主属性.判断_主人 = Data_主属性;

                输出.输出_阵营_子弹(子弹主属性, 子弹主属性.判断_阵营);

                // For example, damage 20 with +5 added and a 1.2 modifier gives 30.
                子弹主属性.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;

                // One roll scales both knockback and force, so the two stay proportional. Level 4
                // doubles both and adds 0.15 to armor break.
                float 随机系数 = Random.Range(0.75f, 1.25f);

                if (Data_主属性.经验_等级 == 4)
                {
                    子弹主属性.攻击_击退 = Data_主属性.攻击_击退 * 随机系数 * 2f;
                    子弹主属性.攻击_力度 = Data_主属性.攻击_力度 * 随机系数 * 2f;
                    子弹主属性.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例 + 0.15f;
                }
                else
                {
                    子弹主属性.攻击_击退 = Data_主属性.攻击_击退 * 随机系数;
                    子弹主属性.攻击_力度 = Data_主属性.攻击_力度 * 随机系数;
                    子弹主属性.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                }

                子弹主属性.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;

                子弹主属性.判断_行 = Data_主属性.判断_行;

                子弹主属性.抗性_生命值 = 1;
                子弹主属性.抗性_生命值_上限 = 1;

                子弹主属性.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);

                if (Data_主属性.经验_等级 == 4)
                {
                    子弹主属性.移动_移动速度 = 18f;
                }
                else
                {
                    子弹主属性.移动_移动速度 = 12f;
                }

                子弹主属性.移动_前进方向 = Data_主属性.移动_当前方向;

                // The projectile starts 1.25 × size above the unit's own height, offset from it
                // like the horizontal spawn point.
                子弹主属性.判断_高度 = Data_主属性.判断_高度 + 1.25f * Data_主属性.属性_尺寸;

                子弹主属性.碰撞_碰撞箱上位置 = transform.position.x;

                // The collision box is refreshed only after the position and all other fields are
                // set.
                子弹主属性.更新_碰撞箱更新();

                子弹.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1) * Data_主属性.属性_尺寸;
                break;
        }
    }

    public void 更新_目标集判断()
    {
        // Scanning happens only when the cooldown is full and the row is nonzero. The first valid
        // unit in list order wins, and a failed scan leaves the current target untouched.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.判断_行 != 0)
        {
            //全局管理器.单位管理器
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);

            for (int 这次判断 = 0; 这次判断 < 单位集.Count; 这次判断++)
            {
                if (单位集[这次判断] != null)
                {
                    if (判断_目标判断(单位集[这次判断]))
                    {
                        Data_主属性.判断_当前目标 = 单位集[这次判断];

                        break;
                    }
                }
            }
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // A unit is a valid target only if it passes every check below: it is alive, in another
        // faction, has no 无法检测 flag set, is ground or low-air, is in front and in range, and is in
        // the same row.
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }

        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }

        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_远程)
        {
            return false;
        }

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }

        // A unit at exactly the same x passes this check in either facing.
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

        // The range check subtracts the target's scaled collision radius from the gap. For
        // example, a gap of 6 with radius 0.5 and size 2 leaves 5, which exceeds range 4 × size
        // 1.2 = 4.8, so the target is rejected.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }

        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        return true;
    }

    public void 事件响应_伤害(object[] A)
    {
        // The arguments are read by position, from index 1 to 7, and each must hold the cast type.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        float 加成 = 0;

        // While armor health remains, the armor's force value raises both stagger thresholds.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            加成 = Data_主属性.抗性_防具_力度;
        }

        Data_主属性.抗性_累计力度 += 力度;

        // Force above twice the threshold gives the heavy reaction: four times knockback, "bhit",
        // and a turn against the hit direction. Resetting the accumulator here keeps the lighter
        // check below from also firing.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 加成) * 2f)
        {
            输出.输出_击退(gameObject, 击退 * 4f, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";

            if (Data_主属性.抗性_生命值 > 0)
            {
                Data_主属性.移动_当前方向 = -方向;
            }

            Data_主属性.抗性_累计力度 = 0;
        }

        // For example, with threshold 10 and no armor, an accumulated 8 plus an incoming 5 makes
        // 13, which triggers "hit" with double knockback. An accumulated 18 plus 5 makes 23, which
        // already triggered "bhit" above.
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 加成 && Data_主属性.动画_当前动画 != "bhit")
        {
            输出.输出_击退(gameObject, 击退 * 2f, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";

            if (Data_主属性.抗性_生命值 > 0)
            {
                Data_主属性.移动_当前方向 = -方向;
            }

            Data_主属性.抗性_累计力度 = 0;
        }
    }
}
