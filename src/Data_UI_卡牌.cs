using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card the player selects and uses on a map tile: plant, shovel, upgrade, skill or gear.
/// </summary>
public class Data_UI_卡牌 : MonoBehaviour
{
    /*-- 属性 --*/
    [Header("属性")]
    public 类型_卡牌类型 属性_卡牌类型;
    public string 属性_单位名字;
    public int 属性_阵营;

    /*-- 地形适性 --*/
    [Header("地形适性")]
    public int 地形适性_土地;
    public int 地形适性_沙漠;
    public int 地形适性_雪地;
    public int 地形适性_石头;

    /*-- 种植 --*/
    [Header("种植")]
    public bool 种植_普通;
    public bool 种植_外壳;
    public bool 种植_底座;
    public bool 种植_地面;
    public bool 种植_水中;
    public bool 种植_空中;

    /*-- 物体 --*/
    [Header("物体")]
    public GameObject 物体_单位;

    /// <summary>
    /// Uses the card on a tile at 位置 holding 单位集, then deselects it. An upgraded unit keeps
    /// its experience, so it climbs back to its level.
    /// </summary>
    public void 事件_使用(Vector3 位置, List<Data_单位主属性> 单位集)
    {
        switch (属性_卡牌类型)
        {
            case 类型_卡牌类型.种植:
                // A 寒冰豌豆 or 双重豌豆 planted over a 豌豆射手 takes its place.
                foreach (Data_单位主属性 单位 in 单位集)
                {
                    if (单位 != null && 单位.属性_名字 == "豌豆射手" && (属性_单位名字 == "寒冰豌豆" || 属性_单位名字 == "双重豌豆")) { Destroy(单位.gameObject); }
                }
                Instantiate(物体_单位, 位置, Quaternion.identity);
                break;
            case 类型_卡牌类型.铲除:
                foreach (Data_单位主属性 单位 in 单位集)
                {
                    if (单位 != null && (单位.种植_普通 || 单位.种植_外壳 || 单位.种植_底座)) { Destroy(单位.gameObject); }
                }
                break;
            case 类型_卡牌类型.升级:
                foreach (Data_单位主属性 单位 in 单位集)
                {
                    if (单位 != null && 单位.属性_名字 == "豌豆射手" && 单位.经验_等级 >= 1)
                    {
                        Instantiate(物体_单位, 单位.transform.position, Quaternion.identity).GetComponent<Data_单位主属性>().经验_经验值 = 单位.经验_经验值;
                        Destroy(单位.gameObject);
                        break;
                    }
                }
                break;
            case 类型_卡牌类型.技能:
                if (属性_单位名字 != "水壶") { Instantiate(物体_单位, 位置, Quaternion.identity); break; }
                // The watering can takes the same units as the tile's check: living ground units
                // of the card's side that can be detected.
                foreach (Data_单位主属性 单位 in 单位集)
                {
                    if (单位 != null && 单位.抗性_生命值 > 0 && 单位.判断_阵营 == 属性_阵营 && !单位.无法检测_真实 && !单位.无法检测_隐形 && !单位.无法检测_近战 && 单位.种植_地面) { 单位.状态_水壶 = 10f; }
                }
                break;
            case 类型_卡牌类型.装备:
                // A unit wears one gear: the new one replaces the name and every flag. Saw leaves
                // go only on leaf units and 插花 only on units that are not flowers.
                foreach (Data_单位主属性 单位 in 单位集)
                {
                    if (单位 == null || !单位.种植_地面) { continue; }
                    if ((属性_单位名字 == "锯齿叶" && !单位.标签_绿叶) || (属性_单位名字 == "插花" && 单位.标签_花朵)) { continue; }
                    单位.装备_名字 = 属性_单位名字;
                    单位.装备_绿叶印记 = 属性_单位名字 == "绿叶印记";
                    单位.装备_坚果壳 = 属性_单位名字 == "坚果壳";
                    单位.装备_锯齿叶 = 属性_单位名字 == "锯齿叶";
                }
                break;
        }
        Manager_UI管理器.GetManager.卡牌_选中卡牌 = null;
    }

    public enum 类型_卡牌类型
    {
        种植,
        铲除,
        升级,
        技能,
        装备
    }
}
