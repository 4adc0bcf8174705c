/*
 * Runs a stationary wall unit that only reacts: it shows damage stages, faces the nearest enemy in
 * front of it and flinches under heavy hits. Each frame the update decays accumulated hit force,
 * picks a health-stage overlay, checks the stored target, and turns state names into Spine
 * animations. Incoming damage messages add force and, past thresholds, set knockback and the hit
 * or big-hit animation. Animation events send it back to idle, start an occasional eating idle, or
 * destroy it after death.
 */
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AI_坚果墙 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    // Start is called before the first frame update
    void Start()
    {
        // Plays the ready animation only on the unit's first Start outside sandbox mode, then runs
        // one update so the first frame is already set up.
        if(Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
        Data_主属性.动画_当前动画 = "redy";
        else
        Data_主属性.动画_当前动画 = "idle";
        Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
        Update();

        Data_主属性.状态_初始化 = true;
    }

    // Update is called once per frame
    void Update()
    {
        更新_生命值更新();
        更新_状态更新();
        更新_动画更新();
        更新_层更新();

    }

    public void 更新_生命值更新()
    {


        if (Data_主属性.抗性_累计力度 > 0)
        {
            // Accumulated force moves toward 0 by a fraction of deltaTime/3 times game speed each
            // frame. For example, 30 with a 0.02-second frame at speed 1 drops by about 0.2 to
            // 29.8, so repeated hits within a short time add up.
            Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度,0,Time.deltaTime/3* Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        }

        // Three health bands choose a looping overlay on track 2, leaving the body animation on
        // track 0 alone. With a maximum of 4000: above 2640 is stage 1, 1320 to 2640 is stage 2,
        // and above 0 up to 1320 is stage 3. The stored stage stops the same overlay restarting
        // every frame.
        if (Data_主属性.抗性_生命值_状态!= 1 && Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_上限*0.66f)
        {
            Data_主属性.抗性_生命值_状态 = 1;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "hp1", true);
        }

        if (Data_主属性.抗性_生命值_状态 != 2 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.66f && Data_主属性.抗性_生命值 > Data_主属性.抗性_生命值_上限 * 0.33f)
        {
            Data_主属性.抗性_生命值_状态 = 2;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "hp2", true);
        }

        if (Data_主属性.抗性_生命值_状态 != 3 && Data_主属性.抗性_生命值 <= Data_主属性.抗性_生命值_上限 * 0.33f && Data_主属性.抗性_生命值 > 0)
        {
            Data_主属性.抗性_生命值_状态 = 3;
            Data_主属性.Data_Ske.AnimationState.SetAnimation(2, "hp3", true);
        }

        //死亡
        if (Data_主属性.抗性_生命值 <= 0)
        {
            // Death is only requested here; the object is destroyed by the DEATH_END event once
            // the animation finishes.
            Data_主属性.动画_当前动画 = "death";
        }

    }
    public void 更新_状态更新()
    {
        float 游戏速度 = Manager_游戏管理器.GetManager.游戏属性_游戏速度;


        //移动方向
        if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
            Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;

        if (Data_主属性.判断_当前目标 != null)
        {
            
            // The stored target is dropped as soon as it fails the same test used to pick it.
            if (判断_目标判断(Data_主属性.判断_当前目标) == false)
            {
                Data_主属性.判断_当前目标 = null;
            }
            
        }



        switch (Data_主属性.动画_当前动画)
        {

            //站立
            case ("idle"):
                break;

            //死亡
            case ("death"):
                break;
        }



    }
    public void 更新_动画更新()
    {
        //尺寸
        Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
        //图片位置
        Data_主属性.Data_Ske.transform.localPosition = new Vector2(0, Data_主属性.判断_高度);

        // While stunned, any state other than death or the hit reactions is replaced by the stun
        // loop. When the stun ends, only the stun state returns to idle.
        if (Data_主属性.状态_晕厥 > 0)
        {
            if (Data_主属性.动画_当前动画 != "death" && Data_主属性.动画_当前动画 != "hit" && Data_主属性.动画_当前动画 != "bhit")
                Data_主属性.动画_当前动画 = "yj";

        }
        else
        {
            if(Data_主属性.动画_当前动画 == "yj")
            Data_主属性.动画_当前动画 = "idle";
        }

        if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
        {
            Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;

            int 动画变体 = 0;
            switch (Data_主属性.动画_播放动画)
            {

                // An int Random.Range excludes its upper bound, so each variant here is 0 and the
                // names become, for example, "death0".
                case ("death"): 动画变体 = Random.Range(0, 1); break;
                case ("bhit"): 动画变体 = Random.Range(0, 1); break;
                case ("hit"): 动画变体 = Random.Range(0, 1); break;
            }

            bool 动画循环 = false;
            if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "walk" || Data_主属性.动画_播放动画 == "yj")
                动画循环 = true;

            var 动画轨道 = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + 动画变体.ToString(), 动画循环);
            // Hit reactions and stun use a 0.05-second mix so they cut in almost at once.
            if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit"|| Data_主属性.动画_播放动画 == "yj")
                动画轨道.MixDuration = 0.05f;

        }
        switch (Data_主属性.动画_播放动画)
        {
            
            //站立
            case ("idle"):
                // The speed is recomputed each frame with a random factor from 0.8 to 1.2. Only
                // the spell state uses the attack-animation multiplier.
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;


            //愤怒
            case ("redy"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;


            //受击变形
            case ("bhit"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            //受击
            case ("hit"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            //晕厥
            case ("yj"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            //死亡
            case ("death"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            //吃脑子
            case ("cp"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

            //攻击
            case ("spell"):
                Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                break;

        }

    }
    public void 更新_层更新()
    {
        // A lower position on screen gives a higher sorting order, so the unit draws in front of
        // those above it.
        Data_主属性.Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
    }



    public void 更新_目标集判断()
    {
        // Row 0 skips the scan. Each unit that passes replaces the stored target, and the strict
        // distance test below leaves the closest one.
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
    private bool 判断_目标判断(Data_单位主属性 data)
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

        //侧面检测
        if (Data_主属性.移动_当前方向 > 0)
        {
            // Units behind the wall's facing direction are never targeted; a unit level in x
            // passes.
            if (data.transform.position.x < transform.position.x)
                return false;
        }
        else
        {
            if (data.transform.position.x > transform.position.x)
                return false;
        }

        //目标范围
        if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 > Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 || data.判断_行 != Data_主属性.判断_行)
        {
            return false;
        }

        //目标比较
        if (Data_主属性.判断_当前目标 != null && data != Data_主属性.判断_当前目标)
        {
            // A tie in edge distance keeps the current target.
            if (Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸 >= (Mathf.Abs(transform.position.x - Data_主属性.判断_当前目标.transform.position.x) - Data_主属性.判断_当前目标.判断_碰撞范围 * Data_主属性.判断_当前目标.属性_尺寸))
            {
                return false;
            }
        }

        return true;
    }



    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        switch (E.String)
        {

            //消失
            case ("DEATH_END"):
                Destroy(gameObject);
                break;

            //预热
            case ("REDY_END"):
                Data_主属性.动画_当前动画 = "idle";
                Data_主属性.动画_播放动画 = "";
                break;


            //站立
            case ("IDLE_END"):
                // Int Random.Range(1, 6) returns 1 to 5, so about one idle cycle in five switches
                // to the eating animation.
                if (Random.Range(1, 6) == 1)
                {
                    Data_主属性.动画_播放动画 = "";
                    Data_主属性.动画_当前动画 = "cp";
                }
                break;

            //吃
            case ("CP_END"):
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;

            //受击
            case ("HIT_END"):
                // Hit ends return to idle by clearing the playing name, which forces idle to be
                // set again on the next animation update.
                Data_主属性.动画_播放动画 = "";
                Data_主属性.动画_当前动画 = "idle";
                break;
        }


    }



    //伤害输入
    public void 事件响应_伤害(object[] A)
    {


        // The damage message is read by position: index 1 is the source, 2 damage, 3 force, 4
        // knockback, 5 knockback direction (+1 or -1), 6 attribute type and 7 ammo type. Each cast
        // needs that exact boxed type at its index.
        GameObject 来源 = (GameObject)A[1];
        float 伤害 = (float)A[2];//伤害
        float 力度 = (float)A[3];//力度
        float 击退 = (float)A[4];//推力
        float 击退方向 = (float)A[5];
        伤害_属性类型 属性类型 = (伤害_属性类型)A[6];//属性类型,
        伤害_弹药类型 弹药类型 = (伤害_弹药类型)A[7];//弹药类型


        //护具存在时
        float 防具力度 = 0;
        // While the armour piece has health left, its force resistance is added to the unit's own
        // for both thresholds.
        if (Data_主属性.抗性_防具_生命值 > 0)
        {
            防具力度 = Data_主属性.抗性_防具_力度;
        }

        //累计力度增加
        Data_主属性.抗性_累计力度 += 力度;
        // Knockback from the big hit is four times the incoming value, and the accumulator resets.
        // For example, with resistance 10 and no armour, a total of 25 passes 20 and gives a big
        // hit.
        if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + 防具力度)*2)
        {
            输出.输出_击退(gameObject, 击退 * 4, 击退方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "bhit";
            if(Data_主属性.抗性_生命值 > 0)
            Data_主属性.移动_当前方向 = -击退方向;
            Data_主属性.抗性_累计力度 = 0;
        }
        else if (Data_主属性.抗性_累计力度 > Data_主属性.抗性_力度 + 防具力度 && Data_主属性.动画_当前动画 != "bhit")
        {
            // Between one and two times the resistance, for example 15 with resistance 10, the
            // unit plays the normal hit with double knockback. This is skipped while a big hit is
            // playing, so a smaller hit cannot cut it short.
            输出.输出_击退(gameObject, 击退 * 2, 击退方向);
            Data_主属性.动画_播放动画 = "";
            Data_主属性.动画_当前动画 = "hit";
            if (Data_主属性.抗性_生命值 > 0)
                Data_主属性.移动_当前方向 = -击退方向;
            Data_主属性.抗性_累计力度 = 0;
        }



    }
    

}
