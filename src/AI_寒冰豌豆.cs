/*
 * Drives a stationary shooter unit through the shared attribute record in Data_主属性. Each frame it
 * decays accumulated force, applies level-ups, picks the next animation state, plays it on the
 * Spine skeleton and sets the draw order. A repeating timer, set up in Start, searches the unit's
 * row for a target. The state update drops targets that stop qualifying and starts an attack once
 * the cooldown is full. Spine events fire the bullet, end one-shot animations, or destroy the
 * object after death, while 事件响应_伤害 turns incoming force into hit or heavy-hit reactions.
 */
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_寒冰豌豆 : MonoBehaviour
{
    [Header("组件")]
    //输入	
    // 数据																		    							
    public Data_单位主属性        Data_主属性;
    //输出		
    public SpriteRenderer       Data_等级;

    [Header("图像")]
    //图像
    public Sprite               图像_1级;
    public Sprite               图像_2级;
    public Sprite               图像_3级;
    public Sprite               图像_4级;
    [Header("物体")]
    //物体
    public GameObject           物体_子弹;
    public GameObject           物体_升级;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_升级 = new List<AudioClip>();

    private void Start()
    {
        //更新管理
        Manager_游戏管理器 manager = Manager_游戏管理器.GetManager;
        if (manager != null)
        {
            //单位集更新
            InvokeRepeating("更新_目标集判断", manager.检测单位_时间点, manager.检测单位_时间间隔);
            manager.检测单位_时间点 += Time.deltaTime;
            if (manager.检测单位_时间点 > manager.检测单位_时间上限)
            {
                manager.检测单位_时间点 = 0;
            }
        }
        // New units outside sandbox mode open with "redy", which leads to idle on REDY_END;
        // initialized or sandbox units start idle.
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "idle";
        }

        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        //更新
        Update();
        Data_主属性.状态_初始化 = true;
    }

    /// <summary>
    /// Order matters: health can set death before the state update decides, and the state update
    /// picks the animation before the animation update plays it.
    /// </summary>
    private void Update()
    {
        //生命值更新
        更新_生命值更新();

        //等级更新
        更新_等级更新();

        //状态更新
        更新_状态更新();
        //动画更新
        更新_动画更新();
        //层更新
        更新_层更新();
    }

    //等级更新
    private void 更新_等级更新()
    {
        // The thresholds are checked in sequence within one call. A level 0 unit with 1200
        // experience therefore climbs to level 3 at once and plays the level-up sound three times.
        if (Data_主属性.经验_等级 == 0 && Data_主属性.经验_经验值 >= 250)
        {
            Data_主属性.经验_等级 = 1;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 1 && Data_主属性.经验_经验值 >= 500)
        {
            Data_主属性.经验_等级 = 2;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 2 && Data_主属性.经验_经验值 >= 1000)
        {
            Data_主属性.经验_等级 = 3;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }
        if (Data_主属性.经验_等级 == 3 && Data_主属性.经验_经验值 >= 2000)
        {
            Data_主属性.经验_等级 = 4;
            输出.输出_音效(音效_升级[Random.Range(0, 音效_升级.Count)]);
        }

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

    //生命值更新
    private void 更新_生命值更新()
    {
        //防具力度衰减(连击衰减)
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Lerp toward 0 by deltaTime/3 times game speed gives roughly exponential decay. At 60
            // fps and speed 1, the fraction is about 0.0056, so 10 becomes about 9.94 in one
            // frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0f, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        //死亡
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // This is reapplied every frame while health is at or below 0, so death always wins
            // over other requests.
            Data_主属性.动画_当前动画 = "death";
        }
    }

    //状态更新
    public void 更新_状态更新()
    {
        //方向更新
        if (Data_主属性.动画_当前动画 == "walk" ||
                Data_主属性.动画_当前动画 == "idle" ||
                Data_主属性.动画_当前动画 == "attack")
        {
            // Facing follows the forward direction only in these states, so the facing set by a
            // hit or heavy hit lasts until that animation ends.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        //冷却
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            // The cooldown grows with the global, attack-animation and game-speed multipliers.
            // Each attack resets it to a random value between -0.1 and 0.1, which jitters the
            // interval.
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        //目标检查
        if (Data_主属性.判断_当前目标 != null &&
            判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            // Uses the same test as the search, so a target that dies, leaves range or turns
            // hidden is released.
            Data_主属性.判断_当前目标 = null;
        }

        //状态更新
        if (Data_主属性.状态_晕厥 > 0) //晕厥更新
        {
            // Stun overrides any animation except death and the two hit reactions. When stun ends,
            // "yj" falls back to idle.
            if (Data_主属性.动画_当前动画 != "death" &&
                Data_主属性.动画_当前动画 != "hit" &&
                Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else if (Data_主属性.动画_当前动画 == "yj")
        {
            Data_主属性.动画_当前动画 = "idle"; //恢复动画	
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                if (Data_主属性.判断_当前目标 != null &&
                    Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 &&
                    Data_主属性.动画_当前动画 != "attack")
                {
                    // Clearing the played name forces the animation update to restart the clip,
                    // even when the name matches.
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                }
                break;
            case "cp":
                if (Data_主属性.判断_当前目标 != null &&
                    Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 &&
                    Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                }
                break;
            case "attack":
                // An attack already under way is cancelled to idle while attacking is blocked.
                if (Data_主属性.状态_无法攻击) //无法攻击
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "death":
                break;
        }
    }

    //更新动画更新
    public void 更新_动画更新()
    {
        //方向
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1) * Data_主属性.属性_尺寸;

        // Lifts the skeleton by the unit's height while the root stays on its row.
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // A clip restarts only when the requested name differs from the one playing.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 随机动画 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "idle":
                    break;
                case "redy":
                    break;
                case "hit":
                    // The integer Random.Range excludes its maximum, so this always yields 0. Only
                    // "cp" varies, choosing clip "cp0", "cp1" or "cp2"; the others resolve to
                    // names like "hit0".
                    随机动画 = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    随机动画 = UnityEngine.Random.Range(0, 1);
                    break;
                case "attack":
                    随机动画 = UnityEngine.Random.Range(0, 1); 
                    break;
                case "bhit":
                    随机动画 = UnityEngine.Random.Range(0, 1);
                    break;
                case "cp":
                  
                    随机动画 = UnityEngine.Random.Range(0, 3);
                    break;
                default:
                    break;
            }

            bool Loop = false;
            // Only idle and stun loop. Every other clip plays once and relies on its *_END event
            // to move on.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj")
            {
                Loop = true;
            }

            TrackEntry 动画 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, (Data_主属性.动画_播放动画) + 随机动画.ToString(), Loop);
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // A short mix lets reactions show almost at once instead of blending slowly from
                // the previous clip.
                动画.MixDuration = 0.05f;
            }
        }

        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
            case "redy":
            case "hit":
            case "bhit":
            case "yj":
                // The random 0.8 to 1.2 factor is rolled again every frame. Attack scales by the
                // attack multiplier instead of the movement one.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "cp":
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            default:
                break;
        }
    }

    //更新层更新
    public void 更新_层更新()
    {
        // Lower units draw in front: y = 1.5 gives order -150, and y = 0.5 gives -50.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100f);
    }

    //更新目标集判断
    public void 更新_目标集判断()
    {
        // The search runs only when the cooldown is ready and the row is nonzero. It takes the
        // first qualifying unit in the manager's list order, not the nearest one.
        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 &&
            Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> data_单位s = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < data_单位s.Count; i++)
            {
                Data_单位主属性 data = data_单位s[i];
                if (data != null && 判断_目标判断(data))
                {
                    Data_主属性.判断_当前目标 = data;
                    break;
                }
            }
        }
    }

    //目标判断
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // Rejects targets that are dead, same faction, undetectable, not ground or low air, behind
        // the facing, out of range or on another row.
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营) //同阵营排除
        {
            return false;
        }

        if (data.无法检测_真实 || data.无法检测_远程 || data.无法检测_隐形) //无法判断
        {
            return false;
        }

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低空)
        {
            return false;
        }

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

        // The range is measured to the target's scaled edge. At distance 5 with radius 0.5 and
        // size 1, the gap is 4.5, so range 5 at size 1 hits.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) <= Data_主属性.攻击_范围 * Data_主属性.属性_尺寸
           && data.判断_行 == Data_主属性.判断_行)
        {
            return true;
        }

        return false;
    }

    //响应_事件响应
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {
            case "IDLE_END":
                // The integer range 1 to 9 gives a 1 in 9 chance after each idle cycle.
                if (Random.Range(1, 10) == 1) //概率进入等待状态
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
                // No clear is needed here, because "idle" differs from the playing name, so it
                // restarts anyway.
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "BHIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK"://攻击
                //音效
                输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);

                // The bullet spawns 1.25 scaled units ahead and, below, 1.25 above the shooter's
                // height.
                GameObject Data_子弹物体 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 1.25f * Data_主属性.属性_尺寸, 0, 0), Quaternion.identity);
                Data_子弹主属性 子弹 = Data_子弹物体.GetComponent<Data_子弹主属性>();
                // At level 4, the bullet is flagged 状态_脆弱 when it carries that component.
                if (Data_主属性.经验_等级 == 4)
                {                    
                    BAI_寒冰豌豆子弹 Data_寒冰豌豆 = Data_子弹物体.GetComponent<BAI_寒冰豌豆子弹>();
                    if (Data_寒冰豌豆 != null)
                    {
                        Data_寒冰豌豆.状态_脆弱 = true;
                    }
                }

                //子弹
                子弹.判断_阵营 = Data_主属性.判断_阵营;
                子弹.判断_主人 = Data_主属性;

                // Called after the faction and owner are set.
                输出.输出_阵营_子弹(子弹, 子弹.判断_阵营);

                // Additive bonus first, then the multiplier: (20 + 5) * 1.2 = 30.
                子弹.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;

                // One roll scales both knockback and force, so they vary together.
                float Rand = Random.Range(0.75f, 1.25f);

                子弹.攻击_击退 = Data_主属性.攻击_击退 * Rand;
                子弹.攻击_力度 = Data_主属性.攻击_力度 * Rand;

                子弹.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
                子弹.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;


                子弹.判断_行 = Data_主属性.判断_行;

                子弹.抗性_生命值 = 1;
                子弹.抗性_生命值_上限 = 1;

                子弹.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                子弹.移动_移动速度 = 12;
                子弹.移动_前进方向 = Data_主属性.移动_当前方向;

                子弹.判断_高度 = Data_主属性.判断_高度 + (1.25f * Data_主属性.属性_尺寸);
                // The collision box starts at the shooter's x before 更新_碰撞箱更新 runs.
                子弹.碰撞_碰撞箱上位置 = transform.position.x;

                子弹.更新_碰撞箱更新();
                Data_子弹物体.transform.localScale = new Vector3(Data_主属性.移动_当前方向, 1, 1) * Data_主属性.属性_尺寸;
                break;
            case "DEATH_END":
                Destroy(gameObject);
                break;
            case "REDY_END":
                Data_主属性.动画_当前动画 = "idle";
                break;
            default:
                break;
        }
    }

    //响应
    public void 事件响应_伤害(object[] A)
    {
        // Element 0 is not read. Elements 1 to 7 must hold these exact types, or the casts throw.
        GameObject 来源 = (GameObject)A[1];

        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 击退方向 = (float)A[5];
        伤害_属性类型 伤害属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 伤害弹药类型 = (伤害_弹药类型)A[7];


        float 防具力度 = 0;
        // Armor force adds resistance only while the armor still has health.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        Data_主属性.抗性_累计力度 += 力度;

        // With force 10 and no armor, a total over 20 gives a heavy hit with 4x knockback, and
        // over 10 a hit with 2x. The reset to 0 stops a heavy hit from also triggering the plain
        // hit.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
        {
            //产生击退 + hit2
            输出.输出_击退(gameObject, 击退 * 4, 击退方向);

            //播放动画
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";

            if (Data_主属性.抗性_生命值 > 0)
            {
                // A living unit turns to face its attacker, against the knockback direction.
                Data_主属性.移动_当前方向 = -击退方向;
            }
            Data_主属性.抗性_累计力度 = 0;
        }

        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度 &&
                Data_主属性.动画_当前动画 != "bhit")
        {
            //产生击退 + hit
            输出.输出_击退(gameObject, 击退 * 2, 击退方向);

            //播放动画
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
