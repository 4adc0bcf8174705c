/*
 * Spawns zombies through Scene.出现, as the level does, and checks their targeting, wound stages,
 * death paths, headgear wear, the flag buff, and the pigeon-keeper and pigeon behaviours. The
 * local 出现 steps the engine once after spawning, so the unit's first update has run before a test
 * acts on it. 伤害 deals a direct physical hit whose armour piercing defaults to 1. Pieces and
 * effects are counted by clone name through 数量, and removed units are checked with == null.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

/// <summary>The zombies, each started from its prefab as the level starts it.</summary>
public class ZombieTests
{
    static Data_单位主属性 出现(GameObject 预制体, int 行, float x)
    {
        var 单位 = Scene.出现(预制体, 行, x).GetComponent<Data_单位主属性>();
        Engine.Step();
        return 单位;
    }

    /// <summary>
    /// A 防具穿透 of 0 sends the hit into the headgear, as the 路障 and 铁桶 test relies on.
    /// </summary>
    static void 伤害(Data_单位主属性 目标, float 伤害, float 防具穿透 = 1)
        => 输出.输出_伤害(目标.gameObject, null, 伤害, 0, 0, 1, 伤害_属性类型.物理, 伤害_弹药类型.直接, 1, 防具穿透);

    [Fact]
    public void 普通僵尸_停在最近的植物前啃咬_别行和身后的植物不挡路()
    {
        Scene.Build();
        var 植物 = 放置(Plants.豌豆射手(), 5, Scene.列X(6));
        var 别行植物 = 放置(Plants.豌豆射手(), 3, 2f);
        var 身后植物 = 放置(Plants.豌豆射手(), 4, 4.6f);
        var 僵尸 = 出现(Zombies.普通僵尸(), 5, 4f);
        var 路过 = 出现(Zombies.普通僵尸(), 4, 4f);

        // Bitten twice within 10 s.
        for (int i = 0; i < 500 && 植物.抗性_生命值 > 200; i++) Engine.Step();

        Assert.Equal(200, 植物.抗性_生命值);
        Assert.Same(植物, 僵尸.判断_当前目标);
        // The zombie halts between x 2.3 and 2.7, short of the plant standing at column 6's x.
        Assert.InRange(僵尸.transform.position.x, 2.3f, 2.7f);
        // Lane 4 holds only a plant behind it, and the plant of lane 3 is in another lane.
        Assert.Null(路过.判断_当前目标);
        // It has walked past x 2, where the row 3 plant stands, and is still in its walk
        // animation.
        Assert.True(路过.transform.position.x < 2f);
        Assert.Equal("walk", 路过.动画_当前动画);
        Assert.Equal(300, 别行植物.抗性_生命值);
        Assert.Equal(300, 身后植物.抗性_生命值);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 普通僵尸_打到半血掉胳膊_尸体生命掉头_腐烂后DEATH_END移除()
    {
        Scene.Build();
        var 僵尸 = 出现(Zombies.普通僵尸(), 5, 8f);

        // 100 damage takes off the arm but not the head; a further 90 drops the head and moves
        // 抗性_生命值_状态 to 2.
        伤害(僵尸, 100);
        Engine.Step();
        Assert.Equal(1, 数量("断肢_胳膊"));
        Assert.Equal(0, 数量("断肢_头部"));

        伤害(僵尸, 90);
        Engine.Step();
        Assert.Equal(1, 数量("断肢_头部"));
        Assert.Equal(2, 僵尸.抗性_生命值_状态);

        // 90 of corpse health rots at a quarter a second, then the fall plays to DEATH_END.
        Engine.Run(4);
        // After 4 s the death animation is playing, and within 3 s more the unit is removed with
        // no ash or electric effect.
        Assert.Equal("death", 僵尸.动画_当前动画);
        Engine.Run(3);
        Assert.True(僵尸 == null);
        Assert.Equal(0, 数量("灰烬死亡") + 数量("电击死亡"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 普通僵尸_电击或灰烬死亡生成效果代替断头_死亡标记只管当帧()
    {
        Scene.Build();
        var 电击 = 出现(Zombies.普通僵尸(), 3, 8f);
        var 灰烬 = 出现(Zombies.普通僵尸(), 4, 8f);
        var 过期 = 出现(Zombies.普通僵尸(), 5, 8f);

        // Each flag is set in the same frame as the killing hit, so both deaths spawn their effect
        // instead of dropping a head.
        电击.抗性_电击死亡 = true;
        伤害(电击, 300);
        灰烬.抗性_灰烬死亡 = true;
        伤害(灰烬, 300);
        // The flag set a frame before the killing hit is cleared again: a plain death.
        过期.抗性_电击死亡 = true;
        Engine.Step();
        伤害(过期, 300);
        Engine.Step();

        Assert.True(电击 == null);
        Assert.True(灰烬 == null);
        // Only one 电击死亡 exists, because 过期's flag did not outlast the step before its hit; its
        // plain death gives the single head piece.
        Assert.Equal(1, 数量("电击死亡"));
        // The ash draws in the sorting order of the unit's ground y.
        var 灰烬效果 = Engine.SceneRoots.Single(o => o.name == "灰烬死亡(Clone)");
        Assert.Equal((int)(Scene.行Y(4) * -100), 灰烬效果.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingOrder);
        Assert.Equal(1, 数量("断肢_头部"));
        Assert.True(过期 != null);

        // The effects play once and go.
        Engine.Run(2);
        Assert.Equal(0, 数量("电击死亡") + 数量("灰烬死亡"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 路障和铁桶_防具三段磨损后掉落_铁桶图像随之换_被磁力吸走时不掉()
    {
        Scene.Build();
        foreach (string 防具 in new[] { "路障", "铁桶" })
        {
            // Each pass spawns a fresh zombie with 300 headgear health. Hits with 防具穿透 0 go to the
            // headgear: 110 moves its state from 1 to 2 with modifier 0.5, 100 more moves it to 3
            // with 0.25, and the last 90 moves it to 4, where the piece falls.
            var 僵尸 = 出现(Zombies.普通僵尸(防具, 300), 5, 8f);
            var ai = 僵尸.GetComponent<AI_普通僵尸>();
            Assert.Equal(1, 僵尸.抗性_防具_生命值状态);

            伤害(僵尸, 110, 防具穿透: 0);
            Engine.Step();
            Assert.Equal(2, 僵尸.抗性_防具_生命值状态);
            Assert.Equal(0.5f, 僵尸.状态_防具损坏修正);

            伤害(僵尸, 100, 防具穿透: 0);
            Engine.Step();
            Assert.Equal(3, 僵尸.抗性_防具_生命值状态);
            Assert.Equal(0.25f, 僵尸.状态_防具损坏修正);
            if (防具 == "铁桶") Assert.Equal("铁桶3", ai.Data_铁制品.属性_铁制品图像.name);

            伤害(僵尸, 90, 防具穿透: 0);
            Engine.Step();
            Assert.Equal(4, 僵尸.抗性_防具_生命值状态);
            Assert.False(僵尸.判断_标签_铁制品);
            Assert.Equal(1, 数量("断肢_" + 防具));
            // Body health is still 270 after all three hits, so none of the 300 damage reached the
            // body.
            Assert.Equal(270, 僵尸.抗性_生命值);
        }

        // The magnet takes the bucket: the headgear goes, no piece falls.
        var 吸走 = 出现(Zombies.普通僵尸("铁桶", 300), 4, 8f);
        Assert.True(吸走.判断_标签_铁制品);
        // The magnet message sets the headgear state to 4 at once, and the count of 铁桶 pieces
        // stays at 1, the one left by the loop.
        吸走.SendMessage("事件响应_吸取铁制品");
        Engine.Step();
        Assert.Equal(4, 吸走.抗性_防具_生命值状态);
        Assert.False(吸走.判断_标签_铁制品);
        Assert.Equal(1, 数量("断肢_铁桶"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 旗帜僵尸_活着时给各行的普通类僵尸加旗帜_不给植物和小鬼_成尸体后不再续()
    {
        Scene.Build();
        var 旗帜 = 出现(Zombies.旗帜僵尸(), 5, 8f);
        var 普通 = 出现(Zombies.普通僵尸(), 1, 8f);
        var 小鬼 = 出现(Zombies.小鬼僵尸(), 2, 8f);
        var 植物 = 放置(Plants.豌豆射手(), 3, Scene.列X(1));

        // Within half a second the flag reaches the 普通 zombie in row 1 and the bearer itself, but
        // not the 小鬼 or the plant.
        Engine.Run(0.5f);
        Assert.True(普通.状态_旗帜 > 0);
        Assert.True(旗帜.状态_旗帜 > 0);
        Assert.Equal(0, 小鬼.状态_旗帜);
        Assert.Equal(0, 植物.状态_旗帜);
        // The flag speeds the walk up by 0.4.
        Assert.Equal(0.7f, 普通.移动_当前速度, 3);

        // 200 damage turns the bearer into a corpse. After 3.2 s the flag has run out on 普通, and
        // its speed has dropped from 0.7 back to 0.5.
        伤害(旗帜, 200);
        Engine.Run(3.2f);
        Assert.True(普通.状态_旗帜 <= 0);
        Assert.Equal(0.5f, 普通.移动_当前速度, 3);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 小鬼僵尸_走过身后的植物_啃咬身前的()
    {
        Scene.Build();
        var 身后 = 放置(Plants.豌豆射手(), 5, Scene.列X(8));
        var 身前 = 放置(Plants.豌豆射手(), 5, Scene.列X(6));
        // Over 5 s, the plant at column 8's x is never bitten, while the one at column 6's x
        // becomes the target and drops to 240 or less.
        var 小鬼 = 出现(Zombies.小鬼僵尸(), 5, 3.5f);

        Engine.Run(5);

        Assert.Same(身前, 小鬼.判断_当前目标);
        Assert.True(身前.抗性_生命值 <= 240, "bitten at least twice: " + 身前.抗性_生命值);
        Assert.Equal(300, 身后.抗性_生命值);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 养鸽僵尸_技能就绪且身前无目标_向周围格子的行投五个面包屑_断臂后不投()
    {
        Scene.Build();
        var 养鸽 = Scene.出现(Zombies.养鸽僵尸(), 5, 6f).GetComponent<Data_单位主属性>();
        var 断臂 = Scene.出现(Zombies.养鸽僵尸(), 1, 6f).GetComponent<Data_单位主属性>();
        foreach (var 单位 in new[] { 养鸽, 断臂 })
        {
            var ai = 单位.GetComponent<AI_养鸽僵尸>();
            // Filling 技能_间隔 to its cap makes the skill ready on the first update, so both zombies
            // enter spell together.
            ai.技能_间隔 = ai.技能_间隔上限;
        }
        // 120 damage takes the arm off 断臂 before its cast. It still enters spell, but only five
        // crumbs appear, all from 养鸽 in row 5.
        伤害(断臂, 120);
        Engine.Step();
        Assert.Equal("spell", 养鸽.动画_当前动画);
        Assert.Equal("spell", 断臂.动画_当前动画);

        Engine.Run(1);
        var 面包屑 = Engine.SceneRoots.Where(o => o.name == "面包屑(Clone)").Select(o => o.GetComponent<Data_子弹主属性>()).ToList();
        Assert.Equal(5, 面包屑.Count);
        Assert.All(面包屑, b => Assert.Equal(5, b.判断_行));
        // Its box (10 x 6, 1 up) reaches the tiles of lanes 2 to 5; the five crumbs go round those
        // rows, 0.53 below each tile's centre.
        var 行 = 面包屑.Select(b => 3 - Mathf.RoundToInt((b.移动_目标点.y + 0.53f) / Scene.行高)).Distinct().OrderBy(y => y).ToList();
        Assert.Equal(new[] { 2, 3, 4, 5 }, 行);
        // Every target x falls between 4 and 8, around the thrower standing at 6.
        Assert.All(面包屑, b => Assert.InRange(b.移动_目标点.x, 4f, 8f));

        // They land on their points and go; the thrower walks on.
        Engine.Run(2);
        Assert.Equal(0, 数量("面包屑"));
        Assert.Equal("walk", 养鸽.动画_当前动画);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 养鸽僵尸_两株植物都在咬范围内_咬最近的()
    {
        Scene.Build();
        var 近 = 放置(Plants.豌豆射手(), 5, 2f);
        var 远 = 放置(Plants.豌豆射手(), 5, 1.7f);
        // The zombie at 2.3 has the plant at 2 nearer than the one at 1.7, and in 2 s only the
        // nearer one is bitten.
        var 养鸽 = 出现(Zombies.养鸽僵尸(), 5, 2.3f);

        Engine.Run(2);

        Assert.Same(近, 养鸽.判断_当前目标);
        Assert.True(近.抗性_生命值 < 300);
        Assert.Equal(300, 远.抗性_生命值);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 僵尸鸽子_在2点5高飞_落在目标上啄_目标没了再飞起()
    {
        Scene.Build();
        var 植物 = 放置(Plants.豌豆射手(), 5, Scene.列X(6));
        var 鸽子 = 出现(Zombies.僵尸鸽子(), 5, 4f);

        // After 1 s the pigeon flies at height 2.5 with flying collision. By 3.5 s it has landed
        // with ground collision and has pecked the plant.
        Engine.Run(1);
        Assert.Equal(2.5f, 鸽子.判断_高度);
        Assert.Equal(单位_碰撞类型.飞行, 鸽子.判断_碰撞类型);
        Assert.Equal("fly", 鸽子.动画_当前动画);

        Engine.Run(2.5f);
        Assert.Equal(0, 鸽子.判断_高度);
        Assert.Equal(单位_碰撞类型.地面, 鸽子.判断_碰撞类型);
        Assert.True(植物.抗性_生命值 < 300);

        // With its target gone it takes off again and moves more than 0.5 toward negative x within
        // a second.
        Object.Destroy(植物.gameObject);
        float x = 鸽子.transform.position.x;
        Engine.Run(1);
        Assert.Equal(2.5f, 鸽子.判断_高度);
        Assert.Equal("fly", 鸽子.动画_当前动画);
        Assert.True(鸽子.transform.position.x < x - 0.5f);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void 僵尸鸽子_晕厥时落下_死亡时落下并生成效果_前帧的电击标记不算_DEATH_END后移除()
    {
        Scene.Build();
        var 鸽子 = 出现(Zombies.僵尸鸽子(), 5, 8f);

        // A 1 s stun brings the pigeon down to height 0 in its yj animation; once the stun ends it
        // climbs back to 2.5.
        输出.输出_状态(鸽子, "晕厥", 1);
        Engine.Run(0.5f);
        Assert.Equal("yj", 鸽子.动画_当前动画);
        Assert.Equal(0, 鸽子.判断_高度);
        // Stun over: it takes off again.
        Engine.Run(1);
        Assert.Equal(2.5f, 鸽子.判断_高度);

        // An electric mark from an earlier frame is gone: the killing hit is a plain death.
        鸽子.抗性_电击死亡 = true;
        Engine.Step();
        // The killing hit of 100 starts death, leaves one 鸽子羽毛 and no electric effect. The pigeon
        // falls to height 0 within 0.5 s and is removed by 2 s.
        伤害(鸽子, 100);
        Engine.Step();
        Assert.Equal("death", 鸽子.动画_当前动画);
        Assert.Equal(0, 数量("电击死亡"));
        Assert.Equal(1, 数量("鸽子羽毛"));
        Engine.Run(0.5f);
        Assert.Equal(0, 鸽子.判断_高度);
        Engine.Run(1.5f);
        Assert.True(鸽子 == null);
        Assert.Equal(0, Engine.ErrorCount);
    }
}
