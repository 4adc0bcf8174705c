/*
 * Runs one melee unit on the shared Data_主属性 record. Each frame, Update runs the health, state,
 * animation and sorting steps in that order, while a repeating timer rescans the unit's row for
 * the nearest valid enemy and counts the enemies in reach. The state step starts an attack once a
 * target is held and the attack timer is full. The DragonBones frameEvent handler deals the damage
 * on the ATTACK frame and returns the unit to stand on each *_END frame. A blow that leaves the
 * target at or below its corpse threshold launches it, zeroes its health and plays the spell clip,
 * and 事件响应_伤害 turns incoming force into hit or bhit reactions.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_拳击白菜 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();
    public List<AudioClip> 音效_上勾拳= new List<AudioClip>();

    private void Start()
    {
        Manager_游戏管理器 Manager = Manager_游戏管理器.GetManager;
        if (Manager != null)
        {
            // Each new unit starts its repeating scan at the manager's current offset, then
            // advances that shared offset by one frame's time and wraps it to 0 past the limit, so
            // units spawned in a row scan on staggered frames instead of all at once.
            InvokeRepeating("更新_目标集判断", Manager.检测单位_时间点, Manager.检测单位_时间间隔);

            Manager.检测单位_时间点 += Time.deltaTime;
            if (Manager.检测单位_时间点 > Manager.检测单位_时间上限)
            {
                Manager.检测单位_时间点 = 0;
            }
        }

        // A fresh unit outside sandbox mode plays its entry clip redy first, and REDY_END later
        // moves it to stand; units already initialised or placed in sandbox start at stand.
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "stand";
        }

        // Damage and the return to stand are driven by clip frame events, so this listener has to
        // be attached before any clip reaches those frames.
        Data_主属性.Data_Arm.AddEventListener("frameEvent", 响应_事件响应);

        // One immediate update applies the chosen clip and facing before the first rendered frame;
        // 状态_初始化 is set only afterwards, so the check above sees the old value.
        Update();

        Data_主属性.状态_初始化 = true;
    }

    private void Update()
    {
        更新_生命值更新();
        更新_状态更新();

        更新_动画更新();
        更新_层更新();
    }

    public void 更新_生命值更新()
    {
        // Health at or below 0 forces death every frame, overriding other states; the clip's DEATH
        // frame event then destroys the object.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            Data_主属性.动画_当前动画 = "death";
        }
    }

    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
        }

        // The attack timer fills in scaled game time: with all multipliers at 1 and a cap of 2, it
        // is full two seconds after the ATTACK event resets it to 0, and it may pass the cap by
        // one frame's step.
        if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
        {
            Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * 游戏速度;
        }

        // A held target is re-checked every frame with the scan's rules, so a target that died,
        // left reach or changed row is dropped.
        if (Data_主属性.判断_当前目标 != null)
        {
            if (!判断_目标判断(Data_主属性.判断_当前目标))
            {
                Data_主属性.判断_当前目标 = null;
            }
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "stand":
                // Clearing 动画_播放动画 makes the animation step restart the attack clip; facing is set
                // here from the target's x because the animation step leaves facing alone while
                // attacking.
                if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "attack";
                    if (Data_主属性.判断_当前目标.transform.position.x > transform.position.x)
                    {
                        Data_主属性.transform.localScale = new Vector3(1 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                        Data_主属性.移动_当前方向 = 1;
                    }
                    else
                    {
                        Data_主属性.transform.localScale = new Vector3(-1 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
                        Data_主属性.移动_当前方向 = -1;
                    }
                }
                break;

            case "attack":
                // A unit that becomes unable to attack mid-swing drops back to stand.
                if (Data_主属性.状态_无法攻击)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "stand";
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
        // While attacking or casting, the facing set toward the target is kept; otherwise the sign
        // of the x scale follows 移动_当前方向.
        if (Data_主属性.动画_当前动画 != "attack" && Data_主属性.动画_当前动画 != "spell")
        {
            if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
            {
                Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
            }

            Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        }
        Data_主属性.Data_Arm.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // Stun shows yj unless death or a hit reaction is playing, and once 状态_晕厥 falls to 0 a
        // stunned unit returns to stand.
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
                Data_主属性.动画_当前动画 = "stand";
            }
        }

        // A clip starts only when the wanted state differs from the one playing, so writing an
        // empty 动画_播放动画 elsewhere restarts the same clip; the clip name is the state plus the
        // Variation number, e.g. death0.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int Variation = 0;
            if(Data_主属性.动画_播放动画 == "death")
            {
                Variation = Random.Range(0, 1); //部分怪物有变化
            }

            Data_主属性.Data_Arm.animation.FadeIn(Data_主属性.动画_播放动画 + Variation.ToString(), -1, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }

        // Speed is set every frame: stand, redy, hit, bhit, yj and death use 状态_移动动画 with a
        // 0.8–1.2 jitter, while attack and spell use 状态_攻击动画 with a 0.95–1.05 jitter, all times
        // game speed.
        switch (Data_主属性.动画_播放动画)
        {
            case "stand":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "redy":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "hit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "bhit":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "yj":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "death":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "attack":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.95f, 1.05f);
                break;

            case "spell":
                Data_主属性.Data_Arm.animation.timeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.95f, 1.05f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Sorting order is the negated y times 100, so units lower on screen draw in front: y =
        // 1.5 gives -150 and y = -2 gives 200.
        Data_主属性.Data_Arm.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    public void 更新_目标集判断()
    {
        // Row 0 skips the scan, leaving the held target and the buff count unchanged.
        if (Data_主属性.判断_行 != 0)
        {
            List<Data_单位主属性> 单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
            int 状态_Buff_拳击白菜_Temp = 0;

            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i] != null)
                {
                    // 判断_目标判断 rejects any unit not strictly nearer than the held target, so each
                    // accepted unit replaces the last one and the loop ends holding the nearest
                    // valid enemy by edge distance.
                    if (判断_目标判断(单位集[i]))
                    {
                        Data_主属性.判断_当前目标 = 单位集[i];
                    }
                    // The buff counts enemies in reach, capped at 6, then removes one: 4 in reach
                    // gives 3, 7 gives 5 and none gives 0.
                    if (判断_目标判断_范围内(单位集[i]) && 状态_Buff_拳击白菜_Temp < 6)
                    {
                        状态_Buff_拳击白菜_Temp += 1;
                    }
                }
            }
            if(状态_Buff_拳击白菜_Temp > 0)
            {
                状态_Buff_拳击白菜_Temp -= 1;
            }
            Data_主属性.状态_Buff_拳击白菜 = 状态_Buff_拳击白菜_Temp;
        }
    }

    private bool 判断_目标判断(Data_单位主属性 data)
    {
        // A unit at or below its corpse threshold is no longer a target, even if its health is
        // still above 0.
        if (data.抗性_生命值 <= data.抗性_生命值_尸体)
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

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

        // Reach is measured to the target's edge, as |dx| minus its collision radius times its
        // size, against attack range times this unit's size: dx 3 with radius 0.5 and size 2 gives
        // 2, beyond a range of 1.5 at size 1.
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        // While a target is held, another unit passes only if its edge distance is strictly
        // smaller, so ties keep the held target.
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标 && Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Uses the same filters as 判断_目标判断, except that health must be above 0 instead of above the
    /// corpse threshold and there is no nearest-target test, so every enemy in reach counts.
    /// </summary>
    private bool 判断_目标判断_范围内(Data_单位主属性 data)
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

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮)
        {
            return false;
        }

        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        return true;
    }

    private void 响应_事件响应(string type, DragonBones.EventObject obj)
    {
        switch (obj.name)
        {
            case "DEATH":
                Destroy(gameObject);
                break;

            // Each *_END event returns the unit to stand with 动画_播放动画 cleared, so the stand clip
            // restarts.
            case "REDY_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;

            case "HIT_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;

            case "ATTACK_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;

            case "SPELL_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "stand";
                break;

            case "ATTACK":
                // The cool-down restarts on the hit frame, and the target is re-validated and the
                // row rescanned, so the blow lands on the nearest valid enemy at this moment.
                Data_主属性.攻击_间隔 = 0f;

                if (Data_主属性.判断_当前目标 != null && 判断_目标判断(Data_主属性.判断_当前目标) == false) Data_主属性.判断_当前目标 = null;
                更新_目标集判断();

                if (Data_主属性.判断_当前目标 != null)
                {
                    float 击退倍率 = 1f;
                    // Targets closer than 2 units on x take three times the knockback.
                    if(Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) < 2f)
                    {
                        击退倍率 = 3f;
                    }

                    // One roll scales both force and knockback by 0.75–1.25, while the damage
                    // value is not rolled.
                    float 攻击浮动 = Random.Range(0.75f, 1.25f);

                    输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 攻击浮动, Data_主属性.攻击_击退 * 攻击浮动 * 击退倍率, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);

                    // When this blow leaves the target at its corpse threshold or below, a
                    // zero-damage hit pushes it with ten times its own knockback resistance and
                    // its health is zeroed. The unit then switches to spell with the uppercut
                    // sound; any other blow plays an attack sound.
                    if (Data_主属性.判断_当前目标.抗性_生命值 <= Data_主属性.判断_当前目标.抗性_生命值_尸体)
                    {
                        输出.输出_伤害(Data_主属性.判断_当前目标.gameObject, gameObject, 0, Data_主属性.攻击_力度 * 攻击浮动, Data_主属性.判断_当前目标.抗性_击退 * 10, Data_主属性.移动_当前方向, 伤害_属性类型.物理, 伤害_弹药类型.近战, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);

                        Data_主属性.判断_当前目标.抗性_生命值 = 0;

                        Data_主属性.动画_当前动画 = "spell";

                        if (音效_上勾拳.Count > 0)
                        {
                            输出.输出_音效(音效_上勾拳[Random.Range(0, 音效_上勾拳.Count)]);
                        }
                    }
                    else
                    {
                        if (音效_攻击.Count > 0)
                        {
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
    /// Reads entries 1 to 7 of A through direct unboxing casts, so each of those slots must hold
    /// exactly the cast type or the cast throws.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];
        float 力度 = (float)A[3];
        float 击退 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 伤害类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];

        // Armour with health left subtracts its force rating first: force 10 with armour force 3
        // becomes 7, which beats a resistance of 3 and also its double of 6, so the unit ends in
        // bhit.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            力度 -= Data_主属性.抗性_防具_力度;
        }

        // Force above resistance makes a hit; above twice resistance it overrides to bhit. Both
        // turn living units to face away from the push direction.
        if (力度 > Data_主属性.抗性_力度)
        {
            if (Data_主属性.动画_当前动画 != "bhit")
            {
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "hit";

                if (Data_主属性.抗性_生命值 > 0)
                {
                    Data_主属性.移动_当前方向 = -方向;
                }
            }
        }
        if (力度 > Data_主属性.抗性_力度 * 2f)
        {
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";

            if (Data_主属性.抗性_生命值 > 0)
            {
                Data_主属性.移动_当前方向 = -方向;
            }
        }
    }
}
