using UnityEngine;

/// <summary>
/// Butter effect on the kernel pult's strong bullet: a hit butters the target for 4 seconds.
/// </summary>
public class BAI_玉米投手黄油 : MonoBehaviour
{
    public void 事件响应_命中(Data_单位主属性 目标)
    {
        目标.状态_Buff_玉米投手黄油 = 4f;
    }
}
