/*
 * Bridges Unity and the native Android layer through JSON messages. Each outgoing request builds a
 * JsonModel whose Data.FucId holds a FucIDType, serializes it with JsonUtility and passes it to
 * the static UnityCallBack on the current activity. SDKAction is the entry point that routes an
 * action type to these senders. Replies arrive as JSON strings in SDKCallBack, which parses them
 * and passes them to OnResponse. Only a GetAdvertURL reply leads further: it builds a request
 * string that LoadJsonModel downloads, filters and stores on MediaTool. The component persists
 * across scene loads.
 */
using UnityEngine;
using System.Collections;
using DebugTool;
using UnityTools.Base;

public class SDKTool : UnityInstanceBase<SDKTool>
{
    /// <summary>
    /// Native import for iOS builds, where "__Internal" binds to code linked into the app; the
    /// Android paths below call a Java static with the same name instead.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("__Internal")]
    private static extern void UnityCallBack(string jsonData); //IOS

    /// <summary>
    /// Resolved through the GameFacade singleton on every access instead of being cached.
    /// </summary>
    private UIManager uiMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.uiMng;
        }
    }
    private BattleSystem battleSystem
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.gameMng.battleSystem;
        }
    }
    public void ShowSelf()
    {
        Debuger.LogError("SDKTool - 我出现了！");
    }
    protected override void Awake()
    {
        // Keeps this object across scene changes, so loadingIndex and the last panelType survive
        // them.
        DontDestroyOnLoad(this.gameObject);
        base.Awake();
    }

    /// <summary>
    /// SDK事件
    /// </summary>
    public void SDKAction(SDKActionType sDKActionType, PanelType panelType = PanelType.MainPanel, bool boo = true, string advertId = "", string android_package = "")
    {
        // Each case uses only its own parameters: panelType for Advert and Banner, boo for Banner,
        // and advertId and android_package for OpenURLAdvert. Pay and AwardOver call empty
        // methods.
        switch (sDKActionType)
        {
            case SDKActionType.Advert:
                AdvertAction(panelType);
                break;
            case SDKActionType.Pay:
                PayAction();
                break;
            case SDKActionType.LoadingOver:
                LoadingOverAction();
                break;
            case SDKActionType.AwardOver:
                AwardOverAction();
                break;
            case SDKActionType.Banner:
                IsOpenBanner(panelType, boo);
                break;
            case SDKActionType.GetAdvertURL:
                GetAdvertURL();
                Debuger.LogError("GetAdvertURL");
                break;
            case SDKActionType.OpenURLAdvert:
                OpenURLAdvert(advertId, android_package);
                Debuger.LogError("OpenURLAdvert");
                break;
        }
    }

    #region 具体事件实现
    /// <summary>
    /// Panel of the most recent ad request, assigned by AdvertAction.
    /// </summary>
    PanelType panelType;
    private void AdvertAction(PanelType panelType)
    {
        this.panelType = panelType;
        Debuger.LogError("调用安卓通用广告~");
        AndroidAdvert();
    }
    private void PayAction()
    {

    }

    /// <summary>
    /// Counts LoadingOver messages sent. AndroidLoadingOver sends only while it is 0, so this
    /// component sends the notice at most once.
    /// </summary>
    int loadingIndex;

    private void LoadingOverAction()
    {
        AndroidLoadingOver();
    }
    private void AwardOverAction()
    {

    }
    private void IsOpenBanner(PanelType panelType = PanelType.SaberPanel, bool boo = true)
    {
        Debuger.LogError("调用安卓横幅广告~");
        AndroidIsOpenBanner(panelType, boo);
    }
    #endregion

    #region 具体时间实现


    /// <summary>
    /// 获取广告地址,解析connect方法传入的参数<FucIDType.GetAdvertURL>
    /// </summary>
    public void GetAdvertURL()
    {
        // Each sender repeats this: fetch UnityPlayer.currentActivity and call its static
        // UnityCallBack with one JSON string.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        JsonModel jm = new JsonModel();
        jm.TypeID = 1;
        JsonData data = new JsonData();
        jm.Data = data;
        jm.Data.FucId = (int)FucIDType.GetAdvertURL;
        // The request sends Code "true". The answer comes back later through SDKCallBack as a
        // GetAdvertURL reply whose Code holds the query part.
        jm.Data.Code = "true";//获取广告是否成功
        string json = JsonUtility.ToJson(jm);
        jo.CallStatic("UnityCallBack", json);

    }
    /// <summary>
    /// 分装url
    /// </summary>
    /// <param name="url">广告地址参数</param>
    public void GetAdvertURLCallBack(string url)
    {
        Debuger.LogError("GetAdvertURLCallBack");
        // The reply's Code is appended raw after the fixed request path's '?', so it must already
        // be a valid query string. The result is kept on MediaTool before the download starts.
        ClassInstanceBase<MediaTool>.Instance.SDKUrl = "http://ad.adnetwork.example/index.php/sdk/Advertise/DownEvent?" + url;
        SetUrlModel(ClassInstanceBase<MediaTool>.Instance.SDKUrl);



    }

    public void SetUrlModel(string url)
    {
        Debuger.LogError("SetUrlModel");
        string path = url;
        // The download runs as a coroutine, so MediaTool.UrlModel is updated later, not by the
        // time this method returns.
        StartCoroutine(LoadJsonModel(path));
    }
    IEnumerator LoadJsonModel(string path)
    {
        Debuger.LogError(">>>>>>访问加载url:【" + path + "】>>>>>>>>");
        WWW www = new WWW(path);
        yield return www;
        string jsonData = www.text;
        // An empty or null response ends the coroutine and leaves MediaTool's previous UrlModel in
        // place.
        if (jsonData == null || jsonData == string.Empty)
        {
            Debuger.LogError("访问加载url:【" + path + "】的时候;获取的是Null/空字符json");
            yield break;
        }
        else
        {
            Debuger.LogError("访问加载url:【" + path + "】的时候;获取的json为:【" + path + "】");
            UrlModel urlModel = JsonUtility.FromJson<UrlModel>(jsonData);
            //返回数据中的event字段被JsonUtility省略;因此使用LitJson获得
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(jsonData);
            if (data["data"] != null && data["data"].ToString() != string.Empty)
            {
                // Walks backwards so Remove does not shift entries still to be visited; it assumes
                // urlModel.data has the same order and length as the raw array. Entries whose
                // event is openwx get it copied into _event, and all others are removed: events
                // [openwx, x, openwx] leave two entries.
                for (int i = data["data"].Count - 1; i >= 0; i--)
                {
                    string eventTest = data["data"][i]["event"].ToString();
                    if (eventTest == "openwx")
                    {
                        urlModel.data[i]._event = data["data"][i]["event"].ToString();

                    }
                    else
                    {
                        urlModel.data.Remove(urlModel.data[i]);
                    }
                }


            }


            // The filtered model replaces MediaTool's value even when no entries are left.
            ClassInstanceBase<MediaTool>.Instance.UrlModel = urlModel;
        }
    }
  
   


   
    
    public void OpenURLAdvert(string advertId, string android_package)
    {
        Debuger.LogError("advertId:" + advertId + "----android_package:" + android_package);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        JsonModel jm = new JsonModel();
        jm.TypeID = 1;
        JsonData data = new JsonData();
        jm.Data = data;
        jm.Data.FucId = (int)FucIDType.OpenURLAdvert;
        jm.Data.Attach = advertId;
        // For this request, Attach carries the ad id and Code carries the Android package name.
        jm.Data.Code = android_package;
        string json = JsonUtility.ToJson(jm);
        jo.CallStatic("UnityCallBack", json);
    }
    #endregion

    #region 安卓/IOS实现

    /// <summary>
    /// 安卓调用广告<FucIDType.IsCanWatch> 执行连接一下代码
    /// </summary>
    private void AndroidAdvert()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //--------------修改参数开始------------------
        JsonModel jm = new JsonModel();
        jm.TypeID = 1;
        JsonData data = new JsonData();
        jm.Data = data;
        // Sends only the IsCanWatch id; no other payload field is filled.
        jm.Data.FucId = (int)FucIDType.IsCanWatch;

        //--------------修改参数结束------------------
        string json = JsonUtility.ToJson(jm);
        jo.CallStatic("UnityCallBack", json);

    }


    /// <summary>
    /// 安卓调用横幅广告 <FucIDType.IsOpenBanner> 执行连接一下IOS或安卓对应代码
    /// </summary>
    /// <param name="panelType">打开广告的面板</param>
    /// <param name="boo">是否打开广告</param>
    private void AndroidIsOpenBanner(PanelType panelType = PanelType.SaberPanel, bool boo = true)
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        JsonModel jm = new JsonModel();
        jm.TypeID = 1;
        JsonData data = new JsonData();
        jm.Data = data;
        jm.Data.FucId = (int)FucIDType.IsOpenBanner;
        jm.Data.Code = boo.ToString();
        // Dec is "1" only for BattlePanel and "0" for every other panel. Code is boo.ToString(),
        // which gives "True" or "False".
        if (panelType == PanelType.BattlePanel)
        {
            jm.Data.Dec = "1";
        }
        else
        {
            jm.Data.Dec = "0";
        }

        string json = JsonUtility.ToJson(jm);
        jo.CallStatic("UnityCallBack", json);


    }

    private void AndroidLoadingOver()
    {
        if (loadingIndex != 0)
            return;

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        JsonModel jm = new JsonModel();
        // TypeID is 2 here, while every other request in this class uses 1.
        jm.TypeID = 2;
        JsonData data = new JsonData();
        jm.Data = data;
        jm.Data.FucId = (int)FucIDType.LoadingOver;
        jm.Data.Code = "true";
        string json = JsonUtility.ToJson(jm);
        jo.CallStatic("UnityCallBack", json);
        loadingIndex++;
    }


    #endregion


    /// <summary>
    /// 调用安卓和IOS的数组回调数据
    /// </summary>
    /// <param name="jsonData"></param>
    public void SDKCallBack(string jsonData)
    {
        Debuger.LogError("安卓IOS回调Unity了.." + jsonData);
        JsonModel model = JsonUtility.FromJson<JsonModel>(jsonData);

        OnResponse(model);//服务器返回json数据解析 二次返回
    }

    /// <summary>
    /// 【接收json数据解析】调用安卓和IOS的二次回调方法
    /// </summary>
    /// <param name="jsonModel"></param>
    void OnResponse(JsonModel jsonModel)
    {
        int fucId =   jsonModel.Data.FucId;
        FucIDType fucIDType = (FucIDType)fucId;
        // Only GetAdvertURL has a handler. Every other known id is accepted and ignored, and an
        // unknown number logs an error.
        switch (fucIDType)
        {
            case FucIDType.None://未知链接异常
                break;
            case FucIDType.IsCanWatch://是否可以播放广告
                break;
            case FucIDType.IsWatchOver://视频播放完成
                break;
            case FucIDType.IsOpenBanner://是否成功打开横幅
                break;
            case FucIDType.IsCanPay:
                break;
            case FucIDType.IsPayOver:
                break;
            case FucIDType.LoadingOver:
                break;
            case FucIDType.IsGiveOver:
                break;
            case FucIDType.GetAdvertURL:
                GetAdvertURLCallBack(jsonModel.Data.Code);
                break;
            case FucIDType.OpenURLAdvert:
                break;
            default:
                Debuger.LogError("没有对应【id:" + fucIDType + "】的响应方法");
                break;
        }

    }
    #region MyRegion

    void MaskSDK(JsonModel jsonModel)
    {
        FucIDType fucIDType = (FucIDType)jsonModel.Data.FucId;
        // bool.Parse accepts "true" or "false" in any letter case and throws on any other text,
        // including null.
        ClassInstanceBase<MediaTool>.Instance.IsSDKMask = bool.Parse(jsonModel.Data.Code);
    }
    #endregion
    /// <summary>
    /// Routes ad replies to IsCanWatch or IsWatchOver by id; any other id matches no case.
    /// </summary>
    void AdvertCallBack(JsonModel jsonModel)
    {
        switch ((FucIDType)jsonModel.Data.FucId)
        {
            case FucIDType.IsCanWatch:
                IsCanWatch(jsonModel.Data.Code);
                break;
            case FucIDType.IsWatchOver:
                IsWatchOver(jsonModel.Data.Code);
                break;
        }
    }
    void PayCallBack(JsonModel jsonModel)
    {
        switch ((FucIDType)jsonModel.Data.FucId)
        {
            case FucIDType.IsCanPay:
                break;
            case FucIDType.IsPayOver:
                break;
        }
    }

    /// <summary>
    /// 接收【广告】视频播放状态,能不能播放的回调
    /// </summary>
    /// <param name="boo"></param>
    /// <returns></returns>
    public bool IsCanWatch(string boo = "true")
    {
        Debuger.LogError("是否可以观看回调*-----------");

        // Same parsing rule: anything other than true or false, in any letter case, throws instead
        // of returning false.
        bool _boo = bool.Parse(boo);

        return _boo;
    }
    /// <summary>
    /// 接收【广告】视频播放状态,播放结束的回调
    /// </summary>
    /// <param name="boo"></param>
    /// <returns></returns>
    public bool IsWatchOver(string boo = "true")
    {
        // Parses before logging, so a bad string throws before the log line is written.
        bool _boo = bool.Parse(boo);
        Debuger.LogError("是否观看结束回调*-----------");
        return _boo;
    }

    /// <summary>
    /// 接收【支付接口】<是否可以支付>>的回调
    /// </summary>
    /// <param name="boo"></param>
    public void IsCanPay(string boo = "true")
    {


    }

    /// <summary>
    /// 接收【支付接口】<支付是否成功>相关回调
    /// </summary>
    /// <param name="boo"></param>
    public void IsPayOver(string boo = "false")
    {

    }
}

