/*
 * Shows and applies card placement on one map cell. Units whose parent carries Data_单位主属性 are
 * added to 属性_存在单位 when they touch the cell's trigger. Each frame while the UI manager has a card
 * selected, 更新_判断 rebuilds the three layer flags from that list. Then 更新_标记 picks the marker icon
 * for the card type and shows the marker only where the matching 判断_ check passes. A click runs
 * the same check and, if it passes, uses the card at the cell's position with the unit list. 事件_触碰
 * marks the cell hovered, but 更新_标记 clears that mark every time it runs.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Spine.Unity;

public class Data_地图格子 : MonoBehaviour
{
    /*-- UI --*/
    [Header("UI")]
    public SpriteRenderer UI_标记;

    /*-- 地形 --*/
    [Header("地形")]
    public bool 地形_土地;
    public bool 地形_沙漠;
    public bool 地形_雪地;
    public bool 地形_石头;

    /*-- 状态 --*/
    [Header("状态")]
    public bool 状态_选中状态;
    public bool 状态_存在普通单位;
    public bool 状态_存在外壳单位;
    public bool 状态_存在底座单位;

    public bool 属性_允许地面单位;
    public bool 属性_允许水中单位;
    public bool 属性_允许空中单位;

    /*-- 属性 --*/
    [Header("属性")]
    public List<Data_单位主属性> 属性_存在单位 = new List<Data_单位主属性>();

    void Start()
    {
        // The cell's own sprite is turned off at start, so during play only UI_标记 is drawn.
        GetComponent<SpriteRenderer>().enabled = false;
    }

    void Update()
    {
        // Flags are rebuilt before the marker is drawn, so the checks in 更新_标记 see this frame's
        // occupants; with no card selected the flags keep their last values.
        if (Manager_UI管理器.GetManager.卡牌_选中卡牌 != null) { 更新_判断(); }
        更新_标记();
        //设置判断
        if (UI_标记 != null)
        {
            // The planting-hint setting defaults to 1; any other value hides the marker every
            // frame, after 更新_标记 has shown it.
            if (PlayerPrefs.GetInt("设置_显示种植", 1) != 1)
            {
                UI_标记.gameObject.SetActive(false);
            }
        }
    }

    public void 更新_判断()
    {
        // All three flags start false and are set again from the current list, so a destroyed unit
        // stops counting in the same frame.
        状态_存在普通单位 = false;
        状态_存在外壳单位 = false;
        状态_存在底座单位 = false;

        if (属性_存在单位.Count > 0)
        {
            for (int i = 0; i < 属性_存在单位.Count; i++)
            {
                if (属性_存在单位[i] != null)
                {
                    // One unit may set several flags if it fills more than one layer.
                    if (属性_存在单位[i].种植_普通) { 状态_存在普通单位 = true; }
                    if (属性_存在单位[i].种植_外壳) { 状态_存在外壳单位 = true; }
                    if (属性_存在单位[i].种植_底座) { 状态_存在底座单位 = true; }
                }
                else
                {
                    // Removing inside a forward loop shifts the next entry into slot i, so i steps
                    // back to check that entry too.
                    属性_存在单位.Remove(属性_存在单位[i]);
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Chooses the marker's icon and visibility for the selected card, then styles it by hover
    /// state; with no card selected the marker is hidden.
    /// </summary>
    public void 更新_标记()
    {
        Manager_UI管理器 UIM = Manager_UI管理器.GetManager;
        if (UI_标记 != null)
        {
            if (UIM.卡牌_选中卡牌 == null) { UI_标记.gameObject.SetActive(false); }
            else
            {
                switch (UIM.卡牌_选中卡牌.属性_卡牌类型)
                {
                    case Data_UI_卡牌.类型_卡牌类型.种植:
                        // Terrain aptitude 0 gives the bad icon, 2 the good one, and any other
                        // value keeps the plain planting icon. Terrains are checked in the order
                        // 土地, 沙漠, 石头, 雪地, and a later match overrides an earlier one: a cell that
                        // is both 土地 and 石头, with aptitude 2 on land and 0 on stone, ends as 种植_坏.
                        地图格子图标类型 格子类型 = 地图格子图标类型.种植;
                        if (地形_土地)
                        {
                            if (UIM.卡牌_选中卡牌.地形适性_土地 == 0) { 格子类型 = 地图格子图标类型.种植_坏; }
                            if (UIM.卡牌_选中卡牌.地形适性_土地 == 2) { 格子类型 = 地图格子图标类型.种植_好; }
                        }
                        if (地形_沙漠)
                        {
                            if (UIM.卡牌_选中卡牌.地形适性_沙漠 == 0) { 格子类型 = 地图格子图标类型.种植_坏; }
                            if (UIM.卡牌_选中卡牌.地形适性_沙漠 == 2) { 格子类型 = 地图格子图标类型.种植_好; }
                        }
                        if (地形_石头)
                        {
                            if (UIM.卡牌_选中卡牌.地形适性_石头 == 0) { 格子类型 = 地图格子图标类型.种植_坏; }
                            if (UIM.卡牌_选中卡牌.地形适性_石头 == 2) { 格子类型 = 地图格子图标类型.种植_好; }
                        }
                        if (地形_雪地)
                        {
                            if (UIM.卡牌_选中卡牌.地形适性_雪地 == 0) { 格子类型 = 地图格子图标类型.种植_坏; }
                            if (UIM.卡牌_选中卡牌.地形适性_雪地 == 2) { 格子类型 = 地图格子图标类型.种植_好; }
                        }

                        // The icon reflects terrain only; whether the marker shows at all depends
                        // on 判断_标记, so a good-terrain icon stays hidden on a full cell.
                        地图格子图标.输出_图片(格子类型, UI_标记);
                        UI_标记.gameObject.SetActive(判断_标记());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.铲除:
                        地图格子图标.输出_图片(地图格子图标类型.铲除, UI_标记);
                        UI_标记.gameObject.SetActive(判断_铲除());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.升级:
                        地图格子图标.输出_图片(地图格子图标类型.升级, UI_标记);
                        UI_标记.gameObject.SetActive(判断_升级());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.技能:
                        地图格子图标.输出_图片(地图格子图标类型.技能, UI_标记);
                        UI_标记.gameObject.SetActive(判断_技能());
                        break;
                    case Data_UI_卡牌.类型_卡牌类型.装备:
                        地图格子图标.输出_图片(地图格子图标类型.装备, UI_标记);
                        UI_标记.gameObject.SetActive(判断_装备());
                        break;
                }

                // A hovered cell's marker is drawn at alpha 0.8 and scale 0.45, and other cells'
                // markers at 0.6 and 0.35.
                if (状态_选中状态)
                {
                    UI_标记.color = new Color(1, 1, 1, 0.8f);
                    UI_标记.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                }
                else
                {
                    UI_标记.color = new Color(1, 1, 1, 0.6f);
                    UI_标记.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
                }
            }
        }
        // This is cleared every frame, even when there is no marker, so the hover must be reported
        // again each frame through 事件_触碰 for the cell to stay lit.
        状态_选中状态 = false;
    }

    public void 事件_点击()
    {
        Manager_UI管理器 UIM = Manager_UI管理器.GetManager;
        // No card is used while the menu option is selected.
        if (UIM.选项_菜单 != null && UIM.选项_菜单.状态_选中) { return; }
        if (UIM.卡牌_选中卡牌 != null)
        {
            switch (UIM.卡牌_选中卡牌.属性_卡牌类型)
            {
                case Data_UI_卡牌.类型_卡牌类型.种植:
                    if (判断_标记())
                    {
                        // The click flag is raised only when the card is actually used. Each case
                        // checks the same rule that decides the marker's visibility, so a click
                        // works wherever the marker is shown.
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UIM.卡牌_选中卡牌.事件_使用(transform.position, 属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.铲除:
                    if (判断_铲除())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UIM.卡牌_选中卡牌.事件_使用(transform.position, 属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.升级:
                    if (判断_升级())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UIM.卡牌_选中卡牌.事件_使用(transform.position, 属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.技能:
                    if (判断_技能())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UIM.卡牌_选中卡牌.事件_使用(transform.position, 属性_存在单位);
                    }
                    break;
                case Data_UI_卡牌.类型_卡牌类型.装备:
                    if (判断_装备())
                    {
                        Manager_UI管理器.GetManager.状态_点击事件 = true;
                        UIM.卡牌_选中卡牌.事件_使用(transform.position, 属性_存在单位);
                    }
                    break;
            }
        }
    }

    public void 事件_触碰()
    {
        状态_选中状态 = true;
    }

    /// <summary>
    /// Planting check. A few card names get their own rule first. 寒冰豌豆 and 双重豌豆 are allowed over
    /// any 豌豆射手 here, and otherwise fall through to the general rules. 咖啡豆 is allowed only where a
    /// unit is asleep and never falls through. The general rules then reject the card if any layer
    /// it fills is taken, and allow it if any medium it supports is allowed on this cell.
    /// </summary>
    private bool 判断_标记()
    {
        /*-- 判断A 基础 --*/
        bool 初判断A = false;
        Manager_UI管理器 UIM = Manager_UI管理器.GetManager;
        switch (UIM.卡牌_选中卡牌.属性_单位名字)
        {
            case "寒冰豌豆":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].属性_名字 == "豌豆射手") { return true; /*-- 允许种 --*/ }
                    }
                }
                break;
            case "双重豌豆":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].属性_名字 == "豌豆射手") { return true; /*-- 允许种 --*/ }
                    }
                }
                break;
            case "咖啡豆":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].状态_蘑菇睡觉) { return true; /*-- 允许种 --*/ }
                    }
                }
                return false;
        }
        /*-- 重叠判断 --*/
        if (UIM.卡牌_选中卡牌.种植_普通)
        {
            if (状态_存在普通单位)
            {
                return false;
            }
        }
        if (UIM.卡牌_选中卡牌.种植_外壳)
        {
            if (状态_存在外壳单位)
            {
                return false;
            }
        }
        if (UIM.卡牌_选中卡牌.种植_底座)
        {
            if (状态_存在底座单位)
            {
                return false;
            }
        }
        /*-- 类型判断 --*/
        if (UIM.卡牌_选中卡牌.种植_地面)
        {
            if (属性_允许地面单位) { return true; /*-- 允许种 --*/ }
        }
        if (UIM.卡牌_选中卡牌.种植_水中)
        {
            if (属性_允许水中单位) { return true; /*-- 允许种 --*/ }
        }
        if (UIM.卡牌_选中卡牌.种植_空中)
        {
            if (属性_允许空中单位) { return true; /*-- 允许种 --*/ }
        }
        return 初判断A;
    }

    /// <summary>
    /// Removal is allowed when any of the three layers holds a unit, judged by the flags from
    /// 更新_判断.
    /// </summary>
    private bool 判断_铲除()
    {
        /*-- 判断A 基础 --*/
        bool 初判断A = false;

        if (状态_存在普通单位) { return true; /*-- 允许铲 --*/ }
        if (状态_存在外壳单位) { return true; /*-- 允许铲 --*/ }
        if (状态_存在底座单位) { return true; /*-- 允许铲 --*/ }

        return 初判断A;
    }

    /// <summary>
    /// The upgrade cards 豌豆战士 and 寒冰豌豆 need a 豌豆射手 of level 1 or higher on the cell; any other card
    /// name is refused.
    /// </summary>
    private bool 判断_升级()
    {
        /*-- 判断A 基础 --*/
        bool 初判断A = false;
        Manager_UI管理器 UIM = Manager_UI管理器.GetManager;
        switch (UIM.卡牌_选中卡牌.属性_单位名字)
        {
            case "豌豆战士":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].属性_名字 == "豌豆射手" && 属性_存在单位[i].经验_等级 >= 1) { return true; /*-- 允许升级 --*/ }
                    }
                }
                break;
            case "寒冰豌豆":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].属性_名字 == "豌豆射手" && 属性_存在单位[i].经验_等级 >= 1) { return true; /*-- 允许升级 --*/ }
                    }
                }
                break;
        }

        return 初判断A;
    }

    /// <summary>
    /// 钉耙 and 繁花轰击 can be used on any cell; 水壶 needs at least one unit that passes 判断_目标判断_水壶;
    /// other names are refused.
    /// </summary>
    private bool 判断_技能()
    {
        Manager_UI管理器 UIM = Manager_UI管理器.GetManager;
        switch (UIM.卡牌_选中卡牌.属性_单位名字)
        {
            case "钉耙": return true;
            case "繁花轰击": return true;
            case "水壶":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (判断_目标判断_水壶(属性_存在单位[i])) { return true; }
                    }
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Equipment goes on a ground unit that does not already wear the same item. 插花 also skips
    /// units tagged 花朵, and 锯齿叶 needs a unit tagged 绿叶. Other names are refused.
    /// </summary>
    private bool 判断_装备()
    {
        Manager_UI管理器 UIM = Manager_UI管理器.GetManager;
        switch (UIM.卡牌_选中卡牌.属性_单位名字)
        {
            case "绿叶印记":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].装备_名字 != "绿叶印记" && 属性_存在单位[i].种植_地面) { return true; }
                    }
                }
                break;
            case "坚果壳":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].装备_名字 != "坚果壳" && 属性_存在单位[i].种植_地面) { return true; }
                    }
                }
                break;
            case "插花":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].装备_名字 != "插花" && 属性_存在单位[i].种植_地面 && 属性_存在单位[i].标签_花朵 == false) { return true; }
                    }
                }
                break;
            case "锯齿叶":
                if (属性_存在单位.Count > 0)
                {
                    for (int i = 0; i < 属性_存在单位.Count; i++)
                    {
                        if (属性_存在单位[i].装备_名字 != "锯齿叶" && 属性_存在单位[i].种植_地面 && 属性_存在单位[i].标签_绿叶) { return true; }
                    }
                }
                break;
        }
        return false;
    }

    /*-- 目标判断 水壶 --*/
    private bool 判断_目标判断_水壶(Data_单位主属性 data)
    {
        // A watering target must be alive, share the card's faction, have none of the three 无法检测
        // flags set, and stand on the ground.
        Manager_UI管理器 UIM = Manager_UI管理器.GetManager;
        if (data.抗性_生命值 <= 0) { return false; }
        if (UIM.卡牌_选中卡牌.属性_阵营 != data.判断_阵营) { return false; }
        if (data.无法检测_真实 || data.无法检测_隐形 || data.无法检测_近战) { return false; }
        if (!data.种植_地面) { return false; }
        return true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The unit component is looked up on the collider's parent. Nothing here checks for
        // duplicates, and entries leave the list only when 更新_判断 finds them destroyed.
        Data_单位主属性 data = collision.transform.parent.GetComponent<Data_单位主属性>();
        if (data != null) { 属性_存在单位.Add(data); }
    }
}
