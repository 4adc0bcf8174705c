using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating damage or heal number: shows the rounded value in its colour, rises, fades out and is
/// gone after one second of game time.
/// </summary>
public class Data_伤害文字 : MonoBehaviour
{
    /*-- 属性 --*/
    [Header("属性")]
    public float 属性_伤害值;
    public Color 属性_颜色;

    private Text 文字;
    private float 生命周期 = 1f;

    void Start()
    {
        文字 = GetComponentInChildren<Text>();
        文字.text = Mathf.RoundToInt(属性_伤害值).ToString();
        文字.color = 属性_颜色;
    }

    void Update()
    {
        float 帧时间 = Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        transform.Translate(new Vector3(0, 1f, 0) * 帧时间, Space.World);
        生命周期 -= 帧时间;
        文字.color = new Color(属性_颜色.r, 属性_颜色.g, 属性_颜色.b, 属性_颜色.a * 生命周期);
        if (生命周期 <= 0) { Destroy(gameObject); }
    }
}
