/*
 * Shows a timed progress bar and then starts a scene load. Each physics step raises the fill by
 * fixedDeltaTime / loadingTime, and once it reaches 1 the scene manager loads the scene given to
 * SetLoadingScene. The isLoading flag makes that load happen once. Init defaults the time to 10 s,
 * so SetLoadingScene must be called before the fill completes.
 */
using UnityEngine;
using UnityEngine.UI;
using DebugTool;
/// <summary>
/// 控制loading面板进度
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    float loadingTime;
    SceneType sceneType;
    /// <summary>
    /// 帮助场景的通模拟过度加载速度
    /// </summary>
    float helpLoadingTime;
    Image fillImg;
    Text fillTxt;
    private void Awake()
    {
        Init();
    }
    void Init()
    {
        loadingTime = 10;
        helpLoadingTime = 0;
        fillImg = transform.Find("Root/BackImg/FillImg").GetComponent<Image>();
        fillTxt = transform.Find("Root/BackImg/FillTxt").GetComponent<Text>();
        fillImg.fillAmount = 0;
        fillTxt.text = "0%";
    }
    bool isLoading;//场景是否在加载中
    private void FixedUpdate()
    {
        // With loadingTime 2.6 and a 0.02 s step, each step adds about 0.0077, so the fill
        // completes after about 130 steps.
        helpLoadingTime += Time.fixedDeltaTime / loadingTime;
        fillImg.fillAmount = helpLoadingTime;
        // Rounding up shows 1% as soon as any progress exists.
        fillTxt.text = string.Format("{0}%", Mathf.CeilToInt(fillImg.fillAmount * 100));
        if (helpLoadingTime >= 1 && !isLoading)
        {
            Debuger.Log("正在加载" + sceneType + "场景");
            LoadScene(sceneType);
            isLoading = true;
        }
    }
    public void SetLoadingScene(float loadingTime, SceneType sceneType)
    {
        this.loadingTime = loadingTime;
        this.sceneType = sceneType;
    }
    void LoadScene(SceneType sceneType)
    {
        UnityTools.Base.UnityInstanceBase<GameFacade>.Instance.scenesMng.LoadingScene(sceneType);
    }
}
