using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the grid cursor sprite. Each case picks an entry by its index in what Resources.LoadAll
/// returns for "UI_对话框", so changing that resource can change which sprite each case gets.
/// </summary>
public class 地图格子图标 
{
    //这里方便以后自定义调控

    public static void 输出_图片(地图格子图标类型 K, SpriteRenderer S)
    {
        Object[] A = Resources.LoadAll("UI_对话框");

        switch (K)
        {
            case 地图格子图标类型.种植:
                S.sprite = (Sprite)A[13];

                break;
            case 地图格子图标类型.种植_坏:
                S.sprite = (Sprite)A[15];

                break;
            case 地图格子图标类型.种植_好:
                S.sprite = (Sprite)A[14];

                break;
            case 地图格子图标类型.铲除:
                S.sprite = (Sprite)A[16];

                break;
            // Uses the same sprite as the 种植 case.
            case 地图格子图标类型.升级:
                S.sprite = (Sprite)A[13];

                break;
            case 地图格子图标类型.技能:
                S.sprite = (Sprite)A[17];

                break;
            case 地图格子图标类型.装备:
                S.sprite = (Sprite)A[18];

                break;
        }
    }
}
