/*
 * Runs one flag-zombie unit, with every method reading and writing the shared Data_主属性 record.
 * Each frame, Update applies health and armor thresholds first, then a small idle/walk/attack/stun
 * state machine, then Spine playback and draw order. Health thresholds spawn limb and armor drop
 * effects or death variants. Target scans run on a repeating timer set up in Start and also give
 * "旗帜" to same-faction units with certain names. Spine events deal the melee hit, play the fall
 * sound, return to idle and destroy the unit, while 事件响应_伤害 builds up force into hit or bhit
 * reactions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

/// <summary>
/// 旗帜僵尸AI
/// </summary>
public class AI_旗帜僵尸 : MonoBehaviour
{
    /// <summary>
    /// Data_主属性 holds all health, movement, animation and targeting state, and the Spine skeleton,
    /// so it must be assigned.
    /// </summary>
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    /// <summary>
    /// Optional: every use is null-checked. It only receives the armor stage sprites.
    /// </summary>
    public Data_铁制品主属性 Data_铁制品;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_防具 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();

    [Header("图像")]
    public Sprite 图像_防具1;
    public Sprite 图像_防具2;
    public Sprite 图像_防具3;

    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_断肢_防具;
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;

    private void Start()
    {
        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;

        if (游戏管理器 != null)
        {
            // The first scan is delayed by the manager's shared time point. That point then moves
            // on by one frame's deltaTime and wraps to 0 past its cap, so units spawned in a row
            // start their scans at different offsets.
            this.InvokeRepeating("更新_目标集判断", 游戏管理器.检测单位_时间点, 游戏管理器.检测单位_时间间隔);
            游戏管理器.检测单位_时间点 = 游戏管理器.检测单位_时间点 + Time.deltaTime;

            if (游戏管理器.检测单位_时间点 > 游戏管理器.检测单位_时间上限)
                游戏管理器.检测单位_时间点 = 0;
        }

        Data_主属性.动画_当前动画 = "idle";
        // Spine events (ATTACK, DEATH_END and others) reach 响应_事件响应 from here.
        Data_主属性.Data_Ske.AnimationState.Event += this.响应_事件响应;

        // One Update pass runs before 状态_初始化 is true. That pass sets the first animation and
        // scale, and any health or armor threshold it crosses changes state without spawning drops
        // or playing sounds. For example, a unit that spawns below half health throws no arm.
        Update();
        Data_主属性.状态_初始化 = true;
    }

    private void Update()
    {
        // Health runs first so that a "death" set this frame is seen by the state machine and the
        // animation update in the same frame.
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }

    /// <summary>
    /// 更新_生命值更新
    /// </summary>
    public void 更新_生命值更新()
    {
        // Built-up hit force decays toward 0. With deltaTime 0.02 and game speed 1, t is about
        // 0.0067, so about 0.67% is lost per frame.
        if (Data_主属性.抗性_累计力度 > 0)
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);

        // Stage 0 to 1 fires at the midpoint between max health and the corpse value. For example,
        // max 270 and corpse 90 give 180*0.5+90 = 180. Track 1 switches to "hp1" and, once
        // initialized, an arm drops.
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 1;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp1", true);

            if (Data_主属性.状态_初始化 == true)
            {
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);

                GameObject 物体 = Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity);
                Data_断肢主属性 断肢 = 物体.GetComponent<Data_断肢主属性>();

                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.3f);
                断肢.Y落点 = transform.position.y;
                断肢.尺寸 = Data_主属性.属性_尺寸;
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
            }
        }
        // The multiplier 0 leaves the threshold equal to the corpse value, for example 90.
        // Reaching it moves to stage 2, plays "hp2" on track 1, and zeroes armor health so the
        // armor block below treats the armor as gone.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp2", true);
            Data_主属性.抗性_防具_生命值 = 0;

            // The electric and ash flags are cleared at the end of every call, so only a flag set
            // since the last call picks a death variant. Electric wins over ash, and both replace
            // the unit with an effect and destroy it.
            if (Data_主属性.抗性_电击死亡 == true)
            {
                输出.输出_音效(音效_电击死亡[UnityEngine.Random.Range(0, 音效_电击死亡.Count)]);

                GameObject 物体 = Instantiate(物体_电击死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                物体.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);

                物体.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;

                Destroy(gameObject);
            }
            else if (Data_主属性.抗性_灰烬死亡 == true)
            {
                GameObject 物体 = Instantiate(物体_灰烬死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                物体.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);

                物体.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;

                Destroy(gameObject);
            }
            else if (Data_主属性.状态_初始化 == true)
            {
                // Normal stage-2 case: the head drops at 75% of body height, above the arm at 30%.
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);

                GameObject 物体 = Instantiate(物体_断肢_头部, transform.position, Quaternion.identity);
                Data_断肢主属性 断肢 = 物体.GetComponent<Data_断肢主属性>();

                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.75f);
                断肢.Y落点 = transform.position.y;
                断肢.尺寸 = Data_主属性.属性_尺寸;
                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
            }
        }
        // At or below the corpse value, health drains by a quarter of that value per second, times
        // game speed. With corpse 100 at speed 1 that is 25 per second, so 4 seconds to reach 0,
        // where "death" is set.
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;

        if (Data_主属性.抗性_生命值 <= 0)
            Data_主属性.动画_当前动画 = "death";

        // Only "路障" and "铁桶" have stages; any other armor name changes nothing here.
        if (Data_主属性.抗性_防具 != null)
        {
            switch (Data_主属性.抗性_防具)
            {
                case "路障":
                    {
                        // Armor stages: above 66% of the cap is 1, 33–66% is 2, 0–33% is 3, and 0
                        // or below is 4. With a cap of 1100, 800 gives 1, 500 gives 2 and 300
                        // gives 3. The != checks make each branch fire once on entry, so track 2
                        // isn't restarted every frame.
                        if (Data_主属性.抗性_防具_生命值状态 != 1 && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.66f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 1;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "lz1", true);
                            // 状态_防具损坏修正 steps 1, 0.5, 0.25 through stages 1–3.
                            Data_主属性.状态_防具损坏修正 = 1;

                            if (Data_铁制品 != null)
                                Data_铁制品.属性_铁制品图像 = 图像_防具1;
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 2;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "lz2", true);
                            Data_主属性.状态_防具损坏修正 = 0.5f;

                            if (Data_铁制品 != null)
                                Data_铁制品.属性_铁制品图像 = 图像_防具2;
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 > 0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 3;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "lz3", true);
                            Data_主属性.状态_防具损坏修正 = 0.25f;

                            if (Data_铁制品 != null)
                                Data_铁制品.属性_铁制品图像 = 图像_防具3;
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 4;
                            // Stage 4 clears the armor from track 2 with the "null" animation. The
                            // drop prefab appears only after initialization and while drop display
                            // is still on.
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true);

                            if (Data_主属性.状态_初始化 == true && Data_主属性.抗性_防具_掉落显示 == true)
                            {
                                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);

                                GameObject 物体 = Instantiate(物体_断肢_防具, transform.position, Quaternion.identity);
                                Data_断肢主属性 断肢 = 物体.GetComponent<Data_断肢主属性>();

                                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.9f);
                                断肢.Y落点 = transform.position.y;
                                断肢.尺寸 = Data_主属性.属性_尺寸;
                                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
                            }
                        }
                        break;
                    }
                case "铁桶":
                    {
                        if (Data_主属性.抗性_防具_生命值状态 != 1 && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.66f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 1;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "tt1", true);
                            Data_主属性.状态_防具损坏修正 = 1;

                            if (Data_铁制品 != null)
                                Data_铁制品.属性_铁制品图像 = 图像_防具1;
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 2;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "tt2", true);
                            Data_主属性.状态_防具损坏修正 = 0.5f;

                            if (Data_铁制品 != null)
                                Data_铁制品.属性_铁制品图像 = 图像_防具2;
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 > 0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 3;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "tt3", true);
                            Data_主属性.状态_防具损坏修正 = 0.25f;

                            if (Data_铁制品 != null)
                                Data_铁制品.属性_铁制品图像 = 图像_防具3;
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 4;
                            // Unlike 路障, losing the 铁桶 also clears the 铁制品 tag on the unit.
                            Data_主属性.判断_标签_铁制品 = false;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true);

                            if (Data_主属性.状态_初始化 == true && Data_主属性.抗性_防具_掉落显示 == true)
                            {
                                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);

                                GameObject 物体 = Instantiate(物体_断肢_防具, transform.position, Quaternion.identity);
                                Data_断肢主属性 断肢 = 物体.GetComponent<Data_断肢主属性>();

                                断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.9f);
                                断肢.Y落点 = transform.position.y;
                                断肢.尺寸 = Data_主属性.属性_尺寸;
                                断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * 断肢.尺寸, 断肢.尺寸, 断肢.尺寸);
                            }
                        }
                        break;
                    }
            }
        }

        // These flags count only for the frame in which they were set.
        Data_主属性.抗性_电击死亡 = false;
        Data_主属性.抗性_灰烬死亡 = false;
    }

    /// <summary>
    /// 更新_状态更新
    /// </summary>
    public void 更新_状态更新()
    {
        // Facing follows the forward direction only in these states. During hit, bhit, yj and
        // death it keeps whatever the damage handler set.
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        // The attack timer fills only while not stunned and below its cap, scaled by the global
        // and attack animation rates and game speed.
        if (Data_主属性.状态_晕厥 <= 0 && Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
            Data_主属性.攻击_间隔 = Data_主属性.攻击_间隔 + Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        // A held target that fails the checks (dead, out of range, wrong row and so on) is dropped
        // each frame, not only on scans.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
                Data_主属性.判断_当前目标 = null;
        }
        if (Data_主属性.状态_晕厥 > 0)
        {
            // Stun forces "yj" unless the unit is dying or playing a hit reaction. Those play out
            // first and fall into "yj" on a later frame if the stun is still active.
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
                Data_主属性.动画_当前动画 = "yj";
        }
        else
        {
            if (Data_主属性.动画_当前动画 == "yj")
                Data_主属性.动画_当前动画 = "idle";
        }

        // Speed is zeroed every frame, and only the walk branch sets it.
        Data_主属性.移动_当前速度 = 0f;
        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                {
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                        {
                            // Emptying 动画_播放动画 makes 更新_动画更新 restart the clip even if the name
                            // matches.
                            Data_主属性.动画_播放动画 = "";
                            Data_主属性.动画_当前动画 = "attack";

                            // The timer restarts near zero with a ±0.1 jitter so units that attack
                            // together drift apart.
                            Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                        }
                    }
                    else
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "walk";
                    }
                    break;
                }
            case "walk":
                {
                    if (Data_主属性.判断_当前目标 != null)
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "idle";
                    }
                    else
                    {
                        Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                        // Moves along local x by the forward direction. Speed 0.5, size 1,
                        // multipliers 1, dt 0.02 and game speed 1 give 0.01 units per frame.
                        transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.Self);
                    }
                    break;
                }
            case "attack":
                {
                    // An attack in progress is cut back to idle when attacking is blocked.
                    // Otherwise "attack" ends through the ATTACK_END event.
                    if (Data_主属性.状态_无法攻击 == true)
                    {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "idle";
                    }
                    break;
                }
            case "death":
                {
                    break;
                }
        }
    }

    /// <summary>
    /// 更新_动画更新
    /// </summary>
    public void 更新_动画更新()
    {
        // The sign of x scale mirrors the unit. Direction -1 with size 1.2 gives (-1.2, 1.2, 1.2).
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // Track 0 is set only when the requested state differs from what is playing, so looping
        // clips aren't restarted each frame.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 动画ID = 0;
            switch (Data_主属性.动画_播放动画)
            {
                // Integer Random.Range excludes the max, so walk picks walk0, walk1 or walk2.
                // Range(0, 1) always gives 0. idle and yj aren't listed, so they use suffix 0 as
                // well.
                case "walk": { 动画ID = UnityEngine.Random.Range(0, 3); break; }
                case "attack": { 动画ID = UnityEngine.Random.Range(0, 1); break; }
                case "death": { 动画ID = UnityEngine.Random.Range(0, 1); break; }
                case "bhit": { 动画ID = UnityEngine.Random.Range(0, 1); break; }
                case "hit": { 动画ID = UnityEngine.Random.Range(0, 1); break; }
            }

            bool 动画循环 = false;
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj")
                动画循环 = true;

            TrackEntry 动画 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画ID.ToString(), 动画循环);
            // Hit, bhit and stun blend in over 0.05 s for a sharp reaction.
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
                动画.MixDuration = 0.05f;
        }
        // TimeScale is set again every frame with a fresh random factor, so speed jitters
        // continuously. Attack uses the attack rate instead of the movement rate.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                    break;
                }
            case "walk":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(1.1f, 1.5f);
                    break;
                }
            case "bhit":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                    break;
                }
            case "hit":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                    break;
                }
            case "yj":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                    break;
                }
            case "death":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                    break;
                }
            case "attack":
                {
                    Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(1f, 1.4f);
                    break;
                }
        }
    }

    /// <summary>
    /// 更新_层更新
    /// </summary>
    public void 更新_层更新()
    {
        // Draw order falls as y rises: y = 1.5 gives -150 and y = -2 gives 200, so units lower on
        // screen draw in front.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(gameObject.transform.position.y * -100);
    }

    /// <summary>
    /// 更新_目标集判断
    /// </summary>
    public void 更新_目标集判断()
    {
        // Row 0 skips both scans, so such a unit never gets a target or gives "旗帜".
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            // Each valid unit replaces the target. 判断_目标判断 rejects any non-current unit that isn't
            // strictly nearer, so the scan ends on the nearest valid unit.
            for (int I = 0; I < 单位集.Count; I++)
            {
                Data_单位主属性 data = 单位集[I];
                if (data != null)
                {
                    if (判断_目标判断(data))
                    {
                        Data_主属性.判断_当前目标 = data;
                    }
                }
            }

            // Only while above the corpse value, rows 1–6 are merged and skipped when null. Every
            // qualifying ally gets "旗帜" for 3 seconds on each scan.
            if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
            {
                Manager_游戏管理器 管理器 = Manager_游戏管理器.GetManager;

                单位集 = new List<Data_单位主属性>();

                if (管理器.单位集_获取(1) != null) 单位集.AddRange(管理器.单位集_获取(1));
                if (管理器.单位集_获取(2) != null) 单位集.AddRange(管理器.单位集_获取(2));
                if (管理器.单位集_获取(3) != null) 单位集.AddRange(管理器.单位集_获取(3));
                if (管理器.单位集_获取(4) != null) 单位集.AddRange(管理器.单位集_获取(4));
                if (管理器.单位集_获取(5) != null) 单位集.AddRange(管理器.单位集_获取(5));
                if (管理器.单位集_获取(6) != null) 单位集.AddRange(管理器.单位集_获取(6));

                for (int I = 0; I < 单位集.Count; I++)
                {
                    Data_单位主属性 data = 单位集[I];
                    if (data != null)
                    {
                        if (判断_目标判断_旗帜(data))
                            输出.输出_状态(data, "旗帜", 3f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 判断_目标判断
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // Rejects dead units, same-faction units and units flagged as undetectable.
        if (data.抗性_生命值 <= 0)
            return false;

        if (Data_主属性.判断_阵营 == data.判断_阵营)
            return false;

        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
            return false;

        // Only ground, low-air and low collision types can be melee targets.
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
            return false;

        // Rejects targets behind the facing direction. Facing right, a unit whose x plus its
        // unscaled collision range is still left of this unit is skipped.
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x)
                return false;
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x)
                return false;
        }

        // The edge gap is |dx| minus the target's scaled range. With dx 1.2, range 0.3, size 1 and
        // attack range 0.8, the gap is 0.9 > 0.8, so the unit is rejected.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
            return false;

        if (data.判断_行 != Data_主属性.判断_行)
            return false;

        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {
                // A different unit passes only if its edge gap is strictly smaller than the
                // current target's, so ties keep the current target.
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 判断_目标判断_旗帜
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool 判断_目标判断_旗帜(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
            return false;

        // The flag helper accepts only living units of its own faction whose name is one of the
        // four listed types.
        if (Data_主属性.判断_阵营 != data.判断_阵营)
            return false;

        if (data.属性_名字 != "普通僵尸" && data.属性_名字 != "路障僵尸" && data.属性_名字 != "铁桶僵尸" && data.属性_名字 != "旗帜僵尸")
            return false;

        return true;
    }

    /// <summary>
    /// 事件_响应
    /// </summary>
    /// <param name="Track"></param>
    /// <param name="E"></param>
    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // Events are matched by their String payload; others are ignored.
        switch (E.String)
        {
            case "DEATH_END":
                {
                    Destroy(gameObject);
                    break;
                }
            case "DEATH_SOUND":
                {
                    输出.输出_音效(音效_倒地[UnityEngine.Random.Range(0, 音效_倒地.Count)]);
                    break;
                }
            case "HIT_END":
                {
                    Data_主属性.动画_当前动画 = "idle";
                    break;
                }
            case "ATTACK_END":
                {
                    Data_主属性.动画_当前动画 = "idle";
                    break;
                }
            case "ATTACK":
                {
                    // When the hit lands, a corpse-stage unit deals nothing. Otherwise the stale
                    // target is dropped and a rescan runs, so damage goes to whoever is nearest
                    // and valid now.
                    if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                    {
                        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) Data_主属性.判断_当前目标 = null;
                        更新_目标集判断();
                        if (Data_主属性.判断_当前目标 != null)
                        {
                            // One random factor from 0.75 to 1.25 scales force and knockback
                            // together; damage itself isn't randomized.
                            float 随机系数 = UnityEngine.Random.Range(0.75f, 1.25f);
                            // Damage is (base + bonus) × modifier, for example (100 + 20) × 1.5 =
                            // 180. Armor break is (ratio + bonus) × modifier, and armor
                            // penetration is value × modifier.
                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 随机系数, Data_主属性.攻击_击退 * 随机系数, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);

                            输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 事件_响应_吸取铁制品
    /// </summary>
    public void 事件响应_吸取铁制品()
    {
        // Zeroing armor health lets the next 更新_生命值更新 move to stage 4. Because drop display is
        // already off, no armor prefab or sound appears.
        Data_主属性.判断_标签_铁制品 = false;
        Data_主属性.抗性_防具_掉落显示 = false;
        Data_主属性.抗性_防具_生命值 = 0;
    }

    /// <summary>
    /// 事件_响应_伤害
    /// </summary>
    /// <param name="A"></param>
    public void 事件响应_伤害(object[] A)
    {
        // A[0] isn't read. Indexes 1–7 must hold these exact types, since each is unboxed by a
        // direct cast.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        float 防具力度 = 0;

        // While armor has health its force adds to both thresholds, and physical or shot hits play
        // an armor sound if one is set.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
            if (属性类型 == 伤害_属性类型.物理 || 弹药类型 == 伤害_弹药类型.射击)
            {
                if (音效_防具.Count > 0)
                    输出.输出_音效(音效_防具[UnityEngine.Random.Range(0, 音效_防具.Count)]);
            }
        }

        Data_主属性.抗性_累计力度 += 力度;

        // Twice the threshold gives bhit with 4× knockback. With 抗性_力度 10 and armor 5, force above
        // 30 gives bhit and above 15 gives hit.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度) * 2)
        {
            输出.输出_击退(gameObject, 击退 * 4, 方向);

            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            // Facing turns toward the hit source while alive. -方向 flips the direction the hit
            // came from.
            if (Data_主属性.抗性_生命值 > 0)
                Data_主属性.移动_当前方向 = -方向;

            // Resetting to 0 also keeps the hit check below from firing in the same call.
            Data_主属性.抗性_累计力度 = 0;
        }
        // The smaller reaction uses 2× knockback and is skipped while bhit is current, so a weaker
        // hit can't cut a bhit short.
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            输出.输出_击退(gameObject, 击退 * 2, 方向);

            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
            if (Data_主属性.抗性_生命值 > 0)
                Data_主属性.移动_当前方向 = -方向;

            Data_主属性.抗性_累计力度 = 0;
        }
    }
}
