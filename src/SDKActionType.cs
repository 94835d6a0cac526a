/// <summary>
/// SDK事件类型
/// </summary>
public enum SDKActionType
{
    /// <summary>
    /// None is 0, the default for an unset action field.
    /// </summary>
    None,
    Advert,//视频
    Pay,//支付
    LoadingOver,//加载完毕
    AwardOver,//奖励完毕
    Banner,//Banner广告
    GetAdvertURL,//获取广告URL
    OpenURLAdvert,//打开URL
}
