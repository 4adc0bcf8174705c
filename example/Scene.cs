// The host's part: what the Unity scene and the project settings would hold. Builds the managers,
// the camera, the UI (叶绿素 counter with its translated label, defeat screen, cards), five lanes
// with their nine columns and 45 tiles, the defeat boundary, the layer collision matrix and the
// Resources assets.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    // Layers (the project's settings): units of side 1 and 2 before and after lane entry, bullets,
    // and the field's triggers.
    public const int 层_单位1 = 6, 层_单位1行 = 7, 层_子弹1 = 8, 层_行 = 9, 层_单位2 = 10, 层_单位2行 = 11, 层_子弹2 = 12,
        层_列 = 13, 层_格子 = 14, 层_边界 = 15, 层_格子判断 = 16, 层_技能 = 17;

    public const int 行数 = 5, 列数 = 9;
    public const float 行高 = 1.5f, 列宽 = 1.2f, 列起点 = -4f;

    public static Manager_游戏管理器 游戏管理器;
    public static Manager_UI管理器 UI管理器;
    /// <summary>The counter's label: "叶绿素", or its English text when the setting 设置_英语 is 1.</summary>
    public static Text 叶绿素标题;
    public static Data_地图格子[,] 格子 = new Data_地图格子[行数 + 1, 列数 + 1];

    /// <summary>The ground y of lane 行 (1 at the top).</summary>
    public static float 行Y(int 行) => (3 - 行) * 行高;

    /// <summary>The centre x of column 列 (1 at the left).</summary>
    public static float 列X(int 列) => 列起点 + (列 - 1) * 列宽;

    /// <summary>Empties the engine and builds the scene; seeded so that runs repeat.</summary>
    public static void Build(int seed = 1)
    {
        Engine.Reset(seed);
        层矩阵();
        Prefabs.Resources资源();

        游戏管理器 = new GameObject("Manager_游戏管理器").AddComponent<Manager_游戏管理器>();
        游戏管理器.游戏属性_白天 = true;

        var 镜头 = new GameObject("Main Camera") { tag = "MainCamera" };
        镜头.transform.position = new Vector3(0.8f, 0, -10);
        镜头.AddComponent<Camera>();
        镜头.AddComponent<Manager_镜头管理器>();

        UI管理器 = new GameObject("Manager_UI管理器").AddComponent<Manager_UI管理器>();
        var 计数 = new GameObject("UI_叶绿素显示").AddComponent<Text>();
        计数.transform.position = new Vector3(120, 1000, 0);
        UI管理器.UI_叶绿素显示 = 计数;
        叶绿素标题 = new GameObject("UI_叶绿素标题").AddComponent<Text>();
        叶绿素标题.text = "叶绿素";
        叶绿素标题.gameObject.AddComponent<Data_文字翻译>().翻译En = "Chlorophyll";
        var 失败界面 = new GameObject("UI_失败界面");
        失败界面.SetActive(false);
        UI管理器.UI_失败界面 = 失败界面.transform;
        UI管理器.选项_菜单 = new GameObject("选项_菜单").AddComponent<Data_UI_选项>();

        for (int 行 = 1; 行 <= 行数; 行++)
        {
            var 地图行 = 触发器("行" + 行, 层_行, new Vector3(2, 行Y(行)), new Vector2(20, 行高)).AddComponent<Data_地图行主属性>();
            地图行.序号 = 行;
        }
        for (int 列 = 1; 列 <= 列数; 列++)
        {
            触发器("列" + 列, 层_列, new Vector3(列X(列), 0), new Vector2(列宽, 行高 * 行数)).AddComponent<Data_地图列主属性>();
            for (int 行 = 1; 行 <= 行数; 行++) 格子[行, 列] = 地图格子(行, 列);
        }
        触发器("失败边界", 层_边界, new Vector3(-6.5f, 0), new Vector2(1, 行高 * 行数)).AddComponent<Data_失败边界>();
    }

    /// <summary>The layer collision matrix: only these pairs touch.</summary>
    static void 层矩阵()
    {
        for (int a = 0; a < 32; a++)
            for (int b = 0; b < 32; b++) Physics2D.IgnoreLayerCollision(a, b);
        int[] 单位层 = { 层_单位1, 层_单位1行, 层_单位2, 层_单位2行 };
        foreach (int 单位 in 单位层)
            foreach (int 层 in new[] { 层_列, 层_边界, 层_子弹1, 层_子弹2 }) Physics2D.IgnoreLayerCollision(单位, 层, false);
        foreach (int 层 in new[] { 层_单位1, 层_单位2, 层_技能 }) Physics2D.IgnoreLayerCollision(层_行, 层, false);
        Physics2D.IgnoreLayerCollision(层_格子, 层_格子判断, false);
    }

    static GameObject 触发器(string 名字, int 层, Vector3 位置, Vector2 尺寸)
    {
        var 物体 = new GameObject(名字) { layer = 层 };
        物体.transform.position = 位置;
        物体.AddComponent<BoxCollider2D>().size = 尺寸;
        return 物体;
    }

    static Data_地图格子 地图格子(int 行, int 列)
    {
        var 物体 = 触发器("格子" + 行 + "_" + 列, 层_格子, new Vector3(列X(列), 行Y(行)), new Vector2(列宽, 行高));
        物体.tag = "地图格子";
        物体.AddComponent<SpriteRenderer>();
        var 标记 = new GameObject("UI_标记");
        标记.transform.SetParent(物体.transform, false);
        var 格 = 物体.AddComponent<Data_地图格子>();
        格.UI_标记 = 标记.AddComponent<SpriteRenderer>();
        // The last column is stone, the rest soil.
        格.地形_土地 = 列 < 列数;
        格.地形_石头 = 列 == 列数;
        格.属性_允许地面单位 = true;
        return 格;
    }

    /// <summary>A card of the UI, as the card bar would hold it.</summary>
    public static Data_UI_卡牌 卡牌(string 单位名字, Data_UI_卡牌.类型_卡牌类型 类型, GameObject 物体 = null)
    {
        var 卡牌 = new GameObject("卡牌_" + 单位名字).AddComponent<Data_UI_卡牌>();
        卡牌.属性_单位名字 = 单位名字;
        卡牌.属性_卡牌类型 = 类型;
        卡牌.属性_阵营 = 1;
        卡牌.物体_单位 = 物体;
        卡牌.地形适性_土地 = 1;
        卡牌.种植_普通 = true;
        卡牌.种植_地面 = true;
        return 卡牌;
    }

    /// <summary>Selects the card and clicks the tile, as the card bar and the event system do.</summary>
    public static void 使用(Data_UI_卡牌 卡牌, int 行, int 列)
    {
        UI管理器.卡牌_选中卡牌 = 卡牌;
        Engine.Step();
        格子[行, 列].事件_点击();
    }

    /// <summary>A zombie (or any unit) entering from the right end of lane 行.</summary>
    public static GameObject 出现(GameObject 预制体, int 行, float x = 9f)
        => Object.Instantiate(预制体, new Vector3(x, 行Y(行)), Quaternion.identity);
}
