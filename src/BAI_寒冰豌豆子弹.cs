using UnityEngine;

/// <summary>
/// Frost pea effect on the bullet: a hit freezes the target for 3 seconds, and a fragile pea
/// (level 4 shooter) also makes it fragile for 3 seconds.
/// </summary>
public class BAI_寒冰豌豆子弹 : MonoBehaviour
{
    [Header("状态")]
    public bool 状态_脆弱;

    public void 事件响应_命中(Data_单位主属性 目标)
    {
        目标.状态_冰冻 = 3f;
        if (状态_脆弱) { 目标.状态_寒冰豌豆_脆弱冰冻 = 3f; }
    }
}
