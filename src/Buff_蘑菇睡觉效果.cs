using UnityEngine;

/// <summary>
/// Sleep effect over a sleeping mushroom: follows it and goes when it wakes or is gone.
/// </summary>
public class Buff_蘑菇睡觉效果 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    void Update()
    {
        if (Data_主属性 == null || !Data_主属性.状态_蘑菇睡觉) { Destroy(gameObject); return; }
        transform.position = Data_主属性.transform.position;
    }
}
