/*
 * Shows the store's pay cards as a stacked UI panel. Awake wires the close button and builds the
 * cards, and the BasePanel state calls switch the CanvasGroup's clicks and visibility. Each card
 * finds or clones the template, then shows that config's icon, text and price. Clicking a card
 * asks PayCardTool to pay with the card's price and ID. Cards already bought by user 1001 show
 * their Bought marker and stop taking clicks.
 */
using Data;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 商店面板
/// </summary>
public class StorePanel : BasePanel
{
    public Button closeBtn;
    public GameObject cardItem;//卡片模板
    CanvasGroup canvasGroup;
    StoreData storeData { get { return GameFacade.Instance.dataMng.storeData; } }
    private void Awake()
    {
        Init();
    }
    private void Init()
    {
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(OnCloseBtn);
        }
        canvasGroup = GetComponent<CanvasGroup>();
        ShowCardInit();
    }
    public override void OnEnter()
    {
        base.OnEnter();
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1;
        }
    }
    /// <summary>
    /// Pausing only stops clicks and leaves alpha alone, so the panel stays visible under the one
    /// pushed over it.
    /// </summary>
    public override void OnPause()
    {
        base.OnPause();
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = false;
        }
    }
    public override void OnResume()
    {
        base.OnResume();
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = true;
            canvasGroup.alpha = 1;
        }
    }
    public override void OnExit()
    {
        base.OnExit();
        if (canvasGroup != null)
        {
            canvasGroup.blocksRaycasts = false;
            canvasGroup.alpha = 0;
        }
    }
    private void OnCloseBtn()
    {
        uiMng.PopPanel();
    }
    /// <summary>
    /// 显示充值卡片; 已有的卡片只刷新, 不重复生成
    /// </summary>
    public void ShowCardInit()
    {
        // Clones are placed beside the template under the same parent, and they are found there
        // again by the name "Card" + ID.
        Transform group = cardItem.transform.parent;
        foreach (PayCardModel model in storeData.GetPayCardConfigs())
        {
            Transform card = group.Find("Card" + model.ID);
            if (card == null)
            {
                card = Instantiate(cardItem, group).transform;
                card.name = "Card" + model.ID;
                // The clone is activated explicitly, so even an inactive template still yields
                // visible cards.
                card.gameObject.SetActive(true);
                // The listener is added only when the card is created, so a refresh does not stack
                // extra payment calls. The lambda captures this iteration's model.
                card.GetComponent<Button>().onClick.AddListener(() => PayCardTool.Instance.PayPort(model.Price, model.ID));
            }
            card.Find("Icon").GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/StoreIcon/s_" + model.ID);
            card.Find("Dec").GetComponent<Text>().text = model.Dec;
            card.Find("Price").GetComponent<Text>().text = "￥" + model.Price;
            bool bought = storeData.IsPayCardBought(model.ID, 1001);//已购买的礼包
            card.Find("Bought").gameObject.SetActive(bought);
            card.GetComponent<Button>().interactable = !bought;
        }
    }
}
