/*
 * Connects in-game purchases to Android payment calls. PayPort asks the current activity to pay
 * for a card. The result comes back to IsPayOkCallBack as a '|'-separated string: success flag,
 * card ID, order code. On success the card's config decides the reward. A coin card adds diamonds.
 * A gift card adds diamonds, records the card, and puts its listed equipment in the bag. A reward
 * panel is shown for both, the store panel is refreshed if open, and PayCompleted is sent with the
 * order code. MainLoadingOK reports the end of loading once per instance.
 */
using System;
using System.Runtime.InteropServices;
using Data;
using UnityEngine;
using UnityTools.Base;

public class PayCardTool : UnityInstanceBase<PayCardTool>
{
    private int payCardId;
    private string orderCode;
    private int loadingIndex;

    UIManager uiMng
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.uiMng;
        }

    }

    BagData bagData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.bagData;
        }
    }

    CapitalData capitalData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.capitalData;
        }
    }

    StoreSystem storeSystem
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.gameMng.storeSystem;
        }
    }

    StoreData storeData
    {
        get
        {
            return UnityInstanceBase<GameFacade>.Instance.dataMng.storeData;
        }
    }


    protected override void Awake()
    {
        DontDestroyOnLoad(gameObject);
        base.Awake();
    }

    [DllImport("__Internal")]
    static extern void IosPayPort(int price, int payCardId);

    //调用SDk支付
    public void PayPort(int price, int payCardId)
    {
        AndroidPayPort(price, payCardId);
    }

    [DllImport("__Internal")]
    static extern void IosMainLoadingOK();
    public void MainLoadingOK()
    {

        // Only the first call notifies Android; loadingIndex then stays at 1, so later calls
        // return here.
        if (loadingIndex != 0)
        {
            return;
        }

        loadingIndex++;
        AndroidMainLoadingOK();
    }

    [DllImport("__Internal")]
    static extern void IosPayCompleted();

    public void PayOKCall()
    {
        PayOKCallAndorid();
    }

    void AndroidPayPort(int price, int payCardId)
    {
        // Stored for the reward lookup, but IsPayOkCallBack replaces it with the ID from the
        // callback string.
        this.payCardId = payCardId;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // The Android side receives the card ID first and the price second, the reverse of this
        // method's parameters.
        jo.CallStatic("Pay", payCardId, price);
    }

    void AndroidMainLoadingOK()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");


        jo.CallStatic("LoadingOVER");
    }

    //回调： 是否支付成功
    public void IsPayOkCallBack(string data)//"true|200006 || 支付|支付|支付|支付"
    {

        // Example: "true|200006|A1" gives isOKPay true, payCardId 200006, orderCode "A1"; fewer
        // than three parts throws IndexOutOfRangeException, and a non-boolean first part throws
        // FormatException.
        string[] temps = data.Split('|');

        if (temps != null)
        {
            bool isOKPay = bool.Parse(temps[0]);
            payCardId = int.Parse(temps[1]);
            orderCode = temps[2];
            IsPayOkCallBackAction(isOKPay);
        }
        else
        {
            IsPayOkCallBackAction(false);
        }
    }

    public void PayOKCallAndorid()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

        // PayCompleted is only sent when a non-empty order code has been received.
        if (orderCode != null && orderCode != string.Empty)
        {
            jo.CallStatic("PayCompleted", orderCode);
        }
    }

    int[] ParsePayCardEquips(string coin)
    {
        // Example: "101|102|103" gives [101, 102, 103]; an empty string splits into one empty
        // part, which int.Parse rejects.
        string[] temps = coin.Split('|');
        int length = temps.Length; ;
        int[] result = new int[length];

        for (int i = 0; i < length; i++)
        {
            result[i] = int.Parse(temps[i]);
        }

            return result;
    }

    //是否支付成功处理
    void IsPayOkCallBackAction(bool boo)
    {
        if (boo)
        {
            // The config is found with the card ID parsed from the callback.
            PayCardModel model = storeData.GetPayCardConfig(payCardId);

            switch (model.PayCardType)
            {
                case PayCardType.CoinCard:

                    Sprite dSprite = Resources.Load<Sprite>("Icon/CapitalIcon/Diamond");

                    capitalData.SetPlayerCapital(true, CapitalType.Diamond,model.Diamond,1001);

                    (uiMng.PushPanel(PanelType.RewardPanel) as RewardPanel).SetShowMsg(dSprite, model.Diamond.ToString());

                    break;
                case PayCardType.GiftCard:

                    // Gift cards that carry no diamonds skip the capital update.
                    if (model.Diamond != 0)
                    {
                        capitalData.SetPlayerCapital(true, CapitalType.Diamond,model.Diamond,1001);
                    }

                    // Records this card ID with the same 1001 argument used for diamond grants.
                    storeData.SetPayCardIds(payCardId,1001);

                    int[] temps = ParsePayCardEquips(model.Equips);

                    foreach (var item in temps)
                    {
                        bagData.SetBagEquipIds(item);
                    }

                    // Gift card icons are loaded by the card's model ID with an "s_" prefix.
                    Sprite sprite = Resources.Load<Sprite>("Icon/StoreIcon/s_" + model.ID);

                    (uiMng.PushPanel(PanelType.RewardPanel) as RewardPanel).SetShowMsg(sprite, storeData.GetPayCardConfig(payCardId).Dec);

                    break;
                default:
                   
                    break;
            }

            // GetPanel may give null when the store is not open, so the refresh happens only when
            // it exists.
            StorePanel sPanel = uiMng.GetPanel<StorePanel>(PanelType.StorePanel);

            if (sPanel != null)
            {
                sPanel.ShowCardInit();
            }

            // Completion is reported only after the local rewards are granted, and unknown card
            // types still reach it.
            PayOKCall();//回调通知同游戏支付完成

        }
        else
        {
            // A failed payment shows a short white message and grants nothing.
            MessageTool.ShowMessage("支付失败",ColorType.White,.5f,1f);
        }

    }
}
