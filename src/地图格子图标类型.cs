/// <summary>
/// The marker icons a map tile can show for the selected card.
/// </summary>
public enum 地图格子图标类型
{
    种植,
    种植_坏,
    种植_好,
    铲除,
    升级,
    技能,
    装备
}
