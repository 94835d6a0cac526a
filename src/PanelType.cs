/// <summary>
/// Names each UI panel the game can show, from login and menu screens through store, battle,
/// reward, advert and guide.
/// </summary>
public enum PanelType
{
    SaberPanel,
    LoginPanel,
    SelectPanel,
    MainPanel,
    StagePanel,
    BagPanel,
    RankingPanel,
    SignPanel,
    TaskPanel,
    StorePanel,
    BuyPanel,
    SettingPanel,
    BattlePanel,
    CastPanel,
    QuitPanel,
    TipsPanel,
    RewardPanel,
    RelivePanel,
    AdvertPanel,
    GuidePanel
}
