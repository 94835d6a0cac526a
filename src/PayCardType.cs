/// <summary>
/// 充值卡
/// </summary>
public enum PayCardType
{
    /// <summary>
    /// None is 0, the default value of an unset PayCardType field.
    /// </summary>
    None,//啥也没有(应该不会用到)
    CoinCard,//金币卡
    GiftCard,//赠送卡
}
