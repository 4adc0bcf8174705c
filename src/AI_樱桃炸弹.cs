/*
 * Runs a one-shot explosive unit on the shared Data_主属性 record. Each frame, Update runs the
 * health, state, animation and sorting steps, playing redy and then attack on a Spine skeleton.
 * Spine events drive the sequence: REDY_END switches to attack and ATTACK_END calls 爆炸, and health
 * reaching 0 calls 爆炸 at once. 爆炸 damages every valid enemy in this row and the rows on either
 * side, stuns it for 4 and marks it for ash death. It then spawns the explosion object and
 * destroys this one.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class AI_樱桃炸弹 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    [Header("物体")]
    public GameObject 物体_爆炸;

    [Header("音效")]
    public List<AudioClip> 音效_攻击 = new List<AudioClip>();

    private void Start()
    {
        // Fresh units play redy first; units already initialised or placed in sandbox start the
        // attack clip directly.
        if (!Data_主属性.状态_初始化 && !Manager_UI管理器.GetManager.沙盒_沙盒模式)
        {
            Data_主属性.动画_当前动画 = "redy";
        }
        else
        {
            Data_主属性.动画_当前动画 = "attack";
        }

        // The event subscription has to exist before redy ends, because REDY_END and ATTACK_END
        // are what move the sequence on, apart from losing all health.
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;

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
        // Losing all health detonates at once instead of playing a death clip.
        if (Data_主属性.抗性_生命值 <= 0)
        {
            爆炸(); //必定爆炸
        }
    }

    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
        {
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向; //必须向前
        }

        switch (Data_主属性.动画_当前动画)
        {
            case "attack":
                break;

            case "death":
                break;

            default:
                break;
        }
    }

    public void 更新_动画更新()
    {
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);//必须向前
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // The clip is set on track 0 only when the wanted state changes; idle loops, attack blends
        // in over 0.05 s, and names carry the Variation suffix, e.g. attack0.
        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int Variation = 0;
            if (Data_主属性.动画_当前动画 == "attack")
            {
                Variation = Random.Range(0, 1); //攻击有变化
            }

            bool Loop = false;
            if (Data_主属性.动画_当前动画 == "idle")
            {
                Loop = true; //待机要循环
            }

            TrackEntry TE = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + Variation.ToString(), Loop);

            if (Data_主属性.动画_当前动画 == "attack")
            {
                TE.MixDuration = 0.05f; //非常快
            }
        }

        // Only idle, redy and attack set a speed, re-rolled each frame: attack uses 状态_攻击动画 with a
        // 1.1–1.5 jitter, the others 状态_移动动画 with 0.8–1.2.
        switch (Data_主属性.动画_播放动画)
        {
            case "idle":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "redy":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            case "attack":
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(1.1f, 1.5f);
                break;
        }
    }

    public void 更新_层更新()
    {
        // Negated y times 100 becomes the sorting order, so lower units draw in front.
        Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }

    /// <summary>
    /// Accepts flying and prone units as well as ground, low-air and low ones, and any row within
    /// one of this unit's, e.g. rows 2 to 4 for a bomb in row 3; reach is measured to the target's
    /// edge.
    /// </summary>
    private bool 判断_目标判断_范围(Data_单位主属性 data)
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

        if (data.判断_碰撞类型 != 单位_碰撞类型.地面 && data.判断_碰撞类型 != 单位_碰撞类型.低空 && data.判断_碰撞类型 != 单位_碰撞类型.低矮 && data.判断_碰撞类型 != 单位_碰撞类型.飞行 && data.判断_碰撞类型 != 单位_碰撞类型.伏地)
        {
            return false;
        }

        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || Mathf.Abs(data.判断_行 - Data_主属性.判断_行) > 1)
        {
            return false;
        }

        return true;
    }

    private void 爆炸()
    {
        Manager_镜头管理器.GetManager.震动(0.4f);

        Manager_游戏管理器 游戏管理器 = Manager_游戏管理器.GetManager;

        if (音效_攻击.Count > 0)
        {
            输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
        }

        // The lists for this row and the rows above and below are merged before filtering, and a
        // row that returns null is skipped.
        List<Data_单位主属性> Data_单位List = new List<Data_单位主属性>();

        if (游戏管理器.单位集_获取(Data_主属性.判断_行) != null)
        {
            Data_单位List.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行));
        }

        if (游戏管理器.单位集_获取(Data_主属性.判断_行 + 1) != null)
        {
            Data_单位List.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 + 1));
        }

        if (游戏管理器.单位集_获取(Data_主属性.判断_行 - 1) != null)
        {
            Data_单位List.AddRange(游戏管理器.单位集_获取(Data_主属性.判断_行 - 1));
        }

        for (int I = 0; I < Data_单位List.Count; I++)
        {
            if (Data_单位List[I] != null && 判断_目标判断_范围(Data_单位List[I]))
            {
                float 击退方向;
                // Knockback points away from the bomb: units to its right get +1, units at or left
                // of its x get -1.
                if (Data_单位List[I].transform.position.x > transform.position.x)
                {
                    击退方向 = 1;
                }
                else
                {
                    击退方向 = -1;
                }

                // One roll per target scales force and knockback by 0.75–1.25, while the damage
                // value is not rolled.
                float 随机系数 = Random.Range(0.75f, 1.25f);

                输出.输出_伤害(Data_单位List[I].gameObject, gameObject, (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害, Data_主属性.攻击_力度 * 随机系数, Data_主属性.攻击_击退 * 随机系数, 击退方向, 伤害_属性类型.物理, 伤害_弹药类型.爆炸, (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例, Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透);

                输出.输出_状态(Data_单位List[I], "晕厥", 4f);
                Data_单位List[I].抗性_灰烬死亡 = true;
            }
        }

        // The explosion object is spawned at the bomb's position before the bomb destroys itself.
        Instantiate(物体_爆炸, transform.position, Quaternion.identity);

        Destroy(gameObject);
    }

    private void 响应_事件响应(TrackEntry Track, Spine.Event E)
    {
        // Events are matched on their string payload, not on their name.
        switch (E.String)
        {
            case "REDY_END":
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "attack";
                break;

            case "ATTACK_END":
                爆炸();
                break;
        }
    }
}
