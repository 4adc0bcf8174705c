using UnityEngine;
using UnityEngine.Rendering;
using Spine.Unity;

/// <summary>
/// Ash or electric death: a one-shot Spine effect that plays its animation once, draws where the
/// dying unit stood (属性_落地Y) and destroys itself on the DEATH_END event.
/// </summary>
public class Data_灰烬动画主属性 : MonoBehaviour
{
    /*-- 属性 --*/
    [Header("属性")]
    public string 属性_初始动画;
    public float 属性_落地Y;

    void Start()
    {
        // 属性_落地Y is set by the dying unit right after instantiating, so it is read here.
        SkeletonAnimation Data_Ske = GetComponentInChildren<SkeletonAnimation>();
        Data_Ske.GetComponent<SortingGroup>().sortingOrder = (int)(属性_落地Y * -100);
        Data_Ske.AnimationState.Event += 响应_事件响应;
        Data_Ske.AnimationState.SetAnimation(0, 属性_初始动画, false);
    }

    private void 响应_事件响应(Spine.TrackEntry Track, Spine.Event E)
    {
        if (E.String == "DEATH_END")
        {
            Destroy(gameObject);
        }
    }
}
