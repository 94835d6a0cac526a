/*
 * Loads the pay-card configs from the Config/PayCard text asset on the first request and caches
 * them. It also finds one card by ID, and records or checks each user's purchases through
 * PrefsTool.
 */
using System;
using System.Collections.Generic;
using Data;
using LitJson;
using UnityEngine;

/// <summary>
/// 商店数据
/// </summary>
public class StoreData
{
    List<PayCardModel> payCards;

    //全部充值卡配置
    public List<PayCardModel> GetPayCardConfigs()
    {
        if (payCards == null)
        {
            payCards = JsonMapper.ToObject<List<PayCardModel>>(Resources.Load<TextAsset>("Config/PayCard").text);
        }
        return payCards;
    }

    public PayCardModel GetPayCardConfig(int id)
    {
        return GetPayCardConfigs().Find(m => m.ID == id);
    }

    //记录已购买的充值卡
    public void SetPayCardIds(int id, int userId)
    {
        PrefsTool.SetPayCardIds(id, userId);
    }

    public bool IsPayCardBought(int id, int userId)
    {
        // The stored string is split on '|' and matched whole token by whole token, so id 1 is not
        // found in "11|12".
        return Array.IndexOf(PrefsTool.GetPayCardIds(userId).Split('|'), id.ToString()) >= 0;
    }
}
