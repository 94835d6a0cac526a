/*
 * Uses the singleton's coroutine to download the first icon URL in MediaTool's UrlModel. Once the
 * WWW finishes, it sets the image's sprite to the whole texture with a centred pivot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityTools.Base;

/// <summary>
/// 加载广告图标
/// </summary>
public class WwwTool : UnityInstanceBase<WwwTool>
{
    public void SetAdvertIcon(Image image)
    {
        StartCoroutine(LoadIcon(image));
    }

    IEnumerator LoadIcon(Image image)
    {
        WWW www = new WWW(MediaTool.Instance.UrlModel.data[0].icon);
        yield return www;
        Texture2D texture = www.texture;
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));
    }
}
