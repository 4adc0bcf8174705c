using UnityEngine;
using Spine;

/// <summary>
/// A metal item pulled off a unit: it flies to its magnet's catch point (the head bone's x at the
/// magnet's ground y), is held there for 10 seconds of game time and is then destroyed. It goes at
/// once if the magnet is gone.
/// </summary>
public class Data_铁制品掉落物主属性 : MonoBehaviour
{
    /*-- 组件 --*/
    [Header("组件")]
    public Data_单位主属性 Data_主属性;
    public SpriteRenderer Data_图像;

    /*-- 属性 --*/
    [Header("属性")]
    public float 属性_方向;
    public float 属性_高度;
    public float 属性_尺寸;

    private float 持有时间;

    void Update()
    {
        if (Data_主属性 == null) { Destroy(gameObject); return; }
        float 帧时间 = Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;

        // The same point the magnet measures against; within 0.5 it counts as caught.
        Bone Bone = Data_主属性.Data_Ske.Skeleton.FindBone("头部节点");
        Vector3 目标点 = new Vector3(Data_主属性.transform.position.x + Bone.WorldX * Data_主属性.移动_当前方向 * Data_主属性.属性_尺寸, Data_主属性.transform.position.y);
        transform.position = Vector3.MoveTowards(transform.position, 目标点, 10f * 帧时间);

        Data_图像.transform.localPosition = new Vector2(0, 属性_高度);
        Data_图像.transform.localScale = new Vector3(属性_方向 * 属性_尺寸, 属性_尺寸, 属性_尺寸);
        Data_图像.sortingOrder = (int)(transform.position.y * -100) + 1;

        if (Vector3.Distance(transform.position, 目标点) < 0.5f)
        {
            持有时间 += 帧时间;
            if (持有时间 >= 10f) { Destroy(gameObject); }
        }
    }
}
