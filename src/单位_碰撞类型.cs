/// <summary>
/// How a unit can be hit. 地面 comes first, so it is the default value.
/// </summary>
public enum 单位_碰撞类型
{
    地面,
    无,
    低空,
    低矮,
    飞行,
    伏地
}
