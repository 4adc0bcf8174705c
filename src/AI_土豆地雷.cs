/*
 * Runs a buried mine unit. It charges a timer while underground, plays an emerge animation, then
 * waits for an enemy in its row. A row scan run on a timer picks the nearest valid target into the
 * shared unit data, and the per-frame update turns range checks into animation-name changes.
 * Events from the Spine animations move it between phases, and the final attack event (or health
 * at zero) calls the explosion. The explosion damages the row in two radii, stuns, spawns an
 * effect and destroys the unit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_土豆地雷 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    [Header("状态")]
    public bool 状态_出土状态;
    [Header("物体")]
    public GameObject 物体_爆炸;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_出土 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        //管理器获取
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;
        //检测置入
        if (游戏管理器 != null)
        {
            // Each new instance starts its repeating scan at the manager's shared offset, then
            // moves that offset on by one frame's delta and wraps it to 0 past the limit. Units
            // spawned one after another therefore get different first-scan delays at the same
            // repeat interval.
            InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
                游戏管理器.检测单位_时间点 = 0;
        }

        // The ready animation plays only on a unit's first Start outside sandbox mode; its
        // REDY_END event later switches to idle. Because the flag below is set true, a later Start
        // on the same data goes straight to idle.
        if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
            Data_主属性.动画_当前动画 = "redy";
        else
            Data_主属性.动画_当前动画 = "idle";
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;

        // Runs one update now so scale, sorting order and the first animation are applied before
        // the first rendered frame.
        Update();

        Data_主属性.状态_初始化 = true;
    }

    // Update is called once per frame
    void Update()
    {
        //生命
        更新_生命值更新();

        //状态
        更新_状态更新();

        //动画
        更新_动画更新();

        //层
        更新_层更新();

    }

    //生命
    public void 更新_生命值更新()
    {
        // The check runs every frame, so a mine reduced to zero or less health explodes at once,
        // whatever phase it is in.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            爆炸();
        }
    }

    //状态
    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        //移动方向
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        //攻击
        if (状态_出土状态 == false)
        {
            // Underground only: the timer grows by deltaTime scaled by the global animation,
            // attack-animation and game-speed multipliers. With all at 1 and a cap of 15, emerging
            // takes about 15 seconds. Once the cap is reached, the current animation is forced to
            // "ct" each frame until CT_END sets the emerged flag.
            if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
                Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 游戏速度;
            if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                Data_主属性.动画_当前动画 = "ct";
        }

        if (Data_主属性.判断_当前目标 != null)
        {

            // The stored target is checked again every frame; if it has died, changed row or moved
            // out of range, it is cleared and the next scan picks a new one.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
            else if (状态_出土状态 && Data_主属性.动画_当前动画 != "attack")
            {
                bool 执行判断 = true;
                // Facing +x: a target more than 1 unit behind (for example at x=3.5 when the mine
                // is at x=5) is ignored. Facing -x: the same holds on the other side. Targets
                // level with or in front of the mine start the warning animation.
                if (Data_主属性.移动_当前方向 > 0)
                {
                    if (Data_主属性.判断_当前目标.transform.position.x < transform.position.x - 1)
                        执行判断 = false;
                }
                else if (Data_主属性.判断_当前目标.transform.position.x > transform.position.x + 1)
                    执行判断 = false;

                if (执行判断)
                    Data_主属性.动画_当前动画 = "ct_attackredy";
            }

        }
        else if (状态_出土状态 && Data_主属性.动画_当前动画 != "attack")
        {
            // With no target, an emerged mine goes back to its looping idle. An explosion already
            // in progress is left alone.
            Data_主属性.动画_当前动画 = "ct_idle";
        }



        switch (Data_主属性.动画_当前动画)
        {


            //出土预兆
            case ("ct_attackredy"):
                // Triggers when the edge distance is below 1.5 times the mine's size. Edge
                // distance is the centre distance minus the target's collision range times its
                // size. Example: centre distance 2.0, target range 0.4 and size 1, mine size 1
                // gives 1.6, which is not below 1.5, so it keeps waiting. Clearing the playing
                // name makes the animation step restart even if the name matches.
                if (Data_主属性.判断_当前目标 != null && Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸 < 1.5f * Data_主属性.属性_尺寸 && Data_主属性.判断_当前目标 == true
                    && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    break;
                }
                break;


            //出土站立
            case ("ct_idle"):
                // The same trigger as the warning state, so a target that is already close can set
                // off the explosion without a warning phase.
                if (Data_主属性.判断_当前目标 != null)
                if (Vector2.Distance(transform.position, Data_主属性.判断_当前目标.transform.position) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸 < 1.5f * Data_主属性.属性_尺寸 && Data_主属性.判断_当前目标 == true
                    && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";

                }
                break;

            case ("attack"):

                break;


            //死亡
            case ("death"):
                break;
        }



    }
    //动画
    public void 更新_动画更新()
    {
        //尺寸
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        //图片位置
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        //更新动画
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 动画变体 = 0;
            switch (Data_主属性.动画_播放动画)
            {

                // An int Random.Range excludes its upper bound, so each listed case gives 0. The
                // name passed to Spine is then the state plus that digit, for example "attack0".
                case ("attack"): 动画变体 = Random.Range(0, 1); break;
                case ("death"): 动画变体 = Random.Range(0, 1); break;
                case ("bhit"): 动画变体 = Random.Range(0, 1); break;
                case ("hit"): 动画变体 = Random.Range(0, 1); break;
            }

            bool 动画循环 = false;
            // Only the idle-type and warning states loop; one-shot states end and raise the events
            // handled in the event handler below.
            if (Data_主属性.动画_播放动画 == "idle"
                || Data_主属性.动画_播放动画 == "ct_idle"
                || Data_主属性.动画_播放动画 == "ct_attackredy")
                动画循环 = true;

            // The animation is set on track 0 only when the requested name differs from the
            // playing one. A short 0.05-second mix makes the attack cut in almost at once.
            var 动画轨道 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画变体.ToString(), 动画循环);
            if(Data_主属性.动画_播放动画 == "attack")
                动画轨道.MixDuration = 0.05f;

        }


        //更新速度
        switch (Data_主属性.动画_播放动画)
        {
            
            //站立
            case ("idle"):
                // The playback speed is recomputed every frame with a new random factor from 0.8
                // to 1.2. The attack and warning states use a higher range and, for attack, the
                // attack-animation multiplier instead of the move one.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;



            //闪光
            case ("redy"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            //攻击预兆
            case ("attack"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.1f, 1.5f);
                break;

            //出土站立
            case ("ct_idle"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            //出土预兆
            case ("ct_attackredy"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.1f, 1.5f);
                break;

            //出土
            case ("ct"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

        }

    }
    //层
    public void 更新_层更新()
    {
        // A lower y gives a higher sorting order, so units lower on screen draw in front. For
        // example, y=-1.2 gives 120 and y=0.5 gives -50.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    //目标检测
    public void 更新_目标集判断()
    {
        // Row 0 is treated as "no row" and skips the scan. Every valid unit replaces the stored
        // target in turn; because a candidate that is not closer than the stored target is
        // rejected, the last one kept is the closest.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 检测范围 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < 检测范围.Count; i++)
            {

                if (检测范围[i] != null && 判断_目标判断(检测范围[i]))
                {
                    Data_主属性.判断_当前目标 = 检测范围[i];
                }

            }
        }
    }
    /// <summary>
    /// Rejects units at or below their corpse health, units of the same camp, undetectable units,
    /// units whose collision type is not ground, low-air or low, units in another row, and units
    /// whose edge distance is beyond attack range times size.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        //目标存活
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
            return false;

        //目标在不同阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;

        //检测状态
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
            return false;

        //检测碰撞类型
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
            return false;

        //目标范围
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        //目标比较
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
        {
            // A different candidate wins only if its edge distance is strictly smaller. A tie
            // keeps the current target, which stops the target flipping between two equally close
            // units.
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= (Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// Blast test for the inner radius: the edge distance must be at most 2 times the mine's size.
    /// Unlike the targeting test, it uses health at or below 0 as dead and has no facing or
    /// closest-target step.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
    {
        //目标存活
        if (data.抗性_生命值 <= 0)
            return false;

        //目标在不同阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;

        //检测状态
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
            return false;

        //检测碰撞类型
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
            return false;

        //目标范围
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > 2f * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Blast test for the outer radius, at 4.5 times the mine's size, with the same other filters
    /// as the inner test.
    /// </summary>
    private bool 判断_目标判断_大范围(Data_单位主属性 data)
    {
        //目标存活
        if (data.抗性_生命值 <= 0)
            return false;

        //目标在不同阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;

        //检测状态
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
            return false;

        //检测碰撞类型
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
            return false;

        //目标范围
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > (4.5f * Data_主属性.属性_尺寸) || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        return true;
    }


    //攻击
    private void 爆炸()
    {
        //管理器获取
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;



        // Refreshes the stored target before the blast.
        更新_目标集判断();


        //音效
        if (音效_攻击.Count > 0)
        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);


        // The row list is copied before damage is dealt, so units removed from the row during the
        // loop do not change the iteration.
        List<Data_单位主属性> 攻击集 = new List<Data_单位主属性>();
        if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
            攻击集.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));

        for (int i = 0; i < 攻击集.Count; i++)
        {
            if (攻击集[i] != null)
            {
                // A unit inside both radii is hit twice. With mine size 1, a target at centre
                // distance 2.3 with range 0.5 and size 1 has edge distance 1.8. That is within 2,
                // so it takes full damage, and within 4.5, so it also takes the reduced hit and
                // the stun.
                if (判断_目标判断_范围(攻击集[i]))
                {
                    float 击退方向;
                    if (攻击集[i].transform.position.x > transform.position.x)
                        击退方向 = 1;
                    else
                        击退方向 = -1;

                    // One random factor from 0.75 to 1.25 scales both force and knockback for this
                    // hit. The damage value itself is base plus bonus, times the modifier, with no
                    // random factor.
                    float 随机系数 = Random.Range(0.75f,1.25f);
                    输出.输出_伤害(攻击集[i].gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 随机系数, Data_主属性.攻击_击退 * 随机系数, 击退方向, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);


                }
                // The outer hit deals 15% of the full damage and no armour break or penetration.
                // It then applies the stun status with a value of 4.
                if (判断_目标判断_大范围(攻击集[i]))
                {
                    float 击退方向;
                    if (攻击集[i].transform.position.x > transform.position.x)
                        击退方向 = 1;
                    else
                        击退方向 = -1;

                    float 随机系数 = Random.Range(0.75f, 1.25f);
                    输出.输出_伤害(攻击集[i].gameObject, gameObject, ((Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害)*0.15f, Data_主属性.攻击_力度 * 随机系数, Data_主属性.攻击_击退 * 随机系数, 击退方向, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, 0f, 0f);
                    输出.输出_状态(攻击集[i], "晕厥", 4);
                }


            }
        }



        // The effect is spawned at the mine's position, and the mine's object is destroyed at the
        // end of the explosion.
        Instantiate(物体_爆炸, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    //动画响应
    void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {



        // The handler switches on the event's string payload from the Spine animation.
        switch (E.String)
        {

            //预热
            case ("REDY_END"):
                // After the ready animation the mine goes to idle. Clearing the playing name
                // forces the idle animation to be set again on the next animation update.
                Data_主属性.动画_当前动画 = "idle";
                Data_主属性.动画_播放动画 = "";
                break;

            case ("CT_END"):
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "ct_idle";
                // From here the interval timer stops, and the warning and attack checks take over.
                状态_出土状态 = true;
                break;

            case ("ATTACK_END"):
                // The end of the attack animation is the normal way the mine explodes when it is
                // not first brought to zero health.
                爆炸();
                break;
        }


    }
    

}
