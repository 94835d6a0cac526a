/*
 * Exercises the store panel through the test engine: opening it from the hub, clicking a card to
 * reach the Android pay call, then feeding pay results to PayCardTool's callback and checking
 * diamonds, equipment, bought cards and the reward panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : GameTest
    {
        /// <summary>
        /// Each test starts from the hub and opens the store with its button, failing early if the
        /// click does not land.
        /// </summary>
        StorePanel OpenStore()
        {
            ToHub();
            Assert.True(Engine.Click("StoreBtn"));
            return Panel<StorePanel>(PanelType.StorePanel);
        }

        [Fact]
        public void BuyingCallsPayAndUnpaidAnswerGrantsNothing()
        {
            OpenStore();
            int diamond = PrefsTool.GetPlayerCapital(CapitalType.Diamond);
            Assert.True(Engine.Click("Card1"));
            // One frame lets the click's effects, such as the pay call and its failure notice,
            // happen before they are checked.
            Engine.Frame();
            Assert.Contains("Pay(1, 6)", AndroidJavaObject.Calls);
            Assert.Contains("支付失败", Engine.Show());
            Assert.Equal(diamond, PrefsTool.GetPlayerCapital(CapitalType.Diamond));
            // These placeholder values mean nothing is stored, so an unanswered payment must leave
            // both lists untouched.
            Assert.Equal("NullPayCard", PrefsTool.GetPayCardIds());
            Assert.Equal("NullEquip", PrefsTool.GetBagEquipIds());
            Assert.Null(Panel<RewardPanel>(PanelType.RewardPanel));
        }

        [Fact]
        public void PaidCoinCardAddsDiamondsAndShowsReward()
        {
            OpenStore();
            int diamond = PrefsTool.GetPlayerCapital(CapitalType.Diamond);
            // The callback gets a success flag, card id and order id separated by bars.
            PayCardTool.Instance.IsPayOkCallBack("true|1|order1");
            Assert.Equal(diamond + 60, PrefsTool.GetPlayerCapital(CapitalType.Diamond));
            Assert.Equal("60", Panel<RewardPanel>(PanelType.RewardPanel).countTxt.text);
            Assert.Contains("PayCompleted(order1)", AndroidJavaObject.Calls);
        }

        [Fact]
        public void PaidGiftCardGrantsEquipsAndIsMarkedBought()
        {
            // The card template's parent holds every generated card, so its children show
            // duplicates and bought state.
            Transform group = OpenStore().cardItem.transform.parent;
            int diamond = PrefsTool.GetPlayerCapital(CapitalType.Diamond);
            PayCardTool.Instance.IsPayOkCallBack("true|3|order1");
            Assert.Equal(diamond + 100, PrefsTool.GetPlayerCapital(CapitalType.Diamond));
            Assert.Equal("2|4", PrefsTool.GetBagEquipIds());
            Assert.Equal("3", PrefsTool.GetPayCardIds());
            Assert.Equal(5, group.childCount);//模板 + 4 张卡, 不重复生成
            Assert.True(group.Find("Card3/Bought").gameObject.activeSelf);
            Assert.False(group.Find("Card3").GetComponent<Button>().interactable);
            Assert.True(group.Find("Card1").GetComponent<Button>().interactable);
            Assert.Contains("PayCompleted(order1)", AndroidJavaObject.Calls);
        }
    }
}
