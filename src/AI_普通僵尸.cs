/*
 * Drives one melee enemy unit each frame by reading and writing its shared Data_单位主属性 record:
 * health stages, armour damage stages, target choice, movement and Spine animation tracks. Update
 * runs the health, state, animation and sort-order steps in that order, so a state set by a health
 * threshold is seen by the state machine in the same frame. Targets are rescanned on a staggered
 * InvokeRepeating timer and again on every ATTACK animation event, where damage is sent through
 * 输出.输出_伤害. Incoming hits arrive through 事件响应_伤害, which builds up impact force and forces hit or
 * bhit animations, while Spine events end attacks, hits and death.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_普通僵尸 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    /// <summary>
    /// Optional; every write to it is null-checked, and it receives the armour sprite for the
    /// current damage stage.
    /// </summary>
    public Data_铁制品主属性 Data_铁制品;
    [Header("图像")]
    public Sprite 图像_防具1;
    public Sprite 图像_防具2;
    public Sprite 图像_防具3;
    [Header("物体")]
    public GameObject 物体_断肢_胳膊;
    public GameObject 物体_断肢_头部;
    public GameObject 物体_断肢_防具;
    /// <summary>
    /// The ash and electric death prefabs must carry a Data_灰烬动画主属性 component, because its landing
    /// Y is set right after they are spawned.
    /// </summary>
    public GameObject 物体_灰烬死亡;
    public GameObject 物体_电击死亡;
    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_断肢 = new List<AudioClip>();
    public List<AudioClip> 音效_防具 = new List<AudioClip>();
    public List<AudioClip> 音效_倒地 = new List<AudioClip>();
    public List<AudioClip> 音效_电击死亡 = new List<AudioClip>();
    void Start()
    {
        Manager_游戏管理器 _游戏管理器 = Manager_游戏管理器.GetManager;
        if(_游戏管理器 != null)
        {
            // Staggers scans: each new unit starts at the manager's shared 检测单位_时间点, then pushes
            // that offset on by one frame and wraps it to 0 past the limit. Units spawned together
            // therefore don't all scan on the same frame.
            InvokeRepeating("更新_目标集判断", _游戏管理器.检测单位_时间点, _游戏管理器.检测单位_时间间隔);
            _游戏管理器.检测单位_时间点 += Time.deltaTime;
            if (_游戏管理器.检测单位_时间点 > _游戏管理器.检测单位_时间上限)
            {
                _游戏管理器.检测单位_时间点 = 0f;
            }
        }
        Data_主属性.动画_当前动画 = "idle";
        // Subscribes before the first Update, so ATTACK and DEATH events from the very first
        // animation reach 响应_事件响应.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        // Runs one Update while 状态_初始化 is still false. A unit spawned below a health threshold
        // jumps straight to that stage, without spawning limbs or playing sounds.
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
    public void 更新_生命值更新()
    {
        if (Data_主属性.抗性_累计力度 > 0f)
        {
            // Exponential decay, since Lerp to 0 multiplies by (1 - t). At 60 fps and game speed
            // 1, t is about 0.0056 per frame, so about 72% of the built-up force is left after one
            // second.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0f, Time.deltaTime/3f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }
        // Stage 1 starts halfway between full health and the corpse threshold. For example, a
        // maximum of 270 and a corpse value of 90 give (180 * 0.5) + 90 = 180. The 生命值_状态 value
        // only moves 0 → 1 → 2, so each stage's effects fire once.
        if (Data_主属性.抗性_生命值_状态 == 0 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0.5f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 1;
            // Track 1 overlays the damage look on top of the track-0 body animation.
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp1", true);
            if(Data_主属性.状态_初始化)
            {
                输出.输出_音效(音效_断肢[Random.Range(0,音效_断肢.Count)]);
                GameObject _obj = GameObject.Instantiate(物体_断肢_胳膊, transform.position, Quaternion.identity);
                Data_断肢主属性 _断肢 = _obj.GetComponent<Data_断肢主属性>();
                // The arm spawns at 30% of body height above the unit's vertical offset and falls
                // to the unit's current ground Y.
                _断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.3f);
                _断肢.Y落点 = transform.position.y;
                _断肢.尺寸 = Data_主属性.属性_尺寸;
                _断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * _断肢.尺寸, _断肢.尺寸, _断肢.尺寸);
            }
        }
        // The factor 0 leaves just the corpse value as the threshold; with the numbers above,
        // stage 2 starts at 90.
        if (Data_主属性.抗性_生命值_状态 == 1 && Data_主属性.抗性_生命值 <= (Data_主属性.抗性_生命值_上限 - Data_主属性.抗性_生命值_尸体) * 0f + Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(1, "hp2", true);
            // Zeroing armour health lets the armour branch below reach stage 4 in this same call.
            Data_主属性.抗性_防具_生命值 = 0;
            // Electric death is checked before ash death. Both spawn a replacement and destroy
            // this object, so the death animation never plays. Unity only destroys the object at
            // the end of the frame, so the rest of this method still runs.
            if (Data_主属性.抗性_电击死亡)
            {
                输出.输出_音效(音效_电击死亡[Random.Range(0, 音效_电击死亡.Count)]);
                GameObject _obj = GameObject.Instantiate(物体_电击死亡, transform.position + new Vector3(0,Data_主属性.判断_高度,0), Quaternion.identity);
                _obj.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                _obj.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else if (Data_主属性.抗性_灰烬死亡)
            {
                GameObject _obj = GameObject.Instantiate(物体_灰烬死亡, transform.position + new Vector3(0, Data_主属性.判断_高度, 0), Quaternion.identity);
                _obj.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                _obj.GetComponent<Data_灰烬动画主属性>().属性_落地Y = transform.position.y;
                Destroy(gameObject);
            }
            else if (Data_主属性.状态_初始化)
            {
                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                GameObject _obj = GameObject.Instantiate(物体_断肢_头部, transform.position, Quaternion.identity);
                Data_断肢主属性 _断肢 = _obj.GetComponent<Data_断肢主属性>();
                _断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.75f);
                _断肢.Y落点 = transform.position.y;
                _断肢.尺寸 = Data_主属性.属性_尺寸;
                _断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * _断肢.尺寸, _断肢.尺寸, _断肢.尺寸);
            }
        }
        // Below the corpse threshold, health drains each second by a quarter of the corpse value,
        // scaled by game speed. For example, a corpse value of 90 drains 22.5 per second and
        // reaches 0 in about 4 seconds.
        if (Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_尸体)
        {
            Data_主属性.抗性_生命值 -= (Data_主属性.抗性_生命值_尸体 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度) * 0.25f;
        }
        if (Data_主属性.抗性_生命值 <= 0f)
        {
            // Set on every frame while health is at or below 0; the state machine has no exit from
            // death.
            Data_主属性.动画_当前动画 = "death";
        }
        if (Data_主属性.抗性_防具!=null)
        {
            // Only these two armour names have stages; any other non-null name does nothing here.
            switch (Data_主属性.抗性_防具)
            {
                case "路障":
                    {
                        // Stages follow the fraction of armour health left: above 66% is stage 1,
                        // 33–66% is stage 2, above 0 up to 33% is stage 3, and 0 or less is stage
                        // 4. For a maximum of 370, the boundaries are 244.2 and 122.1. The !=
                        // checks make each stage's setup run only on entry.
                        if (Data_主属性.抗性_防具_生命值状态 !=1 &&Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限*0.66f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 1;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "lz1", true);
                            Data_主属性.状态_防具损坏修正 = 1f;
                            if (Data_铁制品 != null)
                            {
                                Data_铁制品.属性_铁制品图像 = 图像_防具1;
                            }
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 2;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "lz2", true);
                            Data_主属性.状态_防具损坏修正 = 0.5f;
                            if (Data_铁制品 != null)
                            {
                                Data_铁制品.属性_铁制品图像 = 图像_防具2;
                            }
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 > 0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 3;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "lz3", true);
                            Data_主属性.状态_防具损坏修正 = 0.25f;
                            if (Data_铁制品 != null)
                            {
                                Data_铁制品.属性_铁制品图像 = 图像_防具3;
                            }
                        }

                        // Stage 4 clears track 2 with the "null" animation. A falling armour piece
                        // spawns only after start-up and only while 掉落显示 is set.
                        if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 4;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true);
                            if (Data_主属性.状态_初始化 && Data_主属性.抗性_防具_掉落显示)
                            {
                                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                                GameObject _obj = GameObject.Instantiate(物体_断肢_防具, transform.position, Quaternion.identity);
                                Data_断肢主属性 _断肢 = _obj.GetComponent<Data_断肢主属性>();
                                _断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.9f);
                                _断肢.Y落点 = transform.position.y;
                                _断肢.尺寸 = Data_主属性.属性_尺寸;
                                _断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * _断肢.尺寸, _断肢.尺寸, _断肢.尺寸);
                            }
                        }

                    }
                    break;
                // Same staging as 路障 with the tt animations; on reaching stage 4 it also clears
                // 判断_标签_铁制品.
                case "铁桶":
                    {
                        if (Data_主属性.抗性_防具_生命值状态 != 1 && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.66f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 1;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "tt1", true);
                            Data_主属性.状态_防具损坏修正 = 1f;
                            if (Data_铁制品 != null)
                            {
                                Data_铁制品.属性_铁制品图像 = 图像_防具1;
                            }
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 2 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.66f && Data_主属性.抗性_防具_生命值 > Data_主属性.抗性_防具_生命值上限 * 0.33f)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 2;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "tt2", true);
                            Data_主属性.状态_防具损坏修正 = 0.5f;
                            if (Data_铁制品 != null)
                            {
                                Data_铁制品.属性_铁制品图像 = 图像_防具2;
                            }
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 3 && Data_主属性.抗性_防具_生命值 <= Data_主属性.抗性_防具_生命值上限 * 0.33f && Data_主属性.抗性_防具_生命值 >0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 3;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "tt3", true);
                            Data_主属性.状态_防具损坏修正 = 0.25f;
                            if (Data_铁制品 != null)
                            {
                                Data_铁制品.属性_铁制品图像 = 图像_防具3;
                            }
                        }
                        if (Data_主属性.抗性_防具_生命值状态 != 4 && Data_主属性.抗性_防具_生命值 <= 0)
                        {
                            Data_主属性.抗性_防具_生命值状态 = 4;
                            Data_主属性.判断_标签_铁制品 = false;
                            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "null", true);
                            if (Data_主属性.状态_初始化 && Data_主属性.抗性_防具_掉落显示)
                            {
                                输出.输出_音效(音效_断肢[Random.Range(0, 音效_断肢.Count)]);
                                GameObject _obj = GameObject.Instantiate(物体_断肢_防具, transform.position, Quaternion.identity);
                                Data_断肢主属性 _断肢 = _obj.GetComponent<Data_断肢主属性>();
                                _断肢.图像.transform.localPosition = new Vector2(0, Data_主属性.判断_高度 + Data_主属性.判断_身高 * 0.9f);
                                _断肢.Y落点 = transform.position.y;
                                _断肢.尺寸 = Data_主属性.属性_尺寸;
                                _断肢.图像.localScale = new Vector3(Data_主属性.移动_当前方向 * _断肢.尺寸, _断肢.尺寸, _断肢.尺寸);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        // These death-type flags only matter if they are set before the health update that crosses
        // into stage 2; they are cleared at the end of every health update.
        Data_主属性.抗性_电击死亡 = false;
        Data_主属性.抗性_灰烬死亡 = false;
    }
    public void 更新_状态更新()
    {
        if (Data_主属性.动画_当前动画 == "walk"
            || Data_主属性.动画_当前动画 == "idle"
            || Data_主属性.动画_当前动画 == "attack")
        {
            // Facing follows the forward direction only in walk, idle and attack. During hit,
            // bhit, stun or death, the direction set by knockback stays.
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }
        if (Data_主属性.状态_晕厥 <= 0)
        {
            // The attack cooldown charges only while the unit is not stunned. It is scaled by the
            // global and attack animation speeds and by game speed.
            if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
            {
                Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            }
        }
        if (Data_主属性.判断_当前目标 != null)
        {
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        // Stun overrides any animation except death and the two hit reactions; once stun ends,
        // only "yj" is reset to idle.
        if(Data_主属性.状态_晕厥 > 0)
        {
            if(Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_当前动画 = "yj";
            }
        }
        else
        {
            if(Data_主属性.动画_当前动画 == "yj")
            {
                Data_主属性.动画_当前动画 = "idle";
            }
        }

        // Speed is reset every frame, so only the walk branch leaves a non-zero value.
        Data_主属性.移动_当前速度 = 0;
        switch (Data_主属性.动画_当前动画)
        {
            case "idle":
                if(Data_主属性.判断_当前目标 != null)
                {
                    if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
                    {
                        Data_主属性.动画_当前动画 = "attack";
                        // Resetting the cooldown to a small random value keeps attackers out of
                        // step with each other. Clearing 播放动画 makes the animation step restart the
                        // clip.
                        Data_主属性.攻击_间隔 = Random.Range(-0.1f,0.1f);
                        Data_主属性.动画_播放动画 = "";
                    }
                }
                else
                {
                    if(Data_主属性.判断_当前目标 == null)
                    {
                        Data_主属性.动画_当前动画 = "walk";
                        Data_主属性.动画_播放动画 = "";
                    }
                    
                }
                break;
            case "walk":
                if (Data_主属性.判断_当前目标 != null)
                {
                    Data_主属性.动画_当前动画 = "idle";
                    Data_主属性.动画_播放动画 = "";
                }
                else
                {
                    // For example, a move speed of 1, size 1.2 and both animation factors at 1
                    // give a speed of 1.2.
                    Data_主属性.移动_当前速度 = Data_主属性.移动_移动速度 * Data_主属性.属性_尺寸 * Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画;
                    transform.Translate(new Vector3(Data_主属性.移动_前进方向, 0, 0) * Data_主属性.移动_当前速度 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
                }
                break;
            case "attack":
                // An attack already in progress is cancelled to idle as soon as attacking is
                // blocked.
                if(Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_当前动画 = "idle";
                    Data_主属性.动画_播放动画 = "";
                }
                break;
            case "death":

                break;
            default:
                break;
        }
    }
    public void 更新_动画更新()
    {
        // The sign of 移动_当前方向 mirrors the unit horizontally, while 属性_尺寸 scales it evenly.
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);
        // A new track-0 clip is set only when the requested animation differs from the one
        // playing. Setting 播放动画 to "" elsewhere forces a restart of the same animation.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
            int _随机 = 0;
            switch (Data_主属性.动画_播放动画)
            {
                case "walk":
                    // The int Random.Range excludes its maximum, so walk picks walk0, walk1 or
                    // walk2. The Range(0, 1) calls always give 0, for example "attack0".
                    _随机 = Random.Range(0,3);
                    break;
                case "attack":
                    _随机 = Random.Range(0, 1);
                    break;
                case "death":
                    _随机 = Random.Range(0, 1);
                    break;
                case "bhit":
                    _随机 = Random.Range(0, 1);
                    break;
                case "hit":
                    _随机 = Random.Range(0, 1);
                    break;

                default:
                    break;
            }

            // Only idle, walk and stun loop; the others play once and rely on their END events to
            // return to idle.
            bool _重复 = false;
            if (
                Data_主属性.动画_播放动画 == "idle"
                || Data_主属性.动画_播放动画 == "walk"
                || Data_主属性.动画_播放动画 == "yj")
            {
                _重复 = true;
            }
            var _动画 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + _随机.ToString(), _重复);
            if(Data_主属性.动画_播放动画 == "hit"|| Data_主属性.动画_播放动画 == "bhit"|| Data_主属性.动画_播放动画 == "yj")
            {
                // A short mix makes hit reactions and stun snap in quickly.
                _动画.MixDuration = 0.05f;
            }

        }
        // TimeScale is recomputed every frame with a new random factor, so playback speed jitters.
        // Walk and attack run faster on average, and attack uses the attack multiplier instead of
        // the movement one.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;
            case "walk":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.1f, 1.5f);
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
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1f, 1.4f);
                break;

            default:
                break;
        }
    }
    public void 更新_层更新()
    {
        // Lower units draw in front: y = -1.25 gives order 125 and y = 0.5 gives -50. The int cast
        // truncates toward zero.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -1 * 100);
    }
    public void 更新_目标集判断()
    {
        // Row 0 means the unit is in no row, so no scan is made.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> _目标集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            for (int i = 0; i < _目标集.Count; i++)
            {
                if (_目标集[i] != null)
                {
                    // Every candidate that passes overwrites the target. Because the check rejects
                    // anyone not strictly nearer than the current target, the loop ends on the
                    // nearest one.
                    if (判断_目标判断(_目标集[i]))
                    {
                        Data_主属性.判断_当前目标 = _目标集[i];
                    }
                }
            }
        }
    }
    bool 判断_目标判断(Data_单位主属性 data)
    {
        if (data.抗性_生命值 <= 0)
        {
            return false;
        }
        if (Data_主属性.判断_阵营 == data.判断_阵营)
        {
            return false;
        }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战)
        {
            return false;
        }
        // Only ground, low-air and low collision types can be targeted.
        if (data.判断_碰撞类型 != 单位_碰撞类型.地面  && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }
        // Rejects targets behind the unit. Facing right, a target is behind if its right edge (x
        // plus its unscaled collision range) is left of this unit.
        if (Data_主属性.移动_当前方向 > 0)
        {
            if (data.transform.position.x + data.判断_碰撞范围 < transform.position.x)
            {
                return false;
            }
        }
        else
        {
            if (data.transform.position.x - data.判断_碰撞范围 > transform.position.x)
            {
                return false;
            }
        }
        // The edge gap is centre distance minus the target's scaled collision range, and it must
        // not exceed attack range times own size. For example, distance 1.5 with radius 0.5 and
        // size 1 gives 1.0, which is rejected for an attack range of 0.8.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸)
        {
            return false;
        }
        if (data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }
        if (Data_主属性.判断_当前目标 != null)
        {
            if (data != Data_主属性.判断_当前目标)
            {
                // A new candidate must be strictly nearer by edge gap than the current target; on
                // a tie the current target is kept.
                if (Mathf.Abs(transform.position.x - data.transform.position.x) - (data.判断_碰撞范围 * data.属性_尺寸) >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - (Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
                {
                    return false;
                }
            }
        }

            return true;
    }
    void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        // Dispatches on the event's String payload, not on the event name.
        switch (E.String)
        {
            case "DEATH_END":
                {
                    Destroy(gameObject);
                }
                break;
            case "DEATH_SOUND":
                {
                    输出.输出_音效(音效_倒地[Random.Range(0, 音效_倒地.Count)]);
                }
                break;
            case "HIT_END":
                {
                    // Returning to idle lets the state machine choose to attack or walk on the
                    // next frame.
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "ATTACK_END":
                {
                    Data_主属性.动画_当前动画 = "idle";
                }
                break;
            case "ATTACK":
                {
                    // A unit at or below the corpse threshold no longer deals damage, even if its
                    // attack animation fires.
                    if(Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_尸体)
                    {
                        if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) Data_主属性.判断_当前目标 = null;
                        // The target is checked again and the row rescanned at the exact hit
                        // frame, so damage lands on whatever is in range now.
                        更新_目标集判断();
                        if(Data_主属性.判断_当前目标 != null)
                        {
                            // One random factor scales both force and knockback, while the damage
                            // value itself has no random factor.
                            float _modifier = Random.Range(0.75f, 1.25f);
                            输出.输出_伤害(Data_主属性.判断_当前目标.gameObject,gameObject,(Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) *Data_主属性.状态_修正_攻击伤害 , Data_主属性.攻击_力度 * _modifier, Data_主属性.攻击_击退 * _modifier,Data_主属性.移动_当前方向,伤害_属性类型.物理 , 伤害_弹药类型.近战,(Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例,Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);
                            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
                        }
                    }            
                }
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Zeroing armour health sends the armour to stage 4 on the next health update, and clearing
    /// 掉落显示 stops the piece from falling there.
    /// </summary>
    public void 事件响应_吸取铁制品()
    {
        Data_主属性.判断_标签_铁制品 = false;
        Data_主属性.抗性_防具_掉落显示 = false;
        Data_主属性.抗性_防具_生命值 = 0f;
    }
    public void 事件响应_伤害(object[] A)
    {
        // A[0] is never read here. Each cast unboxes, so the array must hold exactly a GameObject,
        // four floats and the two enums at indices 1–7.
        GameObject _来源 = (GameObject)A[1];
        float _伤害 = (float)A[2];
        float _力度 = (float)A[3];
        float _击退 = (float)A[4];
        float _击退方向 = (float)A[5];
        伤害_属性类型 _属性类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 _弹药类型 = (伤害_弹药类型)A[7];
        float _防具力度 = 0;
        // While the armour has health, its force resistance adds to the stagger thresholds;
        // physical or shot hits also play an armour sound if one is set.
        if(Data_主属性.抗性_防具_生命值>0)
        {
            _防具力度 = Data_主属性.抗性_防具_力度;
            if(_属性类型 == 伤害_属性类型.物理||_弹药类型 == 伤害_弹药类型.射击)
            {
                if(音效_防具.Count > 0)
                {
                    输出.输出_音效(音效_防具[Random.Range(0, 音效_防具.Count)]);
                }

            }
        }

        Data_主属性.抗性_累计力度 += _力度;
        // Two thresholds apply. Force built above twice the resistance gives a 4× knockback and
        // bhit; above once the resistance it gives 2× and hit. For example, with resistance 10 and
        // armour 5, the limits are 30 and 15. Reaching 35 triggers bhit and resets to 0, so the
        // hit check below doesn't fire.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + _防具力度) * 2)
        {
            输出.输出_击退(gameObject,_击退 * 4,_击退方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if(Data_主属性.抗性_生命值>0)
            {
                // Living units turn to face the hit, opposite to the knockback direction.
                Data_主属性.移动_当前方向 = -_击退方向;
            }

            Data_主属性.抗性_累计力度 = 0;
        }
        if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + _防具力度)
        {
            // A hit never replaces a bhit that is already running.
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                输出.输出_击退(gameObject,_击退 *2, _击退方向);
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";
                if (Data_主属性.抗性_生命值 > 0)
                {
                    Data_主属性.移动_当前方向 = -_击退方向;
                }

                Data_主属性.抗性_累计力度 = 0;
            }

        }
    }

}
