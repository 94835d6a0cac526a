/*
 * Creates a text message under the object named Canvas, on top of the other UI, and colors it. The
 * text moves up 100 units over moveTime, then fades out over stayTime and is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 飘字提示: 上移后淡出并销毁
/// </summary>
public class MessageTool
{
    public static void ShowMessage(string msg, ColorType color = ColorType.White, float moveTime = .5f, float stayTime = 1f)
    {
        GameObject msgObj = Object.Instantiate(Resources.Load<GameObject>("UIPanel/MessageTxt"), GameObject.Find("Canvas").transform, false);
        msgObj.transform.SetAsLastSibling();
        Text msgTxt = msgObj.GetComponent<Text>();
        msgTxt.text = msg;
        switch (color)
        {
            case ColorType.White:
                msgTxt.color = Color.white;
                break;
        }
        // With the defaults, the message rises for 0.5 s and then fades for 1 s before it is
        // removed.
        msgObj.transform.DOLocalMoveY(msgObj.transform.localPosition.y + 100, moveTime).OnComplete(() =>
        {
            msgTxt.DOFade(0, stayTime).OnComplete(() =>
            {
                Object.Destroy(msgObj);
            });
        });
    }
}
