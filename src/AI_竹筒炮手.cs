 /*
  * Drives one bamboo-cannon unit each frame by reading and writing the shared Data_单位主属性 record:
  * Update runs health, state, animation and sorting updates in that order. A repeating timer,
  * staggered through the game manager, looks for a target in the unit's row when the attack timer
  * is full. 更新_状态更新 then switches idle or cp to attack. Spine animation events fire the shot,
  * spawning and configuring a bullet, and return the unit to idle after one-shot clips. 事件响应_伤害
  * accumulates incoming 力度 and picks a hit or bhit reaction with knockback.
  */
 using System.Collections.Generic;
 using UnityEngine;
 using Spine;
 using Event = Spine.Event;
 
 public class AI_竹筒炮手 : MonoBehaviour
 {
     /// <summary>
     /// Shared state record; every method here reads and writes it, so its fields carry the unit's
     /// state between frames and events.
     /// </summary>
     [Header("组件")] public Data_单位主属性 Data_主属性;
 
     [Header("音效")] 

     public List<AudioClip> 音效_攻击 = new List<AudioClip>();
 
     [Header("物体")] 
     public GameObject 物体_子弹;
 
     void Start()
     {
         // Each new unit starts its repeating target scan at the manager's shared 检测单位_时间点, then
         // moves that point on by one frame's deltaTime, so units created in the same frame scan
         // at different times; the point wraps to 0 past 检测单位_时间上限.
         var 引擎 = Manager_游戏管理器.GetManager;
         if (引擎 != null)
         {
             InvokeRepeating("更新_目标集判断", 引擎.检测单位_时间点, 引擎.检测单位_时间间隔);
             引擎.检测单位_时间点 += Time.deltaTime;
             if (引擎.检测单位_时间点 > 引擎.检测单位_时间上限)
             {
                 引擎.检测单位_时间点 = 0;
             }
         }

         // The entry animation plays only on a first start outside sandbox mode; an
         // already-initialised unit or any unit in sandbox mode starts in idle.
         if (Data_主属性.状态_初始化 == false && Manager_UI管理器.GetManager.沙盒_沙盒模式 == false)
         {
             Data_主属性.动画_当前动画 = "redy";
         }
         else
         {
             Data_主属性.动画_当前动画 = "idle";
         }

         Data_主属性.Data_Ske.AnimationState.Event += 响应_事件响应;
 
         // Runs one Update pass at once so the chosen animation, facing and sorting are applied
         // before the first frame; the initialised flag is set only after this.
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
 
     private void 更新_生命值更新()
     {
         if (Data_主属性.抗性_累计力度 > 0)
         {
             // Lerp toward 0 with t = deltaTime/3 × game speed gives exponential decay. At
             // deltaTime 0.02 and speed 1, t ≈ 0.0067, so 10 becomes about 9.93.
             Data_主属性.抗性_累计力度 = Mathf.Lerp(Data_主属性.抗性_累计力度, 0, Time.deltaTime / 3 * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
         }

         if (Data_主属性.抗性_生命值 <= 0)
         {
             // Set again every frame while health is 0 or less, so no state or event can leave
             // death. The DEATH_END event then destroys the object.
             Data_主属性.动画_当前动画 = "death";
         }
     }
     
     public void 更新_状态更新()
     {
         if (Data_主属性.动画_当前动画 == "walk" || Data_主属性.动画_当前动画 == "idle" || Data_主属性.动画_当前动画 == "attack")
         {
             // Only these states snap facing back to 前进方向; hit and bhit keep the facing set in
             // 事件响应_伤害 until they end.
             Data_主属性.移动_当前方向 = Data_主属性.移动_前进方向;
         }

         if (Data_主属性.攻击_间隔 < Data_主属性.攻击_间隔上限)
         {
             // The timer grows by scaled time until it reaches 攻击_间隔上限; stun or slow factors of 0
             // freeze it.
             Data_主属性.攻击_间隔 += Time.deltaTime * Data_主属性.状态_全局动画 * Data_主属性.状态_攻击动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
         }

         if (Data_主属性.判断_当前目标 != null)
         {
             // The target is checked again every frame and dropped once it dies, leaves range or
             // falls behind the unit.
             if (判断_目标判断(Data_主属性.判断_当前目标) == false)
             {
                 Data_主属性.判断_当前目标 = null;
             }
         }

         if (Data_主属性.状态_晕厥 > 0)
         {
             // Stun overrides any state except death and the two hit reactions. When stun ends,
             // only the yj state is returned to idle.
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
         
         switch (Data_主属性.动画_当前动画)
         {
             case "idle":
                 if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                 {
                     // Clearing the played name makes 更新_动画更新 restart the clip even if the name
                     // repeats. The timer restarts at a random value in ±0.1, so shots drift
                     // slightly apart.
                     Data_主属性.动画_播放动画 = "";
                     Data_主属性.动画_当前动画 = "attack";
                     Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                 }
                 break;
             case "cp":
                 if (Data_主属性.判断_当前目标 != null && Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限 && Data_主属性.动画_当前动画 != "attack")
                 {
                     Data_主属性.动画_播放动画 = "";
                     Data_主属性.动画_当前动画 = "attack";
                     Data_主属性.攻击_间隔 = Random.Range(-0.1f, 0.1f);
                 }
                 break;
             case "attack":
                 // An attack already under way is cancelled back to idle when the unit cannot
                 // attack.
                 if (Data_主属性.状态_无法攻击 == true)
                 {
                     Data_主属性.动画_播放动画 = "";
                     Data_主属性.动画_当前动画 = "idle";
                 }
                 break;
             case "death":
                 break;
         }
     }
 
     public void 更新_动画更新()
     {
         // A negative 移动_当前方向 flips the whole unit on X; the size scales all three axes.
         Data_主属性.transform.localScale = new Vector3(Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.属性_尺寸, Data_主属性.属性_尺寸);
         
         Data_主属性.Data_Ske.transform.localPosition = new Vector2(0 , Data_主属性.判断_高度);
 
         if (Data_主属性.动画_当前动画 != Data_主属性.动画_播放动画)
         {
             Data_主属性.动画_播放动画 = Data_主属性.动画_当前动画;
 
             int A_数字 = 0;
             switch (Data_主属性.动画_播放动画)
             {
                 case "attack":
                     // Unity's integer Random.Range excludes the maximum, so these give 0 and the
                     // clip name becomes e.g. "attack0"; cp picks "cp0" or "cp1".
                     A_数字 = Random.Range(0, 1);
                     break;
 
                 case "death":
                     A_数字 = Random.Range(0, 1);
                     break;
 
                 case "bhit":
                     A_数字 = Random.Range(0, 1);
                     break;
 
                 case "hit":
                     A_数字 = Random.Range(0, 1);
                     break;
                 
                 case "cp":
                     A_数字 = Random.Range(0, 2);
                     break;
             }
 
             bool A_循环 = false;
 
             // Only idle and yj loop; every other clip plays once and relies on its *_END event to
             // move the state on.
             if (Data_主属性.动画_播放动画 == "idle" || Data_主属性.动画_播放动画 == "yj")
             {
                 A_循环 = true;
             }
 
             var T_Track = Data_主属性.Data_Ske.AnimationState.SetAnimation(0, Data_主属性.动画_播放动画 + A_数字, A_循环);
 
             if (Data_主属性.动画_播放动画 == "hit" || Data_主属性.动画_播放动画 == "bhit" || Data_主属性.动画_播放动画 == "yj")
             {
                 // A 0.05 s mix makes hit, bhit and stun cut in almost at once instead of blending
                 // slowly from the previous clip.
                 T_Track.MixDuration = 0.05f;
             }
         }
 
         // Playback speed is recomputed every frame with a fresh random 0.8–1.2 factor. Attack
         // uses the attack multiplier; every other state uses the move multiplier.
         switch (Data_主属性.动画_播放动画)
         {
             case "idle":
                 Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                 break;
             
             case "cp":
                 Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                 break;
 
             case "walk":
                 Data_主属性.Data_Ske.AnimationState.TimeScale = Data_主属性.状态_全局动画 * Data_主属性.状态_移动动画 * Manager_游戏管理器.GetManager.游戏属性_游戏速度 * Random.Range(0.8f, 1.2f);
                 break;
 
             case "redy":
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
         // Units lower on screen draw in front: y = 2.5 gives order −250, y = −1 gives 100. The
         // int cast truncates toward zero.
         Data_主属性.Data_Ske.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = (int)(transform.position.y * -100);
     }
     
     public void 更新_目标集判断()
     {
         // Scans only when an attack could start at once and the unit is in a row (row 0 is
         // skipped). The first valid unit in list order wins; if none is found, the current target
         // is kept.
         if (Data_主属性.攻击_间隔 >= Data_主属性.攻击_间隔上限)
         {
             if (Data_主属性.判断_行 != 0)
             {
                 var A_单位集 = Manager_游戏管理器.GetManager.单位集_获取(Data_主属性.判断_行);
                 for (int i = 0; i < A_单位集.Count; i++)
                 {
                     if (A_单位集[i] != null)
                     {
                         if (判断_目标判断(A_单位集[i]))
                         {
                             Data_主属性.判断_当前目标 = A_单位集[i];
                             return;
                         }
                     }
                 }
             }
         }
     }
     
     /// <summary>
     /// Returns true only when every rule holds: the target is alive and in another camp, has none
     /// of the three undetectable flags, and is ground or low-air.
     /// </summary>
     bool 判断_目标判断(Data_单位主属性 data)
     {
         if (data.抗性_生命值 <= 0) { return false; }
 
         if (Data_主属性.判断_阵营 == data.判断_阵营) { return false; }
 
         if (data.无法检测_真实) { return false; }
 
         if (data.无法检测_隐形) { return false; }
         
         if (data.无法检测_远程) { return false; }
         
         if (data.判断_碰撞类型 == 单位_碰撞类型.地面 || data.判断_碰撞类型 == 单位_碰撞类型.低空) { } else
         {
             return false;
         }
 
         // The target must be at or ahead of the unit's facing; a direction of 0 is treated as
         // facing left.
         if (Data_主属性.移动_当前方向 > 0)
         {
             if (data.transform.position.x >= transform.position.x)
             {
                 
             } else
             {
                 return false;
             }
         } else
         {
             if (data.transform.position.x <= transform.position.x)
             {
 
             } else
             {
                 return false;
             }
         }
         
         // Gap minus the target's scaled collision range must be within the scaled attack range,
         // in the same row. Example: self at x 0, target at x 5, range 1, size 1, attack range 4
         // gives 5 − 1 = 4 ≤ 4, so it is valid.
         if ((Mathf.Abs(transform.position.x - data.transform.position.x) - data.判断_碰撞范围 * data.属性_尺寸) <= Data_主属性.攻击_范围 * Data_主属性.属性_尺寸 && data.判断_行 == Data_主属性.判断_行)
         {
 
         } else
         {
             return false;
         }
         return true;
     }
 
     void 响应_事件响应(TrackEntry Track, Event E)
     {
         switch (E.String)
         {
             case "ATTACK":
             {
                 输出.输出_音效(音效_攻击[Random.Range(0, 音效_攻击.Count)]);
         
                 // The bullet spawns 1.75 × size ahead of the unit in its facing direction.
                 var A_子弹 = Instantiate(物体_子弹, transform.position + new Vector3(Data_主属性.移动_当前方向 * 1.75f * Data_主属性.属性_尺寸, 0, 0), Quaternion.identity).GetComponent<Data_子弹主属性>();
                 A_子弹.判断_阵营 = Data_主属性.判断_阵营;
 
                 A_子弹.判断_主人 = Data_主属性;
         
                 输出.输出_阵营_子弹(A_子弹, A_子弹.判断_阵营);
 
                 // Example: base 10, bonus 2, modifier 1.5 gives (10 + 2) × 1.5 = 18 damage.
                 A_子弹.攻击_伤害 = (Data_主属性.攻击_伤害 + Data_主属性.状态_附加_攻击伤害) * Data_主属性.状态_修正_攻击伤害;
 
                 // One shared factor scales both knockback and 力度, so the two rise and fall
                 // together per shot.
                 var T_随机 = Random.Range(0.75f, 1.25f);
                 A_子弹.攻击_击退 = Data_主属性.攻击_击退 * T_随机;
 
                 A_子弹.攻击_力度 = Data_主属性.攻击_力度 * T_随机;
 
                 A_子弹.攻击_破甲比例 = (Data_主属性.攻击_破甲比例 + Data_主属性.状态_附加_破甲比例) * Data_主属性.状态_修正_破甲比例;
 
                 A_子弹.攻击_防具穿透 = Data_主属性.攻击_防具穿透 * Data_主属性.状态_修正_防具穿透;
 
                 A_子弹.判断_行 = Data_主属性.判断_行;
 
                 A_子弹.抗性_生命值 = 1;
                 A_子弹.抗性_生命值_上限 = 1;
 
                 A_子弹.移动_移动方向 = new Vector2(Data_主属性.移动_当前方向, 0);
                 A_子弹.移动_移动速度 = 18;
                 A_子弹.移动_前进方向 = Data_主属性.移动_当前方向;
 
                 A_子弹.判断_高度 = Data_主属性.判断_高度 + 1.5f * Data_主属性.属性_尺寸;
         
                 // The box position is set 0.75 behind the unit, unscaled by size, before 更新_碰撞箱更新
                 // is called, so the refresh uses this value.
                 A_子弹.碰撞_碰撞箱上位置 = transform.position.x - Data_主属性.移动_当前方向 * 0.75f;
                 A_子弹.更新_碰撞箱更新();
         
                 A_子弹.transform.localScale = new Vector3(Data_主属性.移动_当前方向,1, 1) * Data_主属性.属性_尺寸;
                 break;
             }
 
             case "HIT_END":
                 Data_主属性.动画_当前动画 = "idle";
                 break;
 
             case "REDY_END":
                 Data_主属性.动画_当前动画 = "idle";
                 break;
             
             case "CP_END":
                 Data_主属性.动画_当前动画 = "idle";
                 break;

             case "IDLE_END":
                 // Integer Random.Range(1, 10) yields 1–9, so each idle cycle has a 1-in-9 chance
                 // to play cp.
                 if (Random.Range(1, 10) == 1)
                 {
                     Data_主属性.动画_播放动画 = "";
                     Data_主属性.动画_当前动画 = "cp";
                 }
                 break;
                 
             case "ATTACK_END":
                 Data_主属性.动画_当前动画 = "idle";
                 break;
             
             case "DEATH_END":
                 Destroy(gameObject);
                 break;
         }
     }
 
     public void 事件响应_伤害(object[] A)
     {
         // Slots 3–5 must hold boxed floats; the casts throw InvalidCastException for any other
         // boxed type.
         var A_力度 = (float)A[3]; 
         var A_击退 = (float)A[4]; 
         var A_方向 = (float)A[5]; 
         
         // Impact accumulates by the force (力度). The 击退 value only sets how far the unit is
         // knocked back.
         Data_主属性.抗性_累计力度 += A_力度;
         
         float T_防具 = 0f;
         // Armor adds its 力度 to the thresholds only while the armor still has health.
         if (Data_主属性.抗性_防具_生命值 > 0)
         {
             T_防具 = Data_主属性.抗性_防具_力度;
         }
         
         // Exceeding twice the threshold gives bhit with ×4 knockback. Exceeding it once gives hit
         // with ×2. Example: 抗性_力度 5 with no armor gives thresholds 10 and 5, so 7 gives a hit.
         if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + T_防具) * 2)
         {
             输出.输出_击退(gameObject, A_击退 * 4, A_方向);
             Data_主属性.动画_播放动画 = "";
             Data_主属性.动画_当前动画 = "bhit";
             if (Data_主属性.抗性_生命值 > 0)
             {
                 // A living unit turns to face the source of the blow; a dead one keeps its
                 // facing.
                 Data_主属性.移动_当前方向 = -A_方向;
             }
             Data_主属性.抗性_累计力度 = 0;
         }
 
         // bhit resets the total to 0, so this branch cannot also fire. A unit already in bhit is
         // not interrupted by a smaller hit, but the total still builds up.
         if (Data_主属性.抗性_累计力度 > (Data_主属性.抗性_力度 + T_防具) && Data_主属性.动画_当前动画 != "bhit")
         {
             输出.输出_击退(gameObject, A_击退 * 2, A_方向);
             Data_主属性.动画_播放动画 = "";
             Data_主属性.动画_当前动画 = "hit";
             if (Data_主属性.抗性_生命值 > 0)
             {
                 Data_主属性.移动_当前方向 = -A_方向;
             }
             Data_主属性.抗性_累计力度 = 0;
         }
     }
 }
