using UnityEngine;

/// <summary>
/// Camera manager on the camera: a shake moves the camera by a random offset that dies away.
/// </summary>
public class Manager_镜头管理器 : MonoBehaviour
{
    public static Manager_镜头管理器 GetManager;

    private float 震动_强度;
    private Vector3 震动_偏移;

    void Awake()
    {
        GetManager = this;
    }

    void Update()
    {
        // Last frame's offset is taken back before the new one is applied, so the camera stays
        // where it was put. The shake fades in real time, so it also settles while paused.
        震动_强度 = Mathf.Lerp(震动_强度, 0f, Time.deltaTime * 5f);
        transform.position -= 震动_偏移;
        震动_偏移 = new Vector3(Random.Range(-震动_强度, 震动_强度), Random.Range(-震动_强度, 震动_强度), 0);
        transform.position += 震动_偏移;
    }

    public void 震动(float 强度)
    {
        震动_强度 = Mathf.Max(震动_强度, 强度);
    }
}
