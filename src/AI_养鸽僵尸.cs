/*
 * Drives one melee unit each frame and reacts to its Spine animation events. Start sets up a
 * staggered repeating target scan and subscribes to animation events. Update then runs the health,
 * state, animation and sorting passes in that order, all reading and writing the shared Data_主属性
 * component. 动画_当前动画 is the state the logic asks for and 动画_播放动画 is the clip actually started, so
 * clearing the latter forces a replay. The attack, spell and end-of-animation events are where
 * damage is dealt, breadcrumb projectiles are thrown and the unit returns to idle. 事件响应_伤害 adds up
 * incoming hit force and triggers hit or big-hit reactions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.Rendering;

public class AI_养鸽僵尸 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    // 变量
    [Header("技能")]
    public float 技能_间隔;
    public float 技能_间隔上限;
    // 物体
    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    /// <summary>
    /// Prefab expected to carry Data_子弹主属性; five of them are spawned per SPELL event.
    /// </summary>
    public GameObject 物体_面包屑;
    /// <summary>
    /// The two death prefabs are expected to carry Data_灰烬动画主属性 so their landing Y can be set.
    /// </summary>
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;
    // 音效
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();
	// 系统
    private void Start() {
        // 管理器
        Manager_游戏管理器 单例_游戏管理器 = Manager_游戏管理器.GetManager;
        if (单例_游戏管理器 != null) {
            // The first call is delayed by the manager's shared offset, which is then advanced by
            // one frame and wrapped to 0 past its cap. For example, offset 0.2 and deltaTime 0.016
            // give the next spawned unit a start of 0.216, so units created on different frames do
            // not all scan on the same frame.
            InvokeRepeating("更新_目标集判断", 单例_游戏管理器.检测单位_时间点, 单例_游戏管理器.检测单位_时间间隔);
            单例_游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (单例_游戏管理器.检测单位_时间点 > 单例_游戏管理器.检测单位_时间上限) {
                单例_游戏管理器.检测单位_时间点 = 0;
            }
        }
        // 动画
        Data_主属性.动画_当前动画 = "idle";
        // All event handling is dispatched on the event's string in 响应_事件响应.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // 操作
        Update();
        // 状态
        Data_主属性.状态_初始化 = true;
    }
    /// <summary>
    /// Health runs first so threshold and death changes feed the state pass, and state runs before
    /// animation so a switch plays in the same frame. Start calls this once before 状态_初始化 is set,
    /// so a unit that starts below a threshold swaps its overlay without spawning limbs or playing
    /// sounds.
    /// </summary>
    private void Update() {
        // 更新
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();
    }
	// 方法
    // 更新
    public void 更新_生命值更新() {
        // 受伤累计
        if (Data_主属性.抗性_累计力度 > 0) {
            // Exponential decay toward 0: each frame keeps 1 - dt/3*speed of the value, e.g. 30
            // with dt 0.02 and speed 1 becomes about 29.8.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
		// 状态1
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体 + (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f) {
            // 状态
            Data_主属性.抗性_生命值_状态 = 1;
            // 动画
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp1", true);
            // 初始化
            if (Data_主属性.状态_初始化) {
                // 分支
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
                /* 生成 */
                Data_断肢主属性 data_生成 = GameObject.Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                // 坐标
                data_生成.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.3f);
                // State 1 is entered once health falls to the midpoint between corpse and max
                // health (corpse 100, max 300 gives 200). The arm appears at 30% of body height
                // and falls to the unit's current ground Y.
                data_生成.Y落点 = transform.position.y;
                // 属性
                data_生成.尺寸 = Data_主属性.属性_尺寸;
                // A negative X scale from 移动_当前方向 mirrors the limb to match the unit's facing.
                data_生成.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * data_生成.尺寸, data_生成.尺寸, data_生成.尺寸);
            }
        }
        // 状态2
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体 + (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0) {
            // 状态
            Data_主属性.抗性_生命值_状态 = 2;
            // 动画
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp2", true);
            // 状态
            Data_主属性.抗性_防具_生命值 = 0;
			// 电击死亡
			if(Data_主属性.抗性_电击死亡)
			{
				// 分支
				输出.输出_音效(音效_电击死亡[UnityEngine.Random.Range(0, 音效_电击死亡.Count)]);
				// 初始化
                GameObject game = GameObject.Instantiate(物体_电击死亡, transform.position + new Vector3(0, Data_主属性.判断_高度), Quaternion.identity);
                // Electric death replaces the unit at once with a mirrored, scaled effect that
                // lands at the unit's Y, so no death animation plays.
                game.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                game.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                // 消失
                GameObject.Destroy(gameObject);
			}
			// 灰烬死亡
			else if(Data_主属性.抗性_灰烬死亡)
			{
				// 初始化
				GameObject game = GameObject.Instantiate(物体_灰烬死亡, transform.position + new Vector3(0, Data_主属性.判断_高度), Quaternion.identity);
                // Ash death is handled like electric death but plays no sound.
                game.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                game.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                // 消失
                GameObject.Destroy(gameObject);
			}
            // 初始化
            else if (Data_主属性.状态_初始化) {
                // 分支
                输出.输出_音效(音效_断肢[UnityEngine.Random.Range(0, 音效_断肢.Count)]);
                /* 生成 */
                Data_断肢主属性 data_生成 = GameObject.Instantiate(物体_断肢_头部, transform.position, Quaternion.identity).GetComponent<Data_断肢主属性>();
                // 坐标
                data_生成.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.75f);
                // The head spawns higher than the arm, at 75% of body height, and only when
                // neither special death flag was set.
                data_生成.Y落点 = transform.position.y;
                // 属性
                data_生成.尺寸 = Data_主属性.属性_尺寸;
                data_生成.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * data_生成.尺寸, data_生成.尺寸, data_生成.尺寸);
            }
        }
        // 腐烂
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体) {
            // Below corpse health, health drains at a quarter of the corpse value per second at
            // game speed 1, e.g. corpse 100 drains 25 per second and reaches 0 in about 4 seconds.
            Data_主属性.抗性_生命值 -= Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * 0.25f;
        }
        // 死亡
        if (Data_主属性.抗性_生命值 <= 0) {
            // This is set on every frame once health is 0 or less; the state pass has no action
            // for death, so only the DEATH_END event removes the unit.
            Data_主属性.动画_当前动画 = "death";
        }

        // 状态
		Data_主属性.抗性_电击死亡 = false;
		// Both death flags last for a single health pass, so they only matter in the frame when
		// health crosses the state-2 threshold.
		Data_主属性.抗性_灰烬死亡 = false;
    }
    public void 更新_状态更新() {
        // 朝向
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack") {
            // Facing follows the forward direction only in these states, so the facing set by the
            // damage handler holds during hit animations.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
		// 不眩晕执行
		if(Data_主属性.状态_晕厥 <= 0)
		{
			// 计时
			if(Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
			{
				// Both timers pause while stunned and scale with the global and attack animation
				// multipliers and game speed.
				Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
			}
			if(技能_间隔 < 技能_间隔上限)
			{
				技能_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
			}
		}
        // 阵营判断
        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) {
            // Drops a target that is now dead, out of reach, behind the unit or in another row.
            // The current target passes the nearest-candidate check against itself.
            Data_主属性.判断_当前目标 = null;
        }
        // 眩晕
        if (Data_主属性.状态_晕厥 > 0) {
            // 动画
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit") {
                // Stun overrides every state except death and the two hit reactions, which finish
                // first.
                Data_主属性.动画_当前动画 = "yj";
            }
        } else {
            if (Data_主属性.动画_当前动画 == "yj") {
                // Leaving stun resumes from idle, which picks attack or walk next frame.
                Data_主属性.动画_当前动画 = "idle";
            }
        }
        // 初始态
        Data_主属性.移动_当前速度 = 0;
        // 判断
        switch (Data_主属性.动画_当前动画) {
            // Speed was reset to 0 above, so idle stands still. With a target it waits for the
            // attack timer; without one it walks.
            case "idle":
                // 判断
                if (Data_主属性.判断_当前目标 != null) {
                    // 分支
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限) {
                        Data_主属性.动画_播放动画 = "";
                        Data_主属性.动画_当前动画 = "attack";
                        // The attack timer restarts from a small random value so units attacking
                        // together drift apart.
                        Data_主属性.攻击_间隔 = UnityEngine.Random.Range(-0.1f, 0.1f);
                    }
                } else {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "walk";
                }
                break;
            // With a target the unit stops into idle. When the skill timer is ready and the row is
            // nonzero it casts. Otherwise it moves along 移动_前进方向 at speed times size times the
            // animation multipliers.
            case "walk":
                // 判断
                if (Data_主属性.判断_当前目标 != null) {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                } else if (技能_间隔 >= 技能_间隔上限 && Data_主属性.判断_行 != 0) {
					// 施法
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "spell";
                    技能_间隔 = 0;
                } else {
                    // 属性
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    // 移动
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
                }
                break;
            // Attack normally ends through the ATTACK_END event; 状态_无法攻击 cancels it early.
            case "attack":
                // 判断
                if (Data_主属性.状态_无法攻击) {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            // Death, and every state without a case here (spell, hit, bhit, yj), keeps speed 0
            // until an animation event changes the state.
            case "death":
                break;
        }
    }
    public void 更新_动画更新() {
        // 更新
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // 动画
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画) {
            // A clip is only started when the requested state differs from the playing one.
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            // 随机
            int random = 0;
            switch (Data_主属性.动画_播放动画) {
                case "walk":
                    // Integer Random.Range excludes the maximum, so every case yields 0 and clip
                    // names become the state plus "0", e.g. "walk0"; states without a case also
                    // get 0.
                    random = UnityEngine.Random.Range(0, 1);
                    break;
                case "attack":
                    random = UnityEngine.Random.Range(0, 1);
                    break;
                case "death":
                    random = UnityEngine.Random.Range(0, 1);
                    break;
                case "bhit":
                    random = UnityEngine.Random.Range(0, 1);
                    break;
                case "hit":
                    random = UnityEngine.Random.Range(0, 1);
                    break;
            }
            // 播放
			bool loop = false;
            // Only idle, walk and stun loop; the other clips end by raising their END events.
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj") {
                loop = true;
            }
            // Track 0 carries the body animation, while track 1 holds the hp1/hp2 damage overlay.
            TrackEntry track = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + random.ToString(), loop);
            // 混合
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj") {
                // Hit reactions and stun blend in over a short 0.05 s instead of the default mix.
                track.MixDuration = 0.05f;
            }
        }
        // 状态
		switch (Data_主属性.动画_播放动画) {
            case "idle":
                // TimeScale is recomputed with a fresh random factor every frame, so playback
                // speed jitters within the range. Walk uses 1.1 to 1.5, and attack and spell use
                // the attack multiplier.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "walk":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(1.1f, 1.5f);
                break;
            case "bhit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "hit":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "yj":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "death":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(0.8f, 1.2f);
                break;
            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(1.0f, 1.4f);
                break;
            case "spell":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * UnityEngine.Random.Range(1.0f, 1.4f);
                break;
        }
    }
    public void 更新_层更新() {
        // 更新
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }
    /// <summary>
    /// Runs from InvokeRepeating and the ATTACK event, and only when the row is nonzero. Every
    /// candidate that passes overwrites the target, and the check refuses anything not closer, so
    /// the scan settles on the nearest. If nothing passes, the old target is kept.
    /// </summary>
    public void 更新_目标集判断() {
        if (Data_主属性.判断_行 != 0) {
            // 获取
            List<Data_单位主属性> list = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            // 判断
            for (int i = 0; i < list.Count; i++) {
                // 阵营判断
                if (list[i] != null && 判断_目标判断(list[i])) {
                    Data_主属性.判断_当前目标 = list[i];
                }
            }
        }
    }
    // 判断
    private bool 判断_目标判断(Data_单位主属性 data) {
        // 生命
        if (data.抗性_生命值 <= 0) {
            return false;
        }
        // 阵营
        if (Data_主属性.判断_阵营 == data.判断_阵营) {
            return false;
        }
        // 类型
        if ((data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮) || data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战) {
            // Only ground, low-air and low units that are not flagged undetectable can be
            // targeted.
            return false;
        }
        // 位置
        if (Data_主属性.移动_当前方向 > 0) {
            // Facing right, a unit whose right edge lies left of this unit is behind it; the
            // mirrored test applies when facing left.
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x) {
                return false;
            }
        } else {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x) {
                return false;
            }
        }
        // 距离
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸) {
            return false;
        }
        // 行
        if (data.判断_行 != Data_主属性.判断_行) {
            return false;
        }
        // 目标
        if (Data_主属性.判断_当前目标 != null) {
            // A candidate is refused unless it is strictly closer than the current target, so a
            // scan ends on the nearest unit in reach.
            if (data != Data_主属性.判断_当前目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸) {
                return false;
            }
        }
        return true;
    }
    // 响应
    private void 响应_事件响应(TrackEntry Track, Spine.Event E) {
        // Event strings come from the skeleton's animation data; unknown strings are ignored.
        switch (E.String) {
            case "DEATH_END":
                // 消失
                Destroy(gameObject);
                break;
            case "DEATH_SOUND":
                // 分支
                输出.输出_音效(音效_倒地[UnityEngine.Random.Range(0, 音效_倒地.Count)]);
                break;
            case "HIT_END":
                // 动画
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL_END":
                // 动画
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "ATTACK_END":
                // 动画
                Data_主属性.动画_当前动画 = "idle";
                break;
            case "SPELL":
                // Only an intact unit that is above corpse health and still in health state 0
                // throws breadcrumbs.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体 && Data_主属性.抗性_生命值_状态 == 0) {
                    // 数据
                    List<float> Y集 = new List<float>();
                    /* 检测 */
                    foreach(Collider2D col in Physics2D.OverlapBoxAll(transform.position + new Vector3(0, 1), new Vector2(10, 6), 0)) {
                        // 格子
                        if (col.tag == "地图格子") {
                            // 判断
                            bool none = true;
                            // Collects the distinct heights, each 0.52 below a map cell found in a
                            // 10×6 box centred one unit above this one. Duplicates are found by
                            // exact float equality.
                            if (Y集.Count > 0) {
                                for (int i = 0; i < Y集.Count; i++) {
                                    if (Y集[i] == col.transform.position.y - 0.52f) {
                                        none = false;
                                    }
                                }
                            }
                            if (none) {
                                Y集.Add(col.transform.position.y - 0.52f);
                            }
                        }
                    }
                    if (Y集.Count > 0) {
                        // 数据
                        int index = UnityEngine.Random.Range(0, Y集.Count);
                        // Throws five crumbs, cycling through the rows from a random start: with 3
                        // rows and start 2, the crumbs land on rows 2, 0, 1, 2, 0.
                        for (int i = 0; i < 5; i++) {
                            // Each landing point falls within 2 units either side of the unit,
                            // just below the chosen row height.
                            Vector3 pos = new Vector2(UnityEngine.Random.Range(transform.position.x - 2, transform.position.x + 2), Y集[index] - 0.01f);
                            index += 1;
                            if (index >= Y集.Count) {
                                index = 0;
                            }
                            /* 生成 */
                            Data_子弹主属性 data_子弹 = GameObject.Instantiate(物体_面包屑, transform.position, Quaternion.identity).GetComponent<Data_子弹主属性>();
                            // 坐标
                            data_子弹.移动_目标点 = pos;
                            // 属性
                            data_子弹.判断_阵营 = Data_主属性.判断_阵营;
                            data_子弹.移动_前进方向 = Data_主属性.移动_前进方向;
                            data_子弹.判断_行 = Data_主属性.判断_行;
                            // 生存
                            data_子弹.抗性_生命值 = 1;
                            data_子弹.抗性_生命值_上限 = 1;
                            // 伤害
                            data_子弹.判断_高度 = 3f;
                            data_子弹.移动_移动方向 = (pos - data_子弹.transform.position).normalized;
                            // With height 3, speed is distance / 1.06, the rate multiplier lies
                            // between 0.7 and 1, and the upward speed is 22.
                            data_子弹.移动_移动速度 = Vector3.Distance(data_子弹.transform.position, pos) / (1 + data_子弹.判断_高度 / 50);
                            data_子弹.移动_速度倍率 = 1 + UnityEngine.Random.Range(-0.3f, 0);
                            data_子弹.移动_Y速度 = 25f - data_子弹.判断_高度;
                        }
                    }
                }
                break;
            case "ATTACK":
                // Corpse-state units deal no damage. The target is rechecked and the row rescanned
                // at the moment of impact, so the hit lands on the nearest valid unit.
                if (Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体) {
                    // 目标
                    if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) Data_主属性.判断_当前目标 = null;
                    更新_目标集判断();
                    // 攻击
                    if (Data_主属性.判断_当前目标 != null) {
                        // 浮动
                        float 攻击浮动 = UnityEngine.Random.Range(0.75f, 1.25f);
                        // 攻击
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击浮动, Data_主属性.攻击_击退 * 攻击浮动, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                        // 音效
                        输出.输出_音效(音效_攻击[UnityEngine.Random.Range(0, 音效_攻击.Count)]);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Reads the arguments from A[1] through A[7]. The damage value is not applied here; only
    /// force, knockback and direction drive the reaction.
    /// </summary>
    public void 事件响应_伤害(object[] A) {GameObject game_来源 = (GameObject)A[1];float 伤害 = (float)A[2];float 力度 = (float)A[3];float 击退 = (float)A[4];float 方向 = (float)A[5];伤害_属性类型 属性 = (伤害_属性类型)A[6];伤害_弹药类型 弹药 = (伤害_弹药类型)A[7];
        // 防具
        float 防具力度补正 = 0;
        if (Data_主属性.抗性_防具_生命值 > 0) {
            // Armor adds its own force while it has health. For example, force 10 with armor 5
            // gives a hit above 15 accumulated force and a big hit above 30.
            防具力度补正 = Data_主属性.抗性_防具_力度;
        }
        // 累计
        Data_主属性.抗性_累计力度 += 力度;
        // 累计判断
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度补正) * 2) {
            // 输出
            输出.输出_击退(gameObject, 击退 * 4f, 方向);
            // 动画
            Data_主属性.动画_播放动画 = "";
            // A big hit uses four times the knockback, forces a replay and resets the accumulated
            // force.
            Data_主属性.动画_当前动画 = "bhit";
            // 朝向
            if (Data_主属性.抗性_生命值 > 0) {
                // A living unit turns to face the direction the hit came from; a dead one keeps
                // its facing.
                Data_主属性.移动_当前方向 = -方向;
            }
            Data_主属性.抗性_累计力度 = 0;
        } else {
            if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度补正) {
                // A normal hit uses twice the knockback and never interrupts a big hit already
                // playing.
                if (Data_主属性.动画_当前动画 != "bhit") {
                    // 输出
                    输出.输出_击退(gameObject, 击退 * 2f, 方向);
                    // 动画
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "hit";
                    // 朝向
                    if (Data_主属性.抗性_生命值 > 0) {
                        Data_主属性.移动_当前方向 = -方向;
                    }
                    Data_主属性.抗性_累计力度 = 0;
                }
            }
        }
    }
}
