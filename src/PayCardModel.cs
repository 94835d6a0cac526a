namespace Data
{
    /// <summary>
    /// 充值卡配置 (Config/PayCard)
    /// </summary>
    public class PayCardModel
    {
        /// <summary>
        /// Field names must match the JSON keys in Config/PayCard.
        /// </summary>
        public int ID;
        public PayCardType PayCardType;
        public int Diamond;
        public string Equips;//赠送装备id "id|id"
        public string Dec;
        public int Price;//支付价格
    }
}
