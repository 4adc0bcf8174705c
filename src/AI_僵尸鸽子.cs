/*
 * Drives a zombie pigeon unit frame by frame. It cruises at height 2.5 while moving along its row,
 * drops to the ground once a valid enemy is in reach, and then attacks, with the damage dealt from
 * a Spine animation event. Update runs health, state, animation and sorting in that order, all
 * through the shared Data_单位主属性 component, so a change made by one step is seen by the next in the
 * same frame. Target scanning runs on a separate InvokeRepeating timer started in Start. The Spine
 * event handler ends the attack, hit and death animations and applies damage. Height only offsets
 * the skeleton; the transform itself moves only horizontally.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Spine;
using Spine.Unity;
using Event = Spine.Event;
using Random = UnityEngine.Random;

public class AI_僵尸鸽子 : MonoBehaviour
{
    [Header("组件")] public Data_单位主属性 Data_主属性;

    /// <summary>
    /// Each sound list is sampled with Random.Range(0, Count), so any list that gets played must
    /// hold at least one clip.
    /// </summary>
    [Header("音效")] public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    public List<AudioClip> 音效_死亡 = new List<AudioClip>();

    public List<AudioClip> 音效_翅膀 = new List<AudioClip>();

    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();

    /// <summary>
    /// Replacement objects spawned on death; the ash and electric ones must carry a Data_灰烬动画主属性
    /// component, which receives the landing Y.
    /// </summary>
    [Header("物体")] public GameObject 物体_死亡;

    public GameObject 物体_灰烬死亡;

    public GameObject 物体_电击死亡;

    private void Start()
    {
        var 单例_游戏管理器 = Manager_游戏管理器.GetManager;

        if (单例_游戏管理器 != null)
        {
            // The first delay comes from a shared offset on the game manager, which each new unit
            // advances and wraps to 0 past the upper limit, so target scans of many units are
            // spread across time instead of firing together.
            InvokeRepeating("更新_目标集判断", 单例_游戏管理器.检测单位_时间点, 单例_游戏管理器.检测单位_时间间隔);
            单例_游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (单例_游戏管理器.检测单位_时间点 > 单例_游戏管理器.检测单位_时间上限) 单例_游戏管理器.检测单位_时间点 = 0;
        }

        this.Data_主属性.动画_当前动画 = "fly";
        this.Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Calling Update once applies scale, skeleton height and the first animation before the
        // first render, and only then is the unit marked as initialised.
        Update();
        this.Data_主属性.状态_初始化 = true;
    }

    private void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    ///  <summary>
    ///  它判断当前生命值是否小于等于0，如果是则生成死亡效果，并将动画设置为死亡
    ///  </summary>
    public void 更新_生命值更新()
    {
        // Once health reaches zero this branch runs every frame, but the inner state check lets
        // the death effects spawn only once.
        if (this.Data_主属性.抗性_生命值 <= 0)
        {
            if (this.Data_主属性.抗性_生命值_状态 == 0)
            {
                this.Data_主属性.抗性_生命值_状态 = 1;

                // Electric death takes priority over ash death; both spawn a replacement at the
                // current height and destroy this object, whose removal Unity defers to the end of
                // the frame.
                if (this.Data_主属性.抗性_电击死亡)
                {
                    输出.输出_音效(this.音效_电击死亡[Random.Range(0, this.音效_电击死亡.Count)]);

                    var game = Instantiate(this.物体_电击死亡,
                        this.transform.position + new Vector3(0, this.Data_主属性.判断_高度, 0),
                        Quaternion.identity);
                    game.transform.localScale = new Vector3(this.Data_主属性.移动_当前方向 * this.Data_主属性.属性_尺寸,
                        this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸);
                    game.GetComponent<Data_灰烬动画主属性>().属性_落地Y = this.transform.position.y;
                    Destroy(this.gameObject);
                }
                else if (this.Data_主属性.抗性_灰烬死亡)
                {
                    var game = Instantiate(this.物体_灰烬死亡,
                        this.transform.position + new Vector3(0, this.Data_主属性.判断_高度, 0),
                        Quaternion.identity);
                    game.transform.localScale = new Vector3(this.Data_主属性.移动_当前方向 * this.Data_主属性.属性_尺寸,
                        this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸);
                    game.GetComponent<Data_灰烬动画主属性>().属性_落地Y = this.transform.position.y;
                    Destroy(this.gameObject);
                }
                else
                {
                    // A normal death keeps this object and plays the death animation; the separate
                    // death object is raised by half the body height, e.g. height 2.5, body height
                    // 1, size 1 gives an offset of 3.0.
                    输出.输出_音效(this.音效_死亡[Random.Range(0, this.音效_死亡.Count)]);

                    var game = Instantiate(this.物体_死亡,
                        this.transform.position + new Vector3(0,
                            (this.Data_主属性.判断_高度 + this.Data_主属性.判断_身高 * 0.5f) * this.Data_主属性.属性_尺寸),
                        Quaternion.identity);
                    game.transform.localScale = new Vector3(this.Data_主属性.属性_尺寸 * this.Data_主属性.移动_当前方向,
                        this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸);
                }
            }

            // Forcing "death" every frame overrides any state, and DEATH_END in the event handler
            // later destroys the object.
            this.Data_主属性.动画_当前动画 = "death";
        }

        // Both death-type flags last for one frame only, as on the other zombies.
        this.Data_主属性.抗性_电击死亡 = false;
        this.Data_主属性.抗性_灰烬死亡 = false;
    }

    /// <summary>
    /// 此函数用于更新僵尸鸽子的状态
    /// </summary>
    public void 更新_状态更新()
    {
        // Facing follows the forward direction only in these states, so stun, hit and death keep
        // the last facing.
        if (this.Data_主属性.动画_当前动画 == "fly" || this.Data_主属性.动画_当前动画 == "idle" ||
            this.Data_主属性.动画_当前动画 == "attack")
            this.Data_主属性.移动_当前方向 = this.Data_主属性.移动_前进方向;

        // The attack cooldown fills only while not stunned, scaled by global speed, attack
        // animation speed and game speed.
        if (this.Data_主属性.状态_晕厥 <= 0)
            if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
                Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 *
                                      Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        // The current target is revalidated every frame, so a dead, hidden or out-of-range target
        // is dropped before the switch below.
        if (this.Data_主属性.判断_当前目标 != null)
        {
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        // Stun overrides every state except death and the two hit states; when stun ends, the unit
        // resumes from idle.
        if (this.Data_主属性.状态_晕厥 > 0)
        {
            if (this.Data_主属性.动画_当前动画 != "death" && this.Data_主属性.动画_当前动画 != "hit" &&
                this.Data_主属性.动画_当前动画 != "bhit")
                this.Data_主属性.动画_当前动画 = "yj";
        }
        else if (this.Data_主属性.动画_当前动画 == "yj")
        {
            this.Data_主属性.动画_当前动画 = "idle";
        }

        // Height picks the collision type: above 3 none, 2.5 to 3 flying, above 0 low altitude, 0
        // ground; cruising at 2.5 therefore counts as flying.
        if (this.Data_主属性.判断_高度 > 3)
        {
            this.Data_主属性.判断_碰撞类型 = 单位_碰撞类型.无;
        }
        else if (this.Data_主属性.判断_高度 >= 2.5f)
        {
            this.Data_主属性.判断_碰撞类型 = 单位_碰撞类型.飞行;
        }
        else if (this.Data_主属性.判断_高度 > 0)
        {
            this.Data_主属性.判断_碰撞类型 = 单位_碰撞类型.低空;
        }
        else
        {
            this.Data_主属性.判断_碰撞类型 = 单位_碰撞类型.地面;
        }

        // Speed is reset each frame, so only the fly case without a target moves the unit.
        this.Data_主属性.移动_当前速度 = 0;

        switch (this.Data_主属性.动画_当前动画)
        {
            //  YJ動畫時
            case "yj":

                //  如果高度大于0，就下降。如果小于0，設為0。
                if (this.Data_主属性.判断_高度 > 0)
                {
                    // All height changes run at 10 units per second scaled by game speed and are
                    // clamped, so a stunned pigeon falls to the ground.
                    this.Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                    if (this.Data_主属性.判断_高度 < 0)
                    {
                        this.Data_主属性.判断_高度 = 0;
                        return;
                    }
                }

                break;

            //  IDLE動畫時
            case "idle":
            {
                //  如果目標不為空，攻擊間隔已滿且位於地面，則發動攻擊。
                if (this.Data_主属性.判断_当前目标 != null)
                {
                    // Attacking needs a full cooldown and the pigeon standing on the ground;
                    // without a target, idle returns to flying.
                    if (this.Data_主属性.攻击_间隔 >= this.Data_主属性.攻击_间隔上限 && Data_主属性.判断_高度 <= 0f)
                    {
                        this.Data_主属性.动画_播放动画 = "";
                        this.Data_主属性.动画_当前动画 = "attack";
                        // The cooldown restarts slightly off zero so that units attacking together
                        // drift apart over time.
                        Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                    }
                }
                else
                {
                    //  否则，設為fly動畫，回復飛行。
                    this.Data_主属性.动画_播放动画 = "";
                    this.Data_主属性.动画_当前动画 = "fly";
                }
            }
                break;

            //  FLY動畫時
            case "fly":
            {
                //  如果目標不為空，則嘗試降落到地面高度。
                if (this.Data_主属性.判断_当前目标 != null)
                {
                    // With a target the pigeon only descends and does not move forward; on
                    // reaching the ground it switches to idle, which then starts the attack.
                    if (this.Data_主属性.判断_高度 > 0)
                    {
                        this.Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                        if (this.Data_主属性.判断_高度 < 0) this.Data_主属性.判断_高度 = 0;
                    }
                    else
                    {
                        this.Data_主属性.动画_播放动画 = "";
                        this.Data_主属性.动画_当前动画 = "idle";
                    }
                }
                //  否則
                else
                {
                    //  如果超過2.5高度，則嘗試降到2.5
                    if (this.Data_主属性.判断_高度 > 2.5f)
                    {
                        // Without a target height settles at 2.5 from either side; the two checks
                        // can't both change it in one frame because each clamps to 2.5.
                        this.Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                        if (this.Data_主属性.判断_高度 < 2.5f) this.Data_主属性.判断_高度 = 2.5f;
                    }

                    //  如果不足2.5高度，則嘗試升到2.5
                    if (this.Data_主属性.判断_高度 < 2.5f)
                    {
                        this.Data_主属性.判断_高度 += Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                        if (this.Data_主属性.判断_高度 > 2.5f) this.Data_主属性.判断_高度 = 2.5f;
                    }


                    //  水平移動
                    this.Data_主属性.移动_当前速度 = this.Data_主属性.移动_移动速度 * this.Data_主属性.属性_尺寸 *
                                                this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画;
                    // Horizontal speed is move speed times size and both animation speed factors,
                    // applied along the forward direction.
                    transform.Translate(
                        new Vector3(Data_主属性.移动_前进方向, 0, 0) * this.Data_主属性.移动_当前速度 * Time.deltaTime *
                        Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                }

                break;
            }
            //  ATTACK動畫時，無論有無目標都必須播完動畫。
            case "attack":
                //  特殊情況：無法攻擊時，為了安全，使用IDLE結束。
                if (this.Data_主属性.状态_无法攻击)
                {
                    // Otherwise the attack state lasts until ATTACK_END arrives from the
                    // animation.
                    this.Data_主属性.动画_播放动画 = "";
                    this.Data_主属性.动画_当前动画 = "idle";
                }

                break;
            //  DEATH動畫時，無法操作。
            case "death":
                // A dying pigeon falls to the ground while the death animation plays.
                if (this.Data_主属性.判断_高度 > 0)
                {
                    this.Data_主属性.判断_高度 -= Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 10;
                    if (this.Data_主属性.判断_高度 < 0) this.Data_主属性.判断_高度 = 0;
                }

                break;
        }
    }

    /// <summary>
    /// 此函数用于更新僵尸鸽子的动画
    /// </summary>
    public void 更新_动画更新()
    {
        // Negative direction mirrors the whole unit on X while keeping its size.
        this.Data_主属性.transform.localScale = new Vector3(this.Data_主属性.移动_当前方向 * this.Data_主属性.属性_尺寸,
            this.Data_主属性.属性_尺寸, this.Data_主属性.属性_尺寸);
        // Height moves only the skeleton, so sorting and the position checks in target selection
        // use the ground position.
        this.Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, this.Data_主属性.判断_高度);

        // A new animation is set only when the requested one changes; clearing 动画_播放动画 elsewhere
        // forces a restart of the same name.
        if (this.Data_主属性.动画_当前动画 != this.Data_主属性.动画_播放动画)
        {
            this.Data_主属性.动画_播放动画 = this.Data_主属性.动画_当前动画;
            var random = 0;
            switch (this.Data_主属性.动画_播放动画)
            {
                case "walk":
                    // Random.Range with integers excludes the upper bound, so every variant here
                    // is 0 and animation names end in 0, e.g. "attack0".
                    random = Random.Range(0, 1);
                    break;
                case "attack":
                    random = Random.Range(0, 1);
                    break;
                case "death":
                    random = Random.Range(0, 1);
                    break;
                case "bhit":
                    random = Random.Range(0, 1);
                    break;
                case "hit":
                    random = Random.Range(0, 1);
                    break;
            }

            var loop = false;
            // Only idle, walk, stun and fly loop; attack, hit and death play once and end through
            // their events.
            if (this.Data_主属性.动画_播放动画 == "idle" || this.Data_主属性.动画_播放动画 == "walk" ||
                this.Data_主属性.动画_播放动画 == "yj" || this.Data_主属性.动画_播放动画 == "fly")
                loop = true;

            var track = this.Data_主属性.Data_Ske.AnimationState.SetAnimation(0, this.Data_主属性.动画_播放动画 + random,
                loop);

            // Hit and stun blend in over 0.05 seconds so the reaction shows almost at once.
            if (this.Data_主属性.动画_播放动画 == "hit" || this.Data_主属性.动画_播放动画 == "bhit" ||
                this.Data_主属性.动画_播放动画 == "yj") track.MixDuration = 0.05f;
        }

        // Time scale is recomputed every frame with fresh random jitter; attack uses the attack
        // speed factor, the other states the move speed factor.
        switch (this.Data_主属性.动画_播放动画)
        {
            case "idle":
                this.Data_主属性.Data_Ske.AnimationState.TimeScale = this.Data_主属性.状态_全局动画 *
                    this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 *
                    Random.Range(0.8f, 1.2f);
                break;
            case "fly":
                this.Data_主属性.Data_Ske.AnimationState.TimeScale = this.Data_主属性.状态_全局动画 *
                    this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 *
                    Random.Range(1.1f, 1.5f);
                break;
            case "bhit":
                this.Data_主属性.Data_Ske.AnimationState.TimeScale =
                    this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 *
                    Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                this.Data_主属性.Data_Ske.AnimationState.TimeScale =
                    this.Data_主属性.状态_全局动画 * this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 *
                    Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                this.Data_主属性.Data_Ske.AnimationState.TimeScale = this.Data_主属性.状态_全局动画 *
                    this.Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 *
                    Random.Range(0.8f, 1.2f);
                break;
            case "death":
                this.Data_主属性.Data_Ske.AnimationState.TimeScale = this.Data_主属性.状态_全局动画 *
                    this.Data_主属性.状态_移动动画 *
                    Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                this.Data_主属性.Data_Ske.AnimationState.TimeScale = this.Data_主属性.状态_全局动画 *
                    this.Data_主属性.状态_攻击动画 *
                    Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1, 1.4f);
                break;
        }
    }

    /// <summary>
    /// 此函数用于更新僵尸鸽子的层
    /// </summary>
    public void 更新_层更新()
    {
        // Lower Y gives a higher sorting order, e.g. y = -2.35 gives 235, so units nearer the
        // bottom of the screen draw in front; the cast truncates toward zero.
        this.Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    /// <summary>
    /// 此方法更新僵尸鸽子的目标和目标集合
    /// </summary>
    public void 更新_目标集判断()
    {
        // Row 0 skips the scan entirely.
        if (this.Data_主属性.判断_行 != 0)
        {
            var 列表 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (var i = 0; i < 列表.Count; i++)
            {
                if (列表[i] == null)
                    continue;

                // Each passing unit replaces the target, and the check rejects any unit not
                // strictly nearer than the current target, so the scan ends on the nearest valid
                // enemy.
                if (判断_目标判断(列表[i]))
                {
                    this.Data_主属性.判断_当前目标 = 列表[i];
                }
            }
        }
    }


    /// <summary>
    /// Accepts a unit only if it is alive, on the other side, detectable, not an obstacle, on the
    /// ground or low, in front, on the same row and within range.
    /// </summary>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        //  生命值不足，不是目標
        if (data.抗性_生命值 <= 0f)
            return false;

        //  陣營一致，不是敵人
        if (this.Data_主属性.判断_阵营 == data.判断_阵营)
            return false;

        //  如果為無法檢測狀態
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战 || data.判断_标签_障碍物)
            return false;

        // Flying and untouchable units are skipped, so the pigeon hits only ground, low-altitude
        // and short units.
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 &&
            data.判断_碰撞类型 != 单位_碰撞类型.低矮)
            return false;

        //  不在前面
        if (Data_主属性.移动_当前方向 > 0 && data.transform.position.x + data.判断_碰撞范围 < transform.position.x)
            return false;
        // The facing check uses the raw collision range, e.g. facing right at x = 0, a unit at
        // -0.3 with range 0.5 passes; the range check that follows scales it by size, so a gap of
        // 1.2 minus 0.3 is 0.9 and fits an attack range of 1.
        if (Data_主属性.移动_当前方向 <= 0 && data.transform.position.x - data.判断_碰撞范围 > transform.position.x)
            return false;

        //  攻擊範圍外，非此行
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >
            this.Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
            return false;

        //  如果當前目標不為空
        if (Data_主属性.判断_当前目标 != null && data !=
            Data_主属性.判断_当前目标)
        {
            // The distance measured is to the near edge of each unit; a tie keeps the current
            // target.
            if (Mathf.Abs(transform.position.x - data.transform.position.x) -
                data.判断_碰撞范围 * data.属性_尺寸 >=
                Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) -
                Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                return false;
        }

        return true;
    }

    /// <summary>
    /// 響應事件響應，當動畫的關鍵帧到達時的處理。
    /// </summary>
    private void 响应_事件响应(TrackEntry Track, Event E)
    {
        // The Spine event's string decides the action; unknown strings are ignored.
        switch (E.String)
        {
            case "DEATH_END":
                Destroy(this.gameObject);
                break;
            case "CB":
                输出.输出_音效(音效_翅膀[Random.Range(0, 音效_翅膀.Count)]);
                break;
            case "HIT_END":
                //  切換為IDLE動畫，方便其他地方檢測。
                this.Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                //  切換為IDLE動畫，方便其他地方檢測。
                this.Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK":
                //  只有生命值大於屍體生命值時才發出攻擊。
                if (this.Data_主属性.抗性_生命值 > this.Data_主属性.抗性_生命值_尸体)
                {
                    // 先更新目標集，然後再判斷目標。
                    if (this.Data_主属性.判断_当前目标 != null && 判断_目标判断(this.Data_主属性.判断_当前目标) == false) this.Data_主属性.判断_当前目标 = null;
                    // The stale target is cleared first, so the rescan can choose the nearest
                    // valid unit at the moment of the hit.
                    this.更新_目标集判断();
                    //  如果目標不為空
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        // One roll scales both force and knockback, so they vary together between
                        // 75% and 125%.
                        var 攻击浮动 = Random.Range(0.75f, 1.25f);
                        // Damage is base plus added damage times the damage modifier, and armour
                        // break follows the same pattern; the sound plays only when a hit is
                        // dealt.
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, this.gameObject,
                            (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害,
                            Data_主属性.攻击_力度 * 攻击浮动, this.Data_主属性.攻击_击退 * 攻击浮动,
                            this.Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战,
                            (this.Data_主属性.攻击_破甲比例 + this.Data_主属性.状态_附加_破甲比例) *
                            this.Data_主属性.状态_修正_破甲比例,
                            this.Data_主属性.攻击_防具穿透 * this.Data_主属性.状态_修正_防具穿透);

                        输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                    }
                }

                break;
        }
    }
}
