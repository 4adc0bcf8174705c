using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game manager, one in the scene: game speed, day or night, every unit, the units registered
/// per lane, and the shared offset that staggers the units' periodic target scans.
/// </summary>
public class Manager_游戏管理器 : MonoBehaviour
{
    public static Manager_游戏管理器 GetManager;

    [Header("游戏属性")]
    public float 游戏属性_游戏速度 = 1f;
    public bool 游戏属性_白天;

    [Header("单位")]
    public List<Data_单位主属性> Obj总单位集 = new List<Data_单位主属性>();

    [Header("检测单位")]
    public float 检测单位_时间点;
    public float 检测单位_时间间隔 = 0.2f;
    public float 检测单位_时间上限 = 0.2f;

    // Lane number to the units that entered that lane. A lane no unit has entered has no list.
    private Dictionary<int, List<Data_单位主属性>> 单位集_行 = new Dictionary<int, List<Data_单位主属性>>();

    void Awake()
    {
        GetManager = this;
    }

    void Update()
    {
        // Destroyed units compare equal to null; they are dropped so the lane lists do not grow.
        foreach (List<Data_单位主属性> 单位集 in 单位集_行.Values) { 单位集.RemoveAll(单位 => 单位 == null); }
    }

    /// <summary>
    /// Registers a unit in lane 行. Colliders without a unit arrive as null and are not kept; a
    /// unit entering the same lane again is kept once.
    /// </summary>
    public void 单位集_添加(int 行, Data_单位主属性 单位)
    {
        if (单位 == null) { return; }
        if (!单位集_行.ContainsKey(行)) { 单位集_行[行] = new List<Data_单位主属性>(); }
        if (!单位集_行[行].Contains(单位)) { 单位集_行[行].Add(单位); }
    }

    public List<Data_单位主属性> 单位集_获取(int 行)
    {
        List<Data_单位主属性> 单位集;
        单位集_行.TryGetValue(行, out 单位集);
        return 单位集;
    }
}
