/*
 * Checks the daily sign-in panel. The first SignBtn click opens it and the second signs, adding
 * day one's 20 diamonds and marking that day's SignOver. A second sign on the same day adds
 * nothing. After a full week of seven signs, a new day starts again at day one. Day finds a day's
 * slot by the name Sign0 followed by its number, and Signed reads that slot's SignOver.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SignTests : GameTest
    {
        // Day one of Config/Sign.json gives 20 diamonds.
        static int Diamond { get { return PrefsTool.GetPlayerCapital(CapitalType.Diamond); } }

        Transform Day(int day)
        {
            return Panel<SignPanel>(PanelType.SignPanel).transform.Find("Root/SignGroup/Sign0" + day);
        }

        bool Signed(int day)
        {
            return Day(day).Find("SignOver").gameObject.activeSelf;
        }

        [Fact]
        public void SigningAddsDayOneOnceADay()
        {
            ToHub();
            int diamond = Diamond;
            Assert.True(Engine.Click("SignBtn"));
            // Day seven's first award shows X100.
            Assert.Equal("X100", Day(7).Find("AwardBox").GetChild(0).Find("Count").GetComponent<Text>().text);
            Assert.True(Engine.Click("SignBtn"));
            Assert.Equal(diamond + 20, Diamond);
            Assert.True(Signed(1));
            Assert.False(Signed(2));
            Assert.Equal("20", Panel<RewardPanel>(PanelType.RewardPanel).countTxt.text);
            Assert.True(Engine.Click("ExitBtn"));
            // Signing again on the same day adds nothing, keeps the count at 1 and shows the
            // already-signed message.
            Assert.True(Engine.Click("SignBtn"));
            Assert.Equal(diamond + 20, Diamond);
            Assert.Equal(1, PrefsTool.GetSignCount());
            Assert.Contains("今天已经签到过了", Engine.Show());
        }

        [Fact]
        public void ANewDayAfterSevenSignsStartsAtDayOne()
        {
            ToHub();
            // A stored count of 7 and a last sign date of yesterday put the player past a full
            // week on a new day.
            PlayerPrefs.SetInt("User1001SignCount", 7);
            PlayerPrefs.SetString("User1001SignData", DateTime.Now.Date.AddDays(-1).ToString());
            int diamond = Diamond;
            Engine.Click("SignBtn");
            Assert.True(Signed(7));
            Engine.Click("SignBtn");
            Assert.Equal(1, PrefsTool.GetSignCount());
            Assert.Equal(diamond + 20, Diamond);
            Assert.True(Signed(1));
            Assert.False(Signed(7));
        }
    }
}
