using UnityEngine;

/// <summary>
/// 绿化带 effect over a buffed leaf: follows it and goes when the buff runs out or the unit is gone.
/// </summary>
public class Buff_绿化带效果 : MonoBehaviour
{
    [Header("组件")]
    public Data_单位主属性 Data_主属性;

    void Update()
    {
        if (Data_主属性 == null || Data_主属性.状态_Buff_绿化带 <= 0) { Destroy(gameObject); return; }
        transform.position = Data_主属性.transform.position;
    }
}
