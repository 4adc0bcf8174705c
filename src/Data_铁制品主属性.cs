using UnityEngine;

/// <summary>
/// The metal item a unit carries: its current image (swapped as the armour wears) and the Spine
/// bone it sits on, read by the magnet that pulls it.
/// </summary>
public class Data_铁制品主属性 : MonoBehaviour
{
    /*-- 属性 --*/
    [Header("属性")]
    public Sprite 属性_铁制品图像;
    public string 属性_铁制品位置;
}
