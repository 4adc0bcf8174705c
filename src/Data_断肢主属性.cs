/*
 * Animates a thrown-off piece. The root drifts sideways while the child 图像 rises, falls, spins and
 * bounces on a floor. Start adds random amounts to each speed.
 */
using System;
using UnityEngine;

public class Data_断肢主属性 : MonoBehaviour
{
    public Transform 图像;
    public float 尺寸;
    public float Y落点;
    public float Y速度;
    public float Y厚度;
    public float X速度;
    public float R速度;
    public int 落地次数;
    public float 生命周期 = 3;

    void Start()
    {
        Y速度 += UnityEngine.Random.Range(3f, 5f);
        X速度 += UnityEngine.Random.Range(-4f, 4f);
        R速度 += UnityEngine.Random.Range(-1f, 1f);
        // Spin keeps only its sign; its size becomes a random 200 to 400.
        if (R速度 > 0) { R速度 = UnityEngine.Random.Range(200, 400); } else { R速度 = UnityEngine.Random.Range(-200, -400); }
    }

    void Update()
    {
        图像.GetComponent<SpriteRenderer>().sortingOrder = (int)(transform.position.y * -100) + 100;
        transform.Translate(new Vector2(X速度, 0) * 尺寸 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        图像.Translate(new Vector2(0, Y速度) * 尺寸 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度, Space.World);
        图像.Rotate(new Vector3(0, 0, R速度) * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度);
        Y速度 -= 16 * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        X速度 = Mathf.Lerp(X速度, 0, Time.deltaTime * 3f); R速度 = Mathf.Lerp(R速度, 0, Time.deltaTime * 3f);
        生命周期 -= 1.5f * Time.deltaTime * Manager_游戏管理器.GetManager.游戏属性_游戏速度;
        // From 3, lifetime reaches 1 after about 1.33 game seconds, fades until 0, then the piece
        // is destroyed.
        if (生命周期 <= 1) { 图像.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 生命周期); }
        if (生命周期 <= 0) { Destroy(gameObject); }
        if (图像.position.y < Y落点 + (Y厚度 * 尺寸)) 
        {
            图像.position = new Vector2(图像.position.x, Y落点 + (Y厚度 * 尺寸));
            落地次数 += 1;
            // The first landing bounces at speed 3 and the second at 1.5.
            if (落地次数 == 1) { Y速度 = 3; }
            if (落地次数 == 2) { Y速度 = 1.5f; }
        }
    }
}
