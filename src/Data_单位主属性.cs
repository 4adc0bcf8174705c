/*
 * Holds a unit's base stats, gear and timed effects, and each frame rebuilds its derived 状态_
 * values from them before tinting its Spine skeleton. Update runs 更新_状态更新 and then 更新_颜色更新, so the
 * tint reflects the four color slots filled in the same frame. Timed effects count down by frame
 * time scaled by the manager's game speed, and two one-second counters drive per-second damage and
 * healing. Incoming hits arrive through 事件响应_伤害, which splits damage between gear health and body
 * health using the armor values from the latest state update. 事件响应_击退 and 事件响应_治疗 handle
 * knockback-only and healing events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;
using UnityEngine.UI;

public class Data_单位主属性 : MonoBehaviour
{

    /// <summary>
    /// Registers the unit in the manager's total unit set, then passes itself and its 判断_阵营 to
    /// 输出_阵营_单位. A Collider2D on the same object is required, and it is switched off and on once.
    /// </summary>
    void Start()
    {
        Manager_游戏管理器.GetManager.Obj总单位集.Add(this);
        输出.输出_阵营_单位(this, 判断_阵营);

        GetComponent<Collider2D>().enabled = false;
        GetComponent<Collider2D>().enabled = true;
    }

    void Update()
    {
        // Order matters: the state update resets and refills 颜色_显示颜色, which the color update then
        // blends.
        更新_状态更新();
        更新_颜色更新();
    }

    /// <summary>
    /// Starts from the base 属性_ and 抗性_ values on every call, so bonuses from gear and effects
    /// never stack across frames, and values written to these fields elsewhere are replaced on the
    /// next call. Later effects act on values that earlier ones changed: herbicide halves armor
    /// already raised by gear, and deep freeze then subtracts 25 from the halved value.
    /// </summary>
    public void 更新_状态更新()
    {
        状态_成长速度 = 1;
        状态_全局动画 = 属性_全局动画;
        状态_攻击动画 = 属性_攻击动画;
        状态_移动动画 = 属性_移动动画;
        状态_无法击退 = 属性_无法击退;
        状态_护甲 = 抗性_护甲;
        // Gear armor scales with 状态_防具损坏修正, e.g. 30 gear armor at 0.5 gives 15.
        状态_防具护甲 = 抗性_防具_护甲 * 状态_防具损坏修正;

        状态_修正_攻击伤害 = 1;
        状态_修正_破甲比例 = 1;
        状态_修正_防具穿透 = 1;

        状态_附加_破甲比例 = 0;
        状态_附加_攻击伤害 = 0;

        状态_修正_伤害抗性 = 属性_伤害抗性;
        状态_抗性_伤害_毒素 = 抗性_伤害_毒素;

        状态_DE_脆弱 = 0;

        // Level scaling: at level 4, damage dealt is ×1.3 and damage taken is ×0.7 of the base
        // resistance copied above.
        状态_修正_攻击伤害 = 1f + 0.075f * 经验_等级;
        状态_修正_伤害抗性 = 属性_伤害抗性 * (1f - 0.075f * 经验_等级);

        // At level 4 attack animation speed gains 0.3, so a base of 1 becomes 1.3. This addition
        // replaces the plain copy made above.
        状态_攻击动画 = 属性_攻击动画 + 0.075f * 经验_等级;

        // The four tint slots are reset to white. The effects below recolor slot 0 (hurt, giant
        // rage), slots 1 and 2 (freeze), slot 2 (herbicide) and slot 3 (flag).
        颜色_显示透明度 = 1f;
        颜色_显示颜色[0] = new Color(1f, 1f, 1f, 1f);
        颜色_显示颜色[1] = new Color(1f, 1f, 1f, 1f);
        颜色_显示颜色[2] = new Color(1f, 1f, 1f, 1f);
        颜色_显示颜色[3] = new Color(1f, 1f, 1f, 1f);

        // The leaf mark adds 0.1 to the damage multiplier and 0.1 to 状态_附加_破甲比例. The extra 10
        // armor applies only to units that also have 标签_绿叶.
        if (装备_绿叶印记)
        {
            状态_修正_攻击伤害 = 状态_修正_攻击伤害 + 0.1f;
            状态_附加_破甲比例 = 状态_附加_破甲比例 + 0.1f;

            if (标签_绿叶)
            {
                状态_护甲 = 状态_护甲 + 10f;
            }
        }

        if (装备_坚果壳)
        {
            状态_护甲 = 状态_护甲 + 20f;
        }

        if (装备_锯齿叶)
        {
            状态_附加_攻击伤害 = 状态_附加_攻击伤害 + 25f;
        }

        // Both counters accumulate game-speed-scaled time and are reset only at the end of this
        // method once they reach 1. That way every per-second effect below sees the same tick in
        // the same frame; moving the resets earlier would make later effects miss it.
        状态_中毒计时 = 状态_中毒计时 + Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        状态_治疗计时 = 状态_治疗计时 + Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        // Each timed effect here counts down by scaled frame time while it is positive and may end
        // slightly below zero. While active it changes the values rebuilt above.
        if (状态_受伤 > 0f)
        {
            颜色_显示颜色[0] = new Color(1f, 0f, 0f);
            状态_受伤 = 状态_受伤 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        if (状态_旗帜 > 0f)
        {
            颜色_显示颜色[3] = new Color(1f, 0f, 0f);
            状态_旗帜 = 状态_旗帜 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_移动动画 = 状态_移动动画 + 0.4f;
        }

        if (状态_巨人狂暴 > 0f)
        {
            颜色_显示颜色[0] = new Color(1f, 0f, 0f);
            状态_巨人狂暴 = 状态_巨人狂暴 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_全局动画 = 状态_全局动画 + 2f;
        }

        if (状态_晕厥 > 0f)
        {
            状态_晕厥 = 状态_晕厥 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        }

        // 状态_Buff_繁花守卫 and 状态_Buff_拳击白菜 are not counted down in this class. Their strength scales
        // with the stored value, e.g. a 繁花守卫 value of 3 adds 0.3 to the damage multiplier.
        if (状态_Buff_繁花守卫 > 0f)
        {
            状态_修正_攻击伤害 = 状态_修正_攻击伤害 + 0.1f * 状态_Buff_繁花守卫;
        }

        if (状态_Buff_玉米投手黄油 > 0f)
        {
            状态_Buff_玉米投手黄油 = 状态_Buff_玉米投手黄油 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            // Setting global animation to 0 cancels any speed bonuses applied before it, and the
            // freeze multiplier below leaves it at 0.
            状态_全局动画 = 0f;
        }

        if (状态_Buff_拳击白菜 > 0f)
        {
            // A stored value of 2 multiplies attack animation by 1.2.
            状态_攻击动画 = 状态_攻击动画 * (1f + 状态_Buff_拳击白菜 * 0.1f);
        }

        if(状态_Buff_绿化带 > 0)
        {
            状态_Buff_绿化带 = 状态_Buff_绿化带 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_修正_攻击伤害 = 状态_修正_攻击伤害 + 0.2f;
        }

        if (状态_鬼针草流血 > 0f)
        {
            状态_鬼针草流血 = 状态_鬼针草流血 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

            // Bleed ticks share 状态_中毒计时 and deal a flat 10 health per second. They bypass armor
            // and resistance, and health is not floored at 0 here.
            if(状态_中毒计时 >= 1f)
            {
                float 临时伤害 = 10f;

                抗性_生命值 -= 临时伤害;

                if (PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
                {
                    GameObject 伤害文字 = Instantiate(Resources.Load<GameObject>("Obj_伤害文字"), transform.position + new Vector3(UnityEngine.Random.Range(-(判断_碰撞范围), 判断_碰撞范围), UnityEngine.Random.Range(0, 判断_身高), 0), Quaternion.identity);
                    伤害文字.GetComponent<Data_伤害文字>().属性_伤害值 = 临时伤害;
                    伤害文字.GetComponent<Data_伤害文字>().属性_颜色 = new Color(1f, 0.6f, 1f);
                }
            }
        }

        if (状态_中毒_除草剂 > 0)
        {
            // A green component of 3 pulls the averaged tint strongly toward green.
            颜色_显示颜色[2] = new Color(0f, 3f, 0f);
            状态_受伤 = 状态_受伤 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_中毒_除草剂 = 状态_中毒_除草剂 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

            // Halving happens after the gear bonuses, e.g. base armor 20 plus 坚果壳 20 drops to 20.
            状态_修正_攻击伤害 = 状态_修正_攻击伤害 * 0.5f;
            状态_防具护甲 = 状态_防具护甲 * 0.5f;
            状态_护甲 = 状态_护甲 * 0.5f;

            if (状态_中毒计时 >= 1f)
            {
                // Herbicide ticks scale with the copied 抗性_伤害_毒素, e.g. 0.5 gives 10 per second. As
                // with bleed, armor is ignored.
                float 临时伤害 = 20f * 状态_抗性_伤害_毒素;

                抗性_生命值 -= 临时伤害;

                if (PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
                {
                    GameObject 伤害文字 = Instantiate(Resources.Load<GameObject>("Obj_伤害文字"), transform.position + new Vector3(UnityEngine.Random.Range(-(判断_碰撞范围), 判断_碰撞范围), UnityEngine.Random.Range(0, 判断_身高), 0), Quaternion.identity);
                    伤害文字.GetComponent<Data_伤害文字>().属性_伤害值 = 临时伤害;
                    伤害文字.GetComponent<Data_伤害文字>().属性_颜色 = new Color(1f, 0.6f, 1f);
                }
            }
        }

        if (状态_冰冻 > 0)
        {
            颜色_显示颜色[1] = new Color(0f, 0f, 1f);
            颜色_显示颜色[2] = new Color(0f, 0f, 1f);
            状态_冰冻 = 状态_冰冻 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            // A global speed of 3 during giant rage (1 + 2) becomes 1.8.
            状态_全局动画 = 状态_全局动画 * 0.6f;
        }

        if (状态_寒冰豌豆_脆弱冰冻 > 0)
        {
            状态_寒冰豌豆_脆弱冰冻 = 状态_寒冰豌豆_脆弱冰冻 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            // 事件响应_伤害 subtracts 状态_DE_脆弱 from armor, so 10 here acts as −10 armor. It can push
            // effective armor below zero, which raises damage.
            状态_DE_脆弱 = 状态_DE_脆弱 + 10;
        }

        if (状态_深度冰冻 > 0)
        {
            状态_深度冰冻 = 状态_深度冰冻 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            // Deep freeze removes 25 from both armor values, floored at 0, after herbicide's
            // halving.
            状态_护甲 = 状态_护甲 - 25f;
            if (状态_护甲 < 0f)
            {
                状态_护甲 = 0f;
            }

            状态_防具护甲 -= 25f;
            if (状态_防具护甲 < 0f)
            {
                状态_防具护甲 = 0f;
            }
        }

        if (状态_水壶 > 0)
        {
            状态_水壶 = 状态_水壶 - Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
            状态_成长速度 = 状态_成长速度 * 2f;
            if (状态_治疗计时 >= 1f)
            {
                // While the watering effect lasts, it heals 15 through 输出_治疗 once per tick of the
                // healing counter, and growth speed doubles.
                输出.输出_治疗(gameObject, null, 15f);
            }
        }

        if(状态_中毒计时 >= 1f)
        {
            状态_中毒计时 = 0;
        }

        if (状态_治疗计时 >= 1f)
        {
            状态_治疗计时 = 0f;
        }

        // 移动_击退 is a velocity along world x, and the Lerp then decays it. At 60 fps and speed 1
        // the factor is about 0.17, keeping about 83% per frame. A factor of 1 or more sets it
        // straight to 0, since Mathf.Lerp clamps t.
        transform.Translate(new Vector3(1f, 0f, 0f) * 移动_击退 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        移动_击退 = Mathf.Lerp(移动_击退, 0f, Time.deltaTime * 10f * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
    }

    public void 更新_颜色更新()
    {
        // Tinting needs a Spine skeleton; units with only the DragonBones armature are not tinted
        // here.
        if(Data_Ske != null)
        {
            // The nested half-way lerps give the plain mean of the four slots, e.g. slot 0 red and
            // the rest white yield (1, 0.75, 0.75).
            Color 颜色 = Color.Lerp(Color.Lerp(颜色_显示颜色[0], 颜色_显示颜色[1], 0.5f), Color.Lerp(颜色_显示颜色[2], 颜色_显示颜色[3], 0.5f), 0.5f);
            // Smoothing uses unscaled frame time, so the fade speed does not follow game speed.
            // Alpha is set after smoothing, so transparency changes at once.
            颜色_当前颜色 = Color.Lerp(颜色_当前颜色, 颜色, Time.deltaTime * 10f);

            颜色_当前颜色.a = 颜色_显示透明度;

            Data_Ske.skeleton.SetColor(颜色_当前颜色);
        }
    }

    /// <summary>
    /// Args layout: [1] source object, [2] damage, [3] force, [4] knockback, [5] direction,
    /// [6] damage kind, [7] ammo kind, [8] minimum pass-through ratio, [9] shield
    /// penetration. Indices 0 and 3 are not read.
    /// </summary>
    public void 事件响应_伤害(object[] A)
    {
        // Each slot must hold exactly the boxed type cast here, e.g. a float, or the unboxing cast
        // throws.
        GameObject 来源对象 = (GameObject)A[1];
        float 伤害值 = (float)A[2];
        float 击退值 = (float)A[4];
        float 方向 = (float)A[5];
        伤害_属性类型 伤害类型 = (伤害_属性类型)A[6];
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];
        float 破甲比例 = (float)A[8];//穿刺的比例
        float 防具穿透比例 = (float)A[9];

        // The armor-pierce ratio is clamped to 0.1–1, so at least 10% of each share survives
        // armor.
        if(破甲比例 < 0.1f)
        {
            破甲比例 = 0.1f;
        }

        if(破甲比例 > 1f)
        {
            破甲比例 = 1f;
        }

        // Incoming damage is multiplied by 状态_修正_伤害抗性, e.g. 100 becomes 70 at level 4 with base
        // resistance 1.
        伤害值 = 伤害值 * 状态_修正_伤害抗性;

        // These per-unit rules can drop the hit entirely by returning, which also skips knockback,
        // the damage text and 输出_状态.
        switch (属性_名字)
        {

            case "剑竹"://格挡///////////////////////////////////////////////
                // Applies to a direct physical hit from a source in front, on the side 移动_当前方向
                // faces. Such a hit is dropped unless the current animation is "gd" and 状态_剑竹格挡 is
                // false.
                if (抗性_生命值 > 0f && 来源对象 != null && 弹药类型 == 伤害_弹药类型.直接 && 伤害类型 == 伤害_属性类型.物理)
                {
                    bool 判断 = true;

                    if (移动_当前方向 > 0)
                    {
                        if (来源对象.transform.position.x < transform.position.x)
                        {
                            判断 = false;
                        }
                    }
                    else
                    {
                        if (来源对象.transform.position.x > transform.position.x)
                        {
                            判断 = false;
                        }
                    }

                    if (判断)
                    {
                        if (动画_当前动画 != "gd" || 状态_剑竹格挡)
                        {
                            return;
                        }
                    }
                }
                break;
            case "繁花守卫":
                // While the unit is alive, the whole hit is ignored once the 繁花守卫 skill interval
                // has reached its cap.
                if (抗性_生命值 > 0f)
                {
                    AI_繁花守卫 繁花守卫 = transform.GetComponent<AI_繁花守卫>();
                    if (繁花守卫.技能_间隔 >= 繁花守卫.技能_间隔上限)
                    {
                        return;
                    }
                }
                break;
        }

        // Knockback is divided by the unit's knockback resistance, plus the gear's while gear
        // health remains. Results below 1 are dropped, e.g. 30 against 2 + 1 gives 10.
        if (抗性_防具_生命值 > 0f)
        {
            击退值 = 击退值 / (抗性_击退 + 抗性_防具_击退);
        }
        else
        {
            击退值 = 击退值 / 抗性_击退;
        }

        if (击退值 < 1)
        {
            击退值 = 0f;
        }

        if (!属性_无法击退)
        {
            // Knockback is scaled by the direction and clamped to ±20.
            移动_击退 = 击退值 * 方向;

            if (移动_击退 > 20f)
            {
                移动_击退 = 20f;
            }

            if (移动_击退 < -20f)
            {
                移动_击退 = -20f;
            }
        }

        float 防具伤害 = 0;
        float 本体伤害 = 0;
        float 保底伤害 = 0;

        // These are the armor values computed by the most recent 更新_状态更新, not recomputed here.
        float 统一护甲 = 状态_护甲;
        float 统一防具护甲 = 状态_防具护甲;
        

        if (抗性_防具_生命值 > 0f)
        {
            // Gear that guards only the front is fully bypassed by thrown ammo, by a source unit
            // behind this unit, and by a bullet travelling in the x direction the unit faces.
            if(抗性_防具_前端保护 && 抗性_防具_头部保护 == false)
            {
                if(弹药类型 == 伤害_弹药类型.投掷)
                {
                    防具穿透比例 = 1;
                }
                else if (来源对象 != null)
                {
                    Data_单位主属性 来源单位 = 来源对象.GetComponent<Data_单位主属性>();
                    Data_子弹主属性 来源子弹 = 来源对象.GetComponent<Data_子弹主属性>();

                    if (移动_当前方向 > 0)
                    {

                        if (来源单位 != null && 来源单位.transform.position.x < transform.position.x)
                        {
                            防具穿透比例 = 1f;
                        }

                        if (来源子弹 != null && 来源子弹.移动_移动方向.x > 0f)
                        {
                            防具穿透比例 = 1f;
                        }

                    }
                    else
                    {

                        if (来源单位 != null && 来源单位.transform.position.x >= transform.position.x)
                        {
                            防具穿透比例 = 1f;
                        }

                        if (来源子弹 != null && 来源子弹.移动_移动方向.x < 0f)
                        {
                            防具穿透比例 = 1f;
                        }

                    }
                }

                

            }

            // The hit splits by 防具穿透比例, and the gear takes the rest, floored at that share times
            // the pierce ratio. For example, 100 at 0.2 penetration and 0.1 pierce gives gear 80
            // (floor 8) and body 20.
            防具伤害 = 伤害值 * (1 - 防具穿透比例);
            保底伤害 = 防具伤害 * 破甲比例;
            伤害值 = 伤害值 * 防具穿透比例;

            if (伤害类型 == 伤害_属性类型.物理)
            {
                // Physical damage loses the full gear armor minus 状态_DE_脆弱, while other kinds lose
                // half of it, e.g. 80 against gear armor 10 becomes 70.
                防具伤害 = 防具伤害 - (统一防具护甲 - 状态_DE_脆弱);
            }
            else
            {
                防具伤害 = 防具伤害 - (统一防具护甲 - 状态_DE_脆弱) * 0.5f;
            }

            if (防具伤害 < 保底伤害)
            {
                防具伤害 = 保底伤害;
            }

            // Damage beyond the remaining gear health spills to the body. For example, 70 against
            // 50 gear health moves 20 over, so the body share is 40 and the gear counts as taking
            // 50.
            if (防具伤害 >= 抗性_防具_生命值)
            {
                伤害值 = 伤害值 + (防具伤害 - 抗性_防具_生命值);
                防具伤害 = 抗性_防具_生命值;
                抗性_防具_生命值 = 0f;
            }
            else
            {
                抗性_防具_生命值 = 抗性_防具_生命值 - 防具伤害;
            }
        }

        if (伤害值 > 0f)
        {


            // The body share follows the same armor rule with its own floor, e.g. 40 against armor
            // 20 leaves 20, with a floor of 4. With no body share, 本体伤害 stays 0.
            保底伤害 = 伤害值 * 破甲比例;

            if (伤害类型 == 伤害_属性类型.物理)
            {
                本体伤害 = 伤害值 - (统一护甲 - 状态_DE_脆弱);
            }
            else
            {
                本体伤害 = 伤害值 - (统一护甲 - 状态_DE_脆弱) * 0.5f;
            }

            if (本体伤害 < 保底伤害)
            {
                本体伤害 = 保底伤害;
            }

        }

        // The number shown sums body and gear damage. Only the body part is subtracted below,
        // because gear health was already reduced.
        if (本体伤害 + 防具伤害 > 0 && PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
        {
            GameObject 伤害文字 = Instantiate(Resources.Load<GameObject>("Obj_伤害文字"), transform.position + new Vector3(UnityEngine.Random.Range(-(判断_碰撞范围), 判断_碰撞范围), UnityEngine.Random.Range(0, 判断_身高), 0), Quaternion.identity);
            伤害文字.GetComponent<Data_伤害文字>().属性_伤害值 = 本体伤害 + 防具伤害;
            伤害文字.GetComponent<Data_伤害文字>().属性_颜色 = new Color(1f, 0.6f , 0.6f);
        }

        // Health is floored at 0 here, unlike the per-second ticks. 输出_状态 then runs with "受伤" for
        // every hit that was not ignored, even one dealing 0.
        抗性_生命值 = 抗性_生命值 - 本体伤害;

        if (抗性_生命值 < 0)
        {
            抗性_生命值 = 0f;
        }

        输出.输出_状态(this, "受伤", 0.1f);
    }

    /// <summary>
    /// Knockback alone, with no damage. Args: [1] knockback, [2] direction. It uses the same
    /// resistance, threshold and ±20 clamp as the damage path.
    /// </summary>
    public void 事件响应_击退(object[] A)
    {
        float 击退值 = (float)A[1];
        float 方向 = (float)A[2];

        if (抗性_防具_生命值 > 0f)
        {
            击退值 = 击退值 / (抗性_击退 + 抗性_防具_击退);
        }
        else
        {
            击退值 = 击退值 / 抗性_击退;
        }

        if (击退值 < 1)
        {
            击退值 = 0f;
        }

        if (!属性_无法击退)
        {
            移动_击退 = 击退值 * 方向;

            if (移动_击退 > 20f)
            {
                移动_击退 = 20f;
            }

            if (移动_击退 < -20f)
            {
                移动_击退 = -20f;
            }
        }
    }

    public void 事件响应_治疗(object[] A)
    {
        // Healing is capped at the missing health, e.g. max 100 at 90 with 15 gives 10. At or
        // above max, nothing is healed or shown.
        float 治疗 = (float)A[2];

        if(抗性_生命值_上限 - 抗性_生命值 < 治疗)
        {
            治疗 = 抗性_生命值_上限 - 抗性_生命值;
        }

        if (治疗 > 0)
        {
            抗性_生命值 = 抗性_生命值 + 治疗;

            if (PlayerPrefs.GetInt("设置_显示伤害", 1) == 1)
            {
                GameObject 伤害文字 = Instantiate(Resources.Load<GameObject>("Obj_伤害文字"), transform.position + new Vector3(UnityEngine.Random.Range(-(判断_碰撞范围), 判断_碰撞范围), UnityEngine.Random.Range(0, 判断_身高), 0), Quaternion.identity);
                伤害文字.GetComponent<Data_伤害文字>().属性_伤害值 = 治疗;
                伤害文字.GetComponent<Data_伤害文字>().属性_颜色 = new Color(0.6f, 1f, 0.6f);
            }
        }
    }



    // 主要组件//
    [Header("组件")]

    public DragonBones.UnityArmatureComponent Data_Arm;//这个是类
    /// <summary>
    /// Target of the per-frame tint; when null, tinting is skipped.
    /// </summary>
    public Spine.Unity.SkeletonAnimation Data_Ske;//这个是类


    [Header("经验")]
    public float 经验_经验值;
    /// <summary>
    /// Each level adds 0.075 to outgoing damage and attack animation and removes 7.5% of incoming
    /// damage.
    /// </summary>
    public float 经验_等级;
    public float 经验_经验获取;

    [Header("部件")]

    public float 部件_击飞X;
    public float 部件_击飞Y;


    // 主要数据//
    [Header("抗性")]

    public int 抗性_生命值_状态;
    public float 抗性_生命值_尸体;
    public float 抗性_生命值_上限;
    /// <summary>
    /// Lowered by hits and per-second ticks, and raised by 事件响应_治疗 up to 抗性_生命值_上限.
    /// </summary>
    public float 抗性_生命值;
    public float 抗性_累计力度;
    public float 抗性_力度;
    /// <summary>
    /// Divides incoming knockback; while gear health remains, 抗性_防具_击退 is added to it.
    /// </summary>
    public float 抗性_击退;
    public float 抗性_护甲;
    public bool 抗性_状态_免疫冰冻;
    public bool 抗性_状态_免疫流血;

    public string 抗性_防具;
    public int 抗性_防具_生命值状态;
    public bool 抗性_防具_头部保护;
    public bool 抗性_防具_前端保护;
    public bool 抗性_防具_掉落显示 = true;
    public float 抗性_防具_生命值上限;
    /// <summary>
    /// While above 0, the gear absorbs its share of each hit and adds its knockback resistance. It
    /// is set to 0 when the gear breaks.
    /// </summary>
    public float 抗性_防具_生命值;
    public float 抗性_防具_护甲;
    public float 抗性_防具_力度;
    public float 抗性_防具_击退;
    public bool 抗性_防具状态_免疫冰冻;
    public bool 抗性_防具状态_免疫流血;

    /// <summary>
    /// Copied each frame into 状态_抗性_伤害_毒素, which multiplies herbicide ticks.
    /// </summary>
    public float 抗性_伤害_毒素;

    public bool 抗性_灰烬死亡;
    public bool 抗性_电击死亡;

    [Header("地形适性")]

    public int 地形适性_土地;
    public int 地形适性_沙漠;
    public int 地形适性_雪地;
    public int 地形适性_石头;


    [Header("攻击")]

    public float 攻击_伤害;
    public float 攻击_力度;
    public float 攻击_击退;
    public float 攻击_范围;
    public float 攻击_间隔上限;
    public float 攻击_间隔;

    public float 攻击_破甲比例;
    public float 攻击_防具穿透;

    [Header("动画")]

    public string 动画_当前动画;
    public string 动画_播放动画;

    [Header("属性")]

    public string 属性_名字;
    public float 属性_全局动画 = 1f;
    public float 属性_攻击动画 = 1f;
    public float 属性_移动动画 = 1f;

    public float 属性_尺寸 = 1f;

    public bool 属性_无法击退;
    public bool 属性_免疫中毒;
    /// <summary>
    /// Base multiplier on incoming damage, reduced by level each frame.
    /// </summary>
    public float 属性_伤害抗性 = 1f;

    //标签///////////////////////

    public bool 标签_豌豆;
    public bool 标签_绿叶;
    public bool 标签_根茎;
    public bool 标签_坚果;
    public bool 标签_水果;
    public bool 标签_花朵;
    public bool 标签_向日葵;

    [Header("标签")]
    public int 标签_计数 = 1;


    //移动系统//////////////
    [Header("移动")]

    public float 移动_移动速度;
    public float 移动_当前速度;
    /// <summary>
    /// Its sign gives the facing side for blocking and for front-only gear; positive faces +x.
    /// </summary>
    public float 移动_当前方向 = 1;
    public float 移动_前进方向 = 1;

    public float 移动_高度;

    /// <summary>
    /// Set by hits and clamped to ±20 there, then decayed every frame.
    /// </summary>
    public float 移动_击退;

    //判断系统

    [Header("判断")]

    public List<Data_单位主属性> 判断_当前目标集 = new List<Data_单位主属性>();
    public Data_单位主属性 判断_当前目标;

    public 单位_碰撞类型 判断_碰撞类型;
    /// <summary>
    /// Also sets the horizontal spread of damage text; 判断_身高 sets its vertical spread.
    /// </summary>
    public float 判断_碰撞范围;

    public float 判断_身高;//高度
    public float 判断_高度;
    public float 判断_体型;//判断大小

    //判断标签

    public bool 判断_标签_障碍物;
    public bool 判断_标签_铁制品;

    public int 判断_阵营;
    public int 判断_行;

    [Header("无法检测")]

    public bool 无法检测_真实;
    public bool 无法检测_隐形;
    public bool 无法检测_近战;
    public bool 无法检测_远程;
    public bool 无法检测_爆炸;
    public bool 无法检测_子弹;

    [Header("种植")]

    public bool 种植_地面;
    public bool 种植_水中;
    public bool 种植_空中;
    public bool 种植_普通;
    public bool 种植_外壳;
    public bool 种植_底座;

    [Header("装备")]

    public string 装备_名字;
    public bool 装备_绿叶印记;
    public bool 装备_坚果壳;
    public bool 装备_锯齿叶;


    //状态系统//////////////
    [Header("状态")]

    public float 状态_全局动画 = 1f;
    public float 状态_攻击动画 = 1f;
    public float 状态_移动动画 = 1f;
    public float 状态_成长速度 = 1f;

    public float 状态_修正_攻击伤害 = 1f;
    public float 状态_修正_破甲比例 = 1f;
    public float 状态_修正_防具穿透 = 1f;
    public float 状态_修正_伤害抗性 = 1f;

    public float 状态_抗性_伤害_毒素 = 1f;

    public float 状态_护甲;
    public float 状态_防具护甲;
    /// <summary>
    /// Not reset each frame; it scales 抗性_防具_护甲 into 状态_防具护甲.
    /// </summary>
    public float 状态_防具损坏修正 = 1f;

    public float 状态_附加_破甲比例;
    public float 状态_附加_攻击伤害;

    public bool 状态_无法击退;
    public bool 状态_无法攻击;
    public bool 状态_无法移动;
    public bool 状态_初始化;
    public bool 状态_剑竹格挡;
    public bool 状态_蘑菇睡觉;

    /// <summary>
    /// The timers from here on count down while positive; a value of 2 lasts about 2 seconds at
    /// game speed 1.
    /// </summary>
    public float 状态_受伤;
    public float 状态_晕厥;

    public float 状态_冰冻;
    public float 状态_深度冰冻;

    public float 状态_水壶;
    public float 状态_旗帜;

    public float 状态_巨人狂暴;

    public float 状态_鬼针草流血;

    //计时器

    public float 状态_治疗计时;

    //毒素类

    public float 状态_中毒计时;
    public float 状态_中毒_除草剂;

    //buff类

    public float 状态_Buff_玉米投手黄油;
    public float 状态_Buff_繁花守卫;
    public float 状态_Buff_拳击白菜;
    public float 状态_Buff_绿化带;

    //debuff

    public float 状态_寒冰豌豆_脆弱冰冻;
    /// <summary>
    /// Reset to 0 each frame and raised by 脆弱冰冻; subtracted from both armor values when damage is
    /// taken.
    /// </summary>
    public float 状态_DE_脆弱;


    [Header("颜色")]
    public Color 颜色_当前颜色 = new Color(1f, 1f, 1f);
    /// <summary>
    /// Four tint slots, averaged equally. Both update methods index 0–3, so the array needs at
    /// least four entries.
    /// </summary>
    public Color[] 颜色_显示颜色 = { new Color(1f, 1f, 1f), new Color(1f, 1f, 1f), new Color(1f, 1f, 1f), new Color(1f, 1f, 1f) };
    public float 颜色_显示透明度 = 1f;


}