/// <summary>
/// Envelope for messages in both directions: TypeID plus the Data payload, serialized by
/// JsonUtility, so the field names are the JSON keys.
/// </summary>
[System.Serializable]
public class JsonModel
{
    public int TypeID;
    public JsonData Data;
}
/// <summary>
/// 服务器处理的数据
/// </summary>
[System.Serializable]
public class JsonData
{
    /// <summary>
    /// 方法id
    /// </summary>
    public int FucId = 0;


    /// <summary>
    /// 详看服务器数据返回参数表
    /// </summary>
    public string GoodsId;

    /// <summary>
    /// 详看服务器数据返回参数表
    /// </summary>
    public string OrderID;
    /// <summary>
    /// 详看服务器数据返回参数表
    /// </summary>
    public int Amount;
    /// <summary>
    /// 详看服务器数据返回参数表
    /// </summary>
    public string Name;
    /// <summary>
    /// 功能描述
    /// </summary>
    public string Dec;


    /// <summary>
    /// OpenURLAdvert puts the ad id in this field.
    /// </summary>
    public string Attach;

    /// <summary>
    /// i判断状态
    /// </summary>
    public string Code;


}

/// <summary>
/// Shape of the downloaded ad list. JsonUtility fills code, show and data, and LoadJsonModel then
/// filters data.
/// </summary>
[System.Serializable]
public class UrlModel
{
    public int code;
    public int show;
    public System.Collections.Generic.List<UrlData> data;
}
[System.Serializable]
public class UrlData
{
    public string id;
    public string type;
    /// <summary>
    /// The JSON key is event, which does not match this field name, so LoadJsonModel sets it
    /// manually from the raw JSON.
    /// </summary>
    public string _event;
    public string goal;
    public int verison;
    public string logo;
    public string icon;

    public string pic1;
    public string pic2;
    public string pic3;
    public string pic4;

    public string gold;
    public string zs;
    public string desc;
    public string probability;
    public string eventurl;
    public string android_package;
    public string ios_url;
}
