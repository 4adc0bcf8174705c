/// <summary>
/// Kind of damage. Non-physical damage meets only half of the armour.
/// </summary>
public enum 伤害_属性类型
{
    物理,
    闪电
}
