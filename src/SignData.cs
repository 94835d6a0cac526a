/*
 * Loads the daily sign-in rewards from Config/Sign once and caches them as a list, with one
 * dictionary per day that maps a currency type to an amount. The sign-in count is read from
 * PrefsTool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 签到数据: 七天的奖励 (Config/Sign) 和签到次数
/// </summary>
public class SignData
{
    List<Dictionary<CapitalType, int>> signConfig;

    public List<Dictionary<CapitalType, int>> GetSignConfig()
    {
        if (signConfig == null)
        {
            signConfig = new List<Dictionary<CapitalType, int>>();
            string text = Resources.Load<TextAsset>("Config/Sign").text;
            foreach (Dictionary<string, int> day in LitJson.JsonMapper.ToObject<List<Dictionary<string, int>>>(text))
            {
                Dictionary<CapitalType, int> award = new Dictionary<CapitalType, int>();
                foreach (KeyValuePair<string, int> pair in day)
                {
                    // Keys must be CapitalType names, because Enum.Parse throws on any other text.
                    award.Add((CapitalType)System.Enum.Parse(typeof(CapitalType), pair.Key), pair.Value);
                }
                signConfig.Add(award);
            }
        }
        return signConfig;
    }

    public int GetSignCount(int userId)
    {
        return PrefsTool.GetSignCount(userId);
    }
}
