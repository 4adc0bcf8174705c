/*
 * Plays the Spine animation named by 属性_初始动画 once on track 0. The object is destroyed when the
 * animation fires an event whose string is DEATH_END.
 */
using System;
using UnityEngine;
using DragonBones;
using Spine.Unity;

public class Data_效果动画主属性 : MonoBehaviour
{
    /*-- 组件 --*/
    [Header("组件")]
    public UnityArmatureComponent Data_Arm;
    public SkeletonAnimation Data_Ske;

    /*-- 属性 --*/
    [Header("属性")]
    public string 属性_初始动画;
    void Start()
    {
        Data_Ske.AnimationState.Event += 响应_事件响应;
        Data_Ske.AnimationState.SetAnimation(0, 属性_初始动画, false);
    }

    void Update()
    {
        
    }

    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        if (E.String == "DEATH_END")
        {
            Destroy(gameObject);
        }
    }
}
