/// <summary>
/// How a hit is delivered. Thrown hits pass a front-only shield.
/// </summary>
public enum 伤害_弹药类型
{
    直接,
    投掷,
    近战,
    射击,
    爆炸
}
