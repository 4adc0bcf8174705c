using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI manager, one in the scene: the scene's settings, the selected card, the option menu, the
/// defeat screen and the collected 叶绿素 with its counter.
/// </summary>
public class Manager_UI管理器 : MonoBehaviour
{
    public static Manager_UI管理器 GetManager;

    [Header("沙盒")]
    public bool 沙盒_沙盒模式;

    [Header("被动技能")]
    public bool 被动技能_晋升;
    public bool 被动技能_绿化带;

    [Header("状态")]
    public bool 状态_点击事件;
    public bool 状态_失败;

    [Header("卡牌")]
    public Data_UI_卡牌 卡牌_选中卡牌;

    [Header("选项")]
    public Data_UI_选项 选项_菜单;

    [Header("属性")]
    public int 属性_叶绿素;

    [Header("UI")]
    public Transform UI_失败界面;
    public Text UI_叶绿素显示;

    void Awake()
    {
        GetManager = this;
    }

    void Update()
    {
        if (UI_叶绿素显示 != null) { UI_叶绿素显示.text = 属性_叶绿素.ToString(); }
    }
}
