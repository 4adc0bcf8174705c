using UnityEngine;

/// <summary>
/// 繁花守卫: the unit ignores all damage while its skill interval has reached its cap.
/// </summary>
public class AI_繁花守卫 : MonoBehaviour
{
    [Header("技能")]
    public float 技能_间隔;
    public float 技能_间隔上限;
}
