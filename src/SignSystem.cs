/*
 * Handles the sign-in click. If the saved date equals today, it refuses; otherwise it advances the
 * day counter, saves the counter and today's date, grants that day's rewards and pushes a reward
 * panel for each item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 签到: 每天一次, 第七天之后从第一天重新开始
/// </summary>
public class SignSystem
{
    SignData signData { get { return GameFacade.Instance.dataMng.signData; } }
    CapitalData capitalData { get { return GameFacade.Instance.dataMng.capitalData; } }
    UIManager uiMng { get { return GameFacade.Instance.uiMng; } }

    public void SignClick()
    {
        if (PrefsTool.GetSignData() == DateTime.Now.Date.ToString())
        {
            MessageTool.ShowMessage("今天已经签到过了");
            return;
        }
        // The count wraps through 1 to 7: a stored 7 gives 1 and a stored 3 gives 4, and the
        // reward list index is one less.
        int signCount = PrefsTool.GetSignCount() % 7 + 1;
        PrefsTool.SetSignCount(signCount);
        PrefsTool.SetSignData();
        foreach (KeyValuePair<CapitalType, int> award in signData.GetSignConfig()[signCount - 1])
        {
            capitalData.SetPlayerCapital(true, award.Key, award.Value);
            Sprite sprite = Resources.Load<Sprite>("Icon/CapitalIcon/" + award.Key);
            (uiMng.PushPanel(PanelType.RewardPanel) as RewardPanel).SetShowMsg(sprite, award.Value.ToString());
        }
    }
}
