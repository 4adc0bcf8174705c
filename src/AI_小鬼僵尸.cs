/*
 * Runs a small melee ground unit that walks along its row, stops at the nearest hostile unit in
 * reach, attacks on a cooldown and falls apart in stages as its health drops. Start hooks the
 * Spine animation events and schedules a repeating target scan whose first run is staggered
 * through the shared game manager. Each frame Update runs health, then state, then animation, then
 * sorting, all through the shared Data_单位主属性 fields. The string in 动画_当前动画 works as a state
 * machine that the animation step then plays. Spine events end attacks, hits and deaths and
 * deliver the damage, while incoming hits arrive through 事件响应_伤害.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Spine;

public class AI_小鬼僵尸 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;


    /// <summary>
    /// The arm and head are spawned as severed limbs at health thresholds. The ash and electric
    /// prefabs replace the whole unit when it dies.
    /// </summary>
    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;


    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();


    void Start()
    {
        Manager_游戏管理器 组件_游戏管理器 = Manager_游戏管理器.GetManager;
        if (组件_游戏管理器 != null)
        {
            // 按管理器设定的时间间隔检测周边单位状态
            InvokeRepeating("更新_目标集判断", 组件_游戏管理器.检测单位_时间点, 组件_游戏管理器.检测单位_时间间隔);
            组件_游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (组件_游戏管理器.检测单位_时间点 > 组件_游戏管理器.检测单位_时间上限)
            {
                组件_游戏管理器.检测单位_时间点 = 0f;
            }
        }

        Data_主属性.动画_当前动画 = "idle";
        // The event handler is attached before the manual Update, so that events from the first
        // animation are not missed.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Running one Update here applies the pose, scale and sorting before the first rendered
        // frame. 状态_初始化 is still false during this call, so a unit that spawns already damaged
        // switches its hp tracks without spawning limbs or playing sounds.
        Update();
        Data_主属性.状态_初始化 = true;
    }


    private void Update()
    {
        // Health runs first so that a death state it sets is seen by the state machine in the same
        // frame. Animation and sorting then use the final state.
        更新_生命值更新();   // 必须处于UPDATE首个更新
        更新_状态更新();
        更新_动画更新();      // 必须处于UPDATE末尾更新
        更新_层更新();       // 必须处于UPDATE末尾更新
    }


    public void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Lerp(a, 0, t) keeps a*(1-t). At speed 1 and deltaTime 0.02, t is about 0.0067, so
            // about 0.67% of the accumulated force fades each frame.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0f, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        // 残肢死亡
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 1;
            // Track 1 overlays the damaged look ("hp1", then "hp2" later) and loops, so it is
            // independent of the action clip on track 0.
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp1", true);
            if (Data_主属性.状态_初始化)
            {
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                Data_断肢主属性 data_断肢_胳膊 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                data_断肢_胳膊.图像.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.25f);
                data_断肢_胳膊.Y落点 = transform.position.y;
                data_断肢_胳膊.尺寸 = Data_主属性.属性_尺寸;
                data_断肢_胳膊.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * data_断肢_胳膊.尺寸, data_断肢_胳膊.尺寸, data_断肢_胳膊.尺寸);
            }
        }
        // 残骸死亡
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp2", true);
            Data_主属性.抗性_防具_生命值 = 0;

            // Electric death is checked before ash death. Either one swaps the unit for an effect
            // prefab at body height, mirrored by facing and given the ground Y, then destroys this
            // object.
            if (Data_主属性.抗性_电击死亡 == true) // 电击死亡
            {
                输出.输出_音效(音效_电击死亡[Random.Range(0, 音效_电击死亡.Count)]);
                GameObject 物体_组件 = Instantiate(物体_电击死亡, transform.position + new Vector3(0f, Data_主属性.判断_高度, 0f), Quaternion.identity);
                物体_组件.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                物体_组件.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else if (Data_主属性.抗性_灰烬死亡 == true) // 灰烬死亡
            {
                GameObject 物体_组件 = Instantiate(物体_灰烬死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                物体_组件.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                物体_组件.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else if (Data_主属性.状态_初始化 == true)
            {
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                Data_断肢主属性 Data_物体_断肢_头部 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                Data_物体_断肢_头部.图像.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.50f);
                Data_物体_断肢_头部.Y落点 = transform.position.y;
                Data_物体_断肢_头部.尺寸 = Data_主属性.属性_尺寸;
                Data_物体_断肢_头部.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_物体_断肢_头部.尺寸, Data_物体_断肢_头部.尺寸, Data_物体_断肢_头部.尺寸);
            }
        }
        // 尸体死亡
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            // At or below corpse health, health drains at a quarter of the corpse value per
            // second. With a corpse value of 20 that is 5 per second, so it takes about 4 seconds
            // to reach zero at speed 1.
            Data_主属性.抗性_生命值 -= (Data_主属性.抗性_生命值_尸体 * Time.deltaTime) * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        // 正常死亡
        if (Data_主属性.抗性_生命值 <= 0f)
        {
            // This is set again every frame while health is at or below zero, so a hit reaction
            // set on a dead unit is overwritten on the next frame.
            Data_主属性.动画_当前动画 = "death";
        }

        // Both flags are cleared each frame. They only choose the death effect if they were set
        // after the previous health update and before health crosses the corpse threshold.
        Data_主属性.抗性_电击死亡 = false;
        Data_主属性.抗性_灰烬死亡 = false;
    }
    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            // Facing only follows the forward direction in these states. During hit, bhit and yj,
            // the facing set by damage is kept.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        // The cooldown only grows while the unit is not stunned. It stops at the cap and is scaled
        // by the animation multipliers.
        if (Data_主属性.状态_晕厥 <= 0f && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // A target that has died, left reach, changed row or become undetectable is dropped here
        // before the state machine runs.
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false)
        {
            Data_主属性.判断_当前目标 = null;
        }


        //*********** 晕厥 *************//
        if (Data_主属性.状态_晕厥 > 0f)
        {
            // Stun overrides every state except death and the two hit reactions. When the stun
            // ends, only yj falls back to idle.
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
        //*********** 晕厥 *************//


        //*********** 动画状态 *************//
        Data_主属性.移动_当前速度 = 0;
        switch (Data_主属性.动画_当前动画)
        {
            case ("idle"):
                if (Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        // Clearing the played name forces 更新_动画更新 to restart the clip, even when
                        // the new state name equals the old one.
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                        // The cooldown restarts at a small random offset, so units with the same
                        // cap fall out of step.
                        Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    }
                }
                else
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";
                }
                break;

            case ("walk"):
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                else
                {
                    // The speed scales with unit size, so larger units cover more ground per
                    // second.
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
                }
                break;

            case ("attack"):
                // Otherwise attack lasts until the ATTACK_END event sets idle.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;

            case ("death"):
                // 动画事件DEATH_END
                break;
        }
        //*********** 动画状态 *************//
    }
    public void 更新_动画更新()
    {
        // A negative x scale mirrors the whole unit to face the current direction.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0f, Data_主属性.判断_高度);

        // A clip starts only when the state changes. Its name is the state plus an index:
        // Random.Range with int bounds excludes the upper bound, so walk and attack pick 0 to 2,
        // and the others get 0 ("idle0", "death0").
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int Int_随机 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    Int_随机 = Random.Range(0, 3); break;
                case "attack":
                    Int_随机 = Random.Range(0, 3); break;
                case "death":
                    Int_随机 = Random.Range(0, 1); break;
                case "bhit":
                    Int_随机 = Random.Range(0, 1); break;
                case "hit":
                    Int_随机 = Random.Range(0, 1); break;
            }
            // Only idle, walk and yj loop. The other clips play once and rely on their end events
            // to change state.
            bool Bool_循环 = false;
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj")
            {
                Bool_循环 = true;
            }

            Spine.TrackEntry Track = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + Int_随机, Bool_循环);
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
            {
                // A short mix makes hit and stun reactions snap in quickly.
                Track.MixDuration = 0.05f;  // 过渡时间系数
            }
        }

        // The time scale is set again every frame with a fresh 0.8 to 1.2 factor. Attack uses the
        // attack multiplier; the listed others use the move multiplier.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "walk":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
        }
    }
    public void 更新_层更新()
    {
        // 对于越往Y轴的值越大，显示的层级越靠前
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    public void 更新_目标集判断()
    {
        // Row 0 means the unit is on no row, so no scan is done.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 集合_单位 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            // A candidate is accepted only if it is strictly closer than the current target, and
            // the target is updated as the loop runs. So after the loop the target is the nearest
            // valid unit in the row. Null entries are skipped.
            for (int i = 0; i < 集合_单位.Count; i += 1)
            {
                if (集合_单位[i] != null)
                {
                    if (判断_目标判断(集合_单位[i]) == true)
                    {
                        Data_主属性.判断_当前目标 = 集合_单位[i];
                    }
                }
            }
        }
    }
    /// <summary>
    /// A unit is rejected if it is dead, in the same faction, undetectable, not ground, low air or
    /// low, behind this unit, out of reach or in another row, or not closer than the locked target.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0) { return false; }      // 如果目标死亡，那么不值得判断
        if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }       // 不考虑同阵营
        if (data.无法检测_真实 == true || data.无法检测_隐形 == true || data.无法检测_近战 == true) { return false; }
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮) { return false; }  // 只判断地面、低空、低矮
        if (Data_主属性.移动_当前方向 > 0)
        {
            // When facing right, a unit whose right edge (x plus collision range) lies left of
            // this unit is behind it. This side test uses the unscaled range.
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x) { return false; }      // 分左右处理
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x) { return false; }
        }
        // Reach is the gap minus the scaled collision range. For example, this unit at x 0, a
        // target at 1.2 with range 0.2, size 1, and attack range 1: 1.2-0.2 = 1.0, which is not
        // above 1, so the target is in reach.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行) { return false; }
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
        {
            //  目标与自己的距离 - 目标将会遭受的距离最远点，比已经锁定的目标距离自己的距离 - 已经锁定的目标将遭受的距离最远点，千万不要写<=，会导致目标切换极快
            if (!(Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 < Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
            { return false; }
        }

        return true;
    }

    /**************************************动画事件监听**************************************/
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // The handler branches on the string that the Spine event carries.
        switch (E.String)
        {
            // 响应动画事件_死亡尸体
            case "DEATH_END":
                Destroy(gameObject);
                break;

            // 响应动画事件_死亡声效
            case "DEATH_SOUND":
                输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                break;

            // 响应动画事件_受击抬板
            case "HIT_END":
                Data_主属性.动画_当前动画 = "idle";
                break;

            // 响应动画事件_攻击结束
            case "ATTACK_END":
                Data_主属性.动画_当前动画 = "idle";
                break;

            // 响应动画事件_攻击中
            case "ATTACK":
                // Damage is only dealt while the unit is above corpse health, so a swing that
                // lands after it has dropped to corpse health does nothing.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                {
                    // 先获得最新的状态，判断能被攻击的状态
                    if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) Data_主属性.判断_当前目标 = null;
                    // The target is checked and rescanned at the moment of impact, so the hit goes
                    // to whoever is valid and nearest now.
                    更新_目标集判断();
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // One random factor scales both force and knockback, so the two vary
                        // together.
                        float Float_随机 = Random.Range(0.75f, 1.25f);
                        输出.输出_伤害
                        (
                            Data_主属性.判断_当前目标.gameObject,
                            gameObject,
                            (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害,   // 攻击基础伤害，类似加农炮
                            Data_主属性.攻击_力度 * Float_随机,                      // 攻击力度，用于修正受到的被击退的浮动程度
                            Data_主属性.攻击_击退 * Float_随机,                      // 攻击击退，类似炸弹

                            Data_主属性.移动_当前方向,  // 正负表示伤害位不能用枪来判断了，只能用碰撞体判断设为前为正，后为负
                            伤害_属性类型.物理,
                            伤害_弹药类型.近战,
                            (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例,
                            Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透
                        );
                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                }
                break;

            default:
                break;
        }
    }

    public void 事件响应_伤害(object[] A)
    {
        // Slots 1 to 7 hold the source, damage, force, knockback, direction, damage attribute and
        // ammo type. The casts throw if a slot holds another type.
        GameObject 来源 = (GameObject)A[1];
        float 标准伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];

        伤害_属性类型 属性 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药 = (伤害_弹药类型)A[7];

        float 防具_力度 = 0f;
        // Armor force only adds to the thresholds while the armor still has health.
        if(Data_主属性.抗性_防具_生命值 > 0f)
        {
            防具_力度 = Data_主属性.抗性_防具_力度;
        }

        // 受到伤害，然后判断伤害与力度，如果大于当前力度，那么受击抬板
        // 在伤害之前相处理
        Data_主属性.抗性_累计力度 += 力度;


        // For example, with force resistance 10 and armor force 5, the thresholds are 15 for hit
        // and 30 for bhit. An accumulated 32 gives bhit with four times the knockback, and 20
        // gives hit with twice the knockback, unless bhit is already playing. Both reactions reset
        // the accumulator.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具_力度) * 2)
        {
            输出.输出_击退(gameObject, 击退 * 4f, 方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if (Data_主属性.抗性_生命值 > 0)
            {
                // A living unit turns to face the direction the hit came from. A dead one keeps
                // its facing.
                Data_主属性.移动_当前方向 = -方向;
            }
            Data_主属性.抗性_累计力度 = 0;
        }
        else if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具_力度) && Data_主属性.动画_当前动画 != "bhit")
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
