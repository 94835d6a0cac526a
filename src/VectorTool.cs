/*
 * Converts a world position to a Canvas-relative UI offset: the screen point minus the screen
 * centre captured at type initialisation, divided by the Canvas x scale (width 1920, x 1160, scale
 * 2 gives 100).
 */
using UnityEngine;

public class VectorTool
{
    static float screenX = Screen.width / 2f;
    static float screenY = Screen.height / 2f;
    static float canvasScale = 0;
    /// <summary>
    /// 世界坐标 转UGUI屏幕坐标,使用时,需要把需要移动的物体设为UGUI物体,以Canvas为父物体
    /// </summary>
    /// <param name="vec"></param>
    /// <returns></returns>
    public static Vector3 WordToScreen(Vector3 vec)
    {
        if (canvasScale == 0)
        {
            canvasScale = GameObject.Find("Canvas").transform.localScale.x;
        }
        Vector3 screen = Camera.main.WorldToScreenPoint(vec);
        float posX = screen.x - screenX;
        float posY = screen.y - screenY;
        return new Vector3(posX, posY, 0) / canvasScale;
    }
}
