using System.Linq;
using UnityEngine;

/// <summary>What the test classes share: units set into the scene as the game sets them, and a count of the objects in play.</summary>
static class Helpers
{
    /// <summary>The unit's prefab instantiated at x in lane 行, after one frame.</summary>
    public static Data_单位主属性 放置(GameObject 预制体, int 行, float x)
    {
        var 单位 = Object.Instantiate(预制体, new Vector3(x, Scene.行Y(行)), Quaternion.identity).GetComponent<Data_单位主属性>();
        Engine.Step();
        return 单位;
    }

    /// <summary>Plants the prefab by its card on the tile (行, 列), as the level does.</summary>
    public static Data_单位主属性 种植(GameObject 预制体, int 行, int 列)
    {
        string 名字 = 预制体.GetComponent<Data_单位主属性>().属性_名字;
        Scene.使用(Scene.卡牌(名字, Data_UI_卡牌.类型_卡牌类型.种植, 预制体), 行, 列);
        Engine.Step();
        return Scene.游戏管理器.Obj总单位集.Last(u => u != null && u.属性_名字 == 名字);
    }

    /// <summary>A zombie entering lane 行 at x; 站着 keeps it where it is (speed 0) so distances stay put.</summary>
    public static Data_单位主属性 僵尸(int 行, float x, string 防具 = "", float 防具生命值 = 0, bool 站着 = false)
    {
        var 单位 = Scene.出现(Zombies.普通僵尸(防具, 防具生命值), 行, x).GetComponent<Data_单位主属性>();
        if (站着) 单位.移动_移动速度 = 0;
        Engine.Step();
        return 单位;
    }

    /// <summary>How many clones of the prefab 名字 are in play.</summary>
    public static int 数量(string 名字) => Engine.SceneRoots.Count(o => o.name == 名字 + "(Clone)");
}
