/*
 * Sets a map-cell icon sprite from a fixed index into everything loaded from the Resources path
 * "UI_对话框". 种植 and 升级 share index 13, and kinds without a case leave the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class 地图格子图标 
{
    //这里方便以后自定义调控

    public static void 输出_图片(地图格子图标类型 类型, SpriteRenderer 图像)
    {
        // Loads the whole set on each call and casts by position, so asset order must keep these
        // indices valid.
        Object[] 图片集 = Resources.LoadAll("UI_对话框");

        switch (类型)
        {
            case 地图格子图标类型.种植:
                图像.sprite = (Sprite)图片集[13];

                break;
            case 地图格子图标类型.种植_坏:
                图像.sprite = (Sprite)图片集[15];

                break;
            case 地图格子图标类型.种植_好:
                图像.sprite = (Sprite)图片集[14];

                break;
            case 地图格子图标类型.铲除:
                图像.sprite = (Sprite)图片集[16];

                break;
            case 地图格子图标类型.升级:
                图像.sprite = (Sprite)图片集[13];

                break;
            case 地图格子图标类型.技能:
                图像.sprite = (Sprite)图片集[17];

                break;
            case 地图格子图标类型.装备:
                图像.sprite = (Sprite)图片集[18];

                break;
        }
    }
}
