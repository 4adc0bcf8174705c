using UnityEngine;

/// <summary>
/// An option button of the UI; while it is selected, clicks on map tiles are ignored.
/// </summary>
public class Data_UI_选项 : MonoBehaviour
{
    public bool 状态_选中;
}
