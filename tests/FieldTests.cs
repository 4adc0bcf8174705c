/*
 * Drives the field through the Scene and Engine helpers. Each test builds a fresh scene with
 * Scene.Build, then places units or uses cards, and moves time on with Engine.Step or Engine.Run.
 * It then checks unit state, tile markers, UI values and the scene roots. A destroyed Unity object
 * is checked with == null, because Unity's overloaded equality reports it as null even while the
 * C# reference remains. Every test ends by requiring Engine.ErrorCount to be zero, so any error
 * counted during the run fails it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;
using 卡牌类型 = Data_UI_卡牌.类型_卡牌类型;

/// <summary>The field: 叶绿素, columns, tiles and cards, bullets, effects, the defeat boundary, English text.</summary>
public class FieldTests
{
    /// <summary>
    /// Only scene roots are searched, so the count covers spawned objects that sit at the top level
    /// of the scene, not children of other objects.
    /// </summary>
    static List<GameObject> 物体<T>() where T : class => Engine.SceneRoots.Where(o => o.GetComponent<T>() != null).ToList();

    /// <summary>
    /// Returns the marker sprite of one tile; the tests read its sprite name and whether its object
    /// is active.
    /// </summary>
    static SpriteRenderer 标记(int 行, int 列) => Scene.格子[行, 列].UI_标记;

    /// <summary>
    /// Spawns a 叶绿素 of the given kind at (x, y) with a starting velocity, and sets its landing
    /// height to row 3's y for every kind.
    /// </summary>
    static Data_叶绿素 叶绿素(Data_叶绿素.类型_叶绿素类型 类型, float x, float y, float 速度X, float 速度Y)
    {
        var 叶绿素 = Object.Instantiate(Field.叶绿素(类型), new Vector3(x, y), Quaternion.identity).GetComponent<Data_叶绿素>();
        叶绿素.速度_X速度 = 速度X;
        叶绿素.速度_Y速度 = 速度Y;
        叶绿素.位置_Y落点 = Scene.行Y(3);
        return 叶绿素;
    }

    [Fact]
    public void 产出的叶绿素落地自收集_天降的停在落点等拾取_收集后飞向计数器()
    {
        Scene.Build();
        // The 生产 kind is thrown up and to the right; by the 3 s mark it has landed, collected
        // itself and been destroyed, while 天降 is still waiting at its landing point.
        var 产出 = 叶绿素(Data_叶绿素.类型_叶绿素类型.生产, 0, 2, 1, 3);
        var 天降 = 叶绿素(Data_叶绿素.类型_叶绿素类型.天降, 2, 4, 0, -2);
        Engine.Run(3);

        Assert.True(产出 == null);
        Assert.Equal(new Vector3(2, Scene.行Y(3)), 天降.transform.position);
        Assert.Equal(25, Scene.UI管理器.属性_叶绿素);
        Assert.Equal("25", Scene.UI管理器.UI_叶绿素显示.text);

        // Picking it up raises the value at once, from 25 to 50. The sprite then flies toward
        // negative x and upward, is destroyed within a second, and only then is the label checked.
        天降.事件_拾取();
        Assert.Equal(50, Scene.UI管理器.属性_叶绿素);
        Engine.Run(0.2f);
        Assert.True(天降.transform.position.x < 0 && 天降.transform.position.y > Scene.行Y(3));
        Engine.Run(1);
        Assert.True(天降 == null);
        Assert.Equal("50", Scene.UI管理器.UI_叶绿素显示.text);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 绿化带_同列五株不加成_六株加成并带跟随效果_不重复生成_到期后消失()
    {
        Scene.Build();
        Scene.UI管理器.被动技能_绿化带 = true;
        // Five 豌豆射手 stand in rows 1 to 5 at column 5's x with 被动技能_绿化带 on. Five in one column is
        // not enough, so none gains the buff and no follower effect appears.
        var 植物 = Enumerable.Range(1, 5).Select(行 => 放置(Plants.豌豆射手(), 行, Scene.列X(5))).ToList();
        Engine.Run(2);
        Assert.All(植物, 单位 => Assert.Equal(0, 单位.状态_Buff_绿化带));
        Assert.Empty(物体<Buff_绿化带效果>());

        // A sixth plant in row 3, 0.2 off in x, still counts toward the same column. A second
        // later all six carry a buff above 2. After two more seconds exactly six effects exist,
        // one of them on the new plant, so renewal spawns no duplicates.
        植物.Add(放置(Plants.豌豆射手(), 3, Scene.列X(5) + 0.2f));
        Engine.Run(1);
        Assert.All(植物, 单位 => Assert.True(单位.状态_Buff_绿化带 > 2));
        Engine.Run(2);
        var 效果 = 物体<Buff_绿化带效果>();
        Assert.Equal(6, 效果.Count);
        Assert.Contains(效果, e => e.transform.position == 植物[5].transform.position);

        // With the skill off nothing renews, and 3.5 s is long enough for the running buffs and
        // their effects to expire.
        Scene.UI管理器.被动技能_绿化带 = false;
        Engine.Run(3.5f);
        Assert.Empty(物体<Buff_绿化带效果>());
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 种植卡_标记按地形_点击种下并取消选中()
    {
        Scene.Build();
        var 卡牌 = Scene.卡牌("豌豆射手", 卡牌类型.种植, Plants.豌豆射手());
        // Setting 地形适性_土地 on the card gives row 2 different marker sprites at columns 3 and 9, and
        // the column 9 marker is still shown.
        卡牌.地形适性_土地 = 2;
        Scene.UI管理器.卡牌_选中卡牌 = 卡牌;
        Engine.Step();
        Assert.Equal("UI_对话框_14", 标记(2, 3).sprite.name);
        Assert.Equal("UI_对话框_15", 标记(2, 9).sprite.name);
        Assert.True(标记(2, 9).gameObject.activeSelf);

        // Using the card plants one unit centred on tile (2, 3), clears the selected card and
        // hides that tile's marker.
        Scene.使用(卡牌, 2, 3);
        Engine.Step();
        var 植物 = Assert.Single(Scene.游戏管理器.Obj总单位集);
        Assert.Equal("豌豆射手", 植物.属性_名字);
        Assert.Equal(new Vector3(Scene.列X(3), Scene.行Y(2)), 植物.transform.position);
        Assert.Null(Scene.UI管理器.卡牌_选中卡牌);
        Assert.False(标记(2, 3).gameObject.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 种植卡点击已占用的格子被拒_格子不变卡牌仍选中_寒冰豌豆取代豌豆射手()
    {
        Scene.Build();
        var 卡牌 = Scene.卡牌("豌豆射手", 卡牌类型.种植, Plants.豌豆射手());
        Scene.使用(卡牌, 2, 3);
        Engine.Step();
        // Cleared first, so the check below shows that the rejected click did not set it.
        Scene.UI管理器.状态_点击事件 = false;
        var 格 = Scene.格子[2, 3];
        var 原有 = 格.属性_存在单位.ToList();

        // A second use on the occupied tile changes neither the tile's unit list nor the total
        // unit count. The card stays selected, and the marker stays hidden there while the free
        // tile (2, 4) still shows one.
        Scene.使用(卡牌, 2, 3);
        Engine.Step();
        Assert.Equal(原有, 格.属性_存在单位);
        Assert.Single(Scene.游戏管理器.Obj总单位集);
        Assert.False(Scene.UI管理器.状态_点击事件);
        Assert.Same(卡牌, Scene.UI管理器.卡牌_选中卡牌);
        Assert.False(标记(2, 3).gameObject.activeSelf);
        Assert.True(标记(2, 4).gameObject.activeSelf);

        // A 寒冰豌豆 planted over the 豌豆射手 takes its place.
        Scene.使用(Scene.卡牌("寒冰豌豆", 卡牌类型.种植, Plants.寒冰豌豆()), 2, 3);
        Engine.Step();
        // The replaced plant is destroyed, but the total unit list may still hold its dead
        // reference, so the single live unit is picked with a null filter.
        Assert.True(原有[0] == null);
        Assert.Equal("寒冰豌豆", Assert.Single(Scene.游戏管理器.Obj总单位集, u => u != null).属性_名字);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 升级卡只对1级以上豌豆射手_换成寒冰豌豆保留经验_铲子铲除()
    {
        Scene.Build();
        var 甲 = 放置(Plants.豌豆射手(), 2, Scene.列X(3));
        var 乙 = 放置(Plants.豌豆射手(), 4, Scene.列X(3));
        // Only 甲 gets 300 experience, so the upgrade card marks tile (2, 3) while tile (4, 3),
        // holding 乙, stays hidden.
        甲.经验_经验值 = 300;
        Engine.Step();
        var 升级 = Scene.卡牌("寒冰豌豆", 卡牌类型.升级, Plants.寒冰豌豆());
        Scene.UI管理器.卡牌_选中卡牌 = 升级;
        Engine.Step();
        Assert.Equal("UI_对话框_13", 标记(2, 3).sprite.name);
        Assert.True(标记(2, 3).gameObject.activeSelf);
        Assert.False(标记(4, 3).gameObject.activeSelf);

        // Clicking the unmarked tile does nothing, and 乙 survives, as checked below.
        Scene.格子[4, 3].事件_点击();
        Scene.使用(升级, 2, 3);
        Engine.Step();
        Assert.True(甲 == null);
        var 寒冰 = Scene.游戏管理器.Obj总单位集.Single(u => u.属性_名字 == "寒冰豌豆");
        Assert.Equal(new Vector3(Scene.列X(3), Scene.行Y(2)), 寒冰.transform.position);
        Assert.Equal(300, 寒冰.经验_经验值);
        Assert.True(乙 != null);

        // The marker sprite is read straight after use, before the step in which 乙 is removed.
        Scene.使用(Scene.卡牌("铲子", 卡牌类型.铲除), 4, 3);
        Assert.Equal("UI_对话框_16", 标记(4, 3).sprite.name);
        Engine.Step();
        Assert.True(乙 == null);
        Assert.True(寒冰 != null);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 水壶只浇本方地面单位_装备给格上地面单位并替换旧装备()
    {
        Scene.Build();
        var 植物 = 放置(Plants.豌豆射手(), 2, Scene.列X(3));
        // Offset 0.3 inside the same tile, so the plant and the zombie both stand on tile (2, 3).
        var 僵尸 = 放置(Zombies.普通僵尸(), 2, Scene.列X(3) + 0.3f);

        Scene.使用(Scene.卡牌("水壶", 卡牌类型.技能), 2, 3);
        Assert.Equal("UI_对话框_17", 标记(2, 3).sprite.name);
        // The watering can gives 10 to the plant and nothing to the zombie on the same tile.
        Assert.Equal(10, 植物.状态_水壶);
        Assert.Equal(0, 僵尸.状态_水壶);

        Scene.使用(Scene.卡牌("绿叶印记", 卡牌类型.装备), 2, 3);
        Assert.Equal("UI_对话框_18", 标记(2, 3).sprite.name);
        Assert.True(植物.装备_绿叶印记);
        // 锯齿叶 replaces 绿叶印记 on the plant, and the zombie gets no equipment from either card.
        Scene.使用(Scene.卡牌("锯齿叶", 卡牌类型.装备), 2, 3);
        Assert.Equal("锯齿叶", 植物.装备_名字);
        Assert.True(植物.装备_锯齿叶);
        Assert.False(植物.装备_绿叶印记);
        Assert.True(string.IsNullOrEmpty(僵尸.装备_名字));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 直线豌豆只打起点前方本行最近的敌人_跳过友军他行和身后的_飞出一行长后消失()
    {
        Scene.Build();
        // Targets are placed relative to the shooter's x: an ally 0.6 ahead, a zombie 0.8 behind,
        // one 1.5 ahead in row 2, and two standing zombies 2.5 and 3.5 ahead in row 3.
        var 射手 = 种植(Plants.豌豆射手(), 3, 5);
        float x = 射手.transform.position.x;
        var 友军 = 放置(Plants.坚果墙(), 3, x + 0.6f);
        var 身后 = 僵尸(3, x - 0.8f);
        var 他行 = 僵尸(2, x + 1.5f, 站着: true);
        // Moved to row 3's y while it remains a row 2 unit, so the lane check rests on the unit's
        // row, not on its position.
        他行.transform.position = new Vector3(x + 1.5f, Scene.行Y(3));
        var 近 = 僵尸(3, x + 2.5f, 站着: true);
        var 远 = 僵尸(3, x + 3.5f, 站着: true);

        Engine.Run(5);
        // After 5 s only the nearest enemy ahead in row 3 has taken damage; the 270 and 4000
        // values are the untouched health of the others.
        Assert.True(近.抗性_生命值 < 250);
        Assert.Equal(270, 远.抗性_生命值);
        Assert.Equal(270, 他行.抗性_生命值);
        Assert.Equal(270, 身后.抗性_生命值);
        Assert.Equal(4000, 友军.抗性_生命值);

        // With nothing left ahead, a pea in flight meets nothing and is spent 20 from its start.
        for (int 帧 = 0; 帧 < 100 && 数量("豌豆子弹") == 0; 帧++) Engine.Step();
        Object.Destroy(近.gameObject);
        Object.Destroy(远.gameObject);
        Engine.Step();
        Assert.Equal(1, 数量("豌豆子弹"));
        Engine.Run(3);
        Assert.Equal(0, 数量("豌豆子弹"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 断肢弧线飞起_弹两次_淡出后消失()
    {
        Scene.Build();
        var 僵尸 = 放置(Zombies.普通僵尸(), 3, 3);
        // A direct physical hit of 100 is enough to throw off the arm piece.
        输出.输出_伤害(僵尸.gameObject, null, 100, 0, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.直接, 1, 0);
        Engine.Step();
        var 断肢 = Engine.SceneRoots.Single(o => o.name == "断肢_胳膊(Clone)").GetComponent<Data_断肢主属性>();
        var 图片 = 断肢.图像.GetComponent<SpriteRenderer>();

        // Follows the piece's image height each frame. It records the highest point, counts a
        // bounce whenever a fall is followed by a rise, and keeps the lowest alpha seen.
        float 起点 = 断肢.图像.position.y, 最高 = 起点, 上一 = 起点, 透明 = 1;
        int 反弹 = 0;
        bool 下落 = false;
        for (int 帧 = 0; 断肢 != null && 帧 < 200; 帧++)
        {
            Engine.Step();
            float y = 断肢.图像.position.y;
            if (下落 && y > 上一) 反弹++;
            下落 = y < 上一;
            最高 = Mathf.Max(最高, y);
            上一 = y;
            透明 = System.Math.Min(透明, 图片.color.a);
        }
        Assert.True(断肢 == null);
        Assert.True(最高 > 起点 + 0.2f);
        Assert.Equal(2, 反弹);
        Assert.Equal(Scene.行Y(3) + 断肢.Y厚度, 上一, 3);
        Assert.True(透明 < 0.1f);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 技能效果_播放一次后消失()
    {
        Scene.Build();
        // Using the 繁花轰击 skill card at (2, 6) spawns exactly one animation effect, which is gone
        // within 1.1 s.
        Scene.使用(Scene.卡牌("繁花轰击", 卡牌类型.技能, Field.繁花轰击()), 2, 6);
        Engine.Step();
        var 效果 = Assert.Single(物体<Data_效果动画主属性>());
        Engine.Run(1.1f);
        Assert.True(效果 == null);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 失败边界_本方单位不触发_僵尸走到时失败并显示失败界面()
    {
        Scene.Build();
        // A plant at x -6.3 does not trigger defeat. A zombie placed at -5.5 does not trigger it
        // either until it has walked for a second; then defeat is set and the defeat screen is
        // shown.
        放置(Plants.豌豆射手(), 3, -6.3f);
        Engine.Step();
        Assert.False(Scene.UI管理器.状态_失败);

        放置(Zombies.普通僵尸(), 2, -5.5f);
        Assert.False(Scene.UI管理器.状态_失败);
        Engine.Run(1);
        Assert.True(Scene.UI管理器.状态_失败);
        Assert.True(Scene.UI管理器.UI_失败界面.gameObject.activeSelf);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 文字翻译_英语设置为1时显示英文_为0时保留原文()
    {
        Scene.Build();
        Engine.Step();
        Assert.Equal("叶绿素", Scene.叶绿素标题.text);

        Scene.Build();
        // Although it is set after Build, the preference changes the title by the next step.
        PlayerPrefs.SetInt("设置_英语", 1);
        Engine.Step();
        Assert.Equal("Chlorophyll", Scene.叶绿素标题.text);
    }
}
