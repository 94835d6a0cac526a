/// <summary>
/// 与原生端通讯的方法id
/// </summary>
public enum FucIDType
{
    /// <summary>
    /// Values are implicit, so reordering members changes the ids of all later ones.
    /// </summary>
    None,
    IsCanWatch,
    IsWatchOver,
    IsOpenBanner,
    IsCanPay,
    IsPayOver,
    LoadingOver,
    IsGiveOver,
    GetAdvertURL,
    OpenURLAdvert,
}
