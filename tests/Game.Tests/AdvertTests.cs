/*
 * Drives the game through the Engine to test adverts. The hub's watch button pays 100 diamonds
 * only once its advert finishes. An advert list read from a local file puts an icon on the hub,
 * and that icon opens an AdvertPanel that sends an OpenURLAdvert call. The SDK's GetAdvertURL
 * answer sets SDKUrl, and the banner call changes its Dec between hub and battle. SDK traffic is
 * checked by parsing the recorded AndroidJavaObject.Calls strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdvertTests : GameTest
    {
        const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        /// <summary>
        /// Reads the saved balance on each use, so a value taken before an action can be compared
        /// with the one after it.
        /// </summary>
        static int Diamond { get { return PrefsTool.GetPlayerCapital(CapitalType.Diamond); } }

        // The Data of every UnityCallBack sent to the SDK with this FucId.
        static List<JsonData> Sent(FucIDType fucId)
        {
            List<JsonData> sent = new List<JsonData>();
            foreach (string call in AndroidJavaObject.Calls)
            {
                // Only UnityCallBack calls carry a JSON model; every other recorded call is
                // skipped.
                if (call.StartsWith("UnityCallBack("))
                {
                    // The JSON is cut from the first '{' to the last '}' of the call text,
                    // dropping the text around the argument before JsonUtility parses it as a
                    // JsonModel.
                    int start = call.IndexOf('{');
                    JsonData data = JsonUtility.FromJson<JsonModel>(call.Substring(start, call.LastIndexOf('}') - start + 1)).Data;
                    if (data.FucId == (int)fucId)
                    {
                        // Matches are kept in call order, so index 1 is the second call with this
                        // FucId.
                        sent.Add(data);
                    }
                }
            }
            return sent;
        }

        [Fact]
        public void TheHubAdvertRewardsOneHundredDiamondsOnce()
        {
            ToHub();
            int diamond = Diamond;
            // At 2.8 s no reward has arrived, and by 3.2 s the balance is up by 100, so the advert
            // ends between those two times.
            Assert.True(Engine.Click("WatchOverBtn"));
            Engine.Run(2.8f);
            Assert.Equal(diamond, Diamond);
            Engine.Run(0.4f);
            Assert.Equal(diamond + 100, Diamond);
            Assert.Equal((diamond + 100).ToString(), Panel<MainPanel>(PanelType.MainPanel).realGoldTxt.text);
            Assert.Equal("100", Panel<RewardPanel>(PanelType.RewardPanel).countTxt.text);
            // Four more seconds with no change shows the reward is paid once per watch.
            Engine.Run(4);
            Assert.Equal(diamond + 100, Diamond);
        }

        [Fact]
        public void AnOpenwxAdvertShowsOnTheHubAndOpens()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllBytes(dir + "/icon.png", Convert.FromBase64String(Png));
            // The list has two entries: id 7 is openwx with an icon and a package, and id 8 is
            // open with an empty icon. The checks after loading show that only id 7 is kept.
            File.WriteAllText(dir + "/ads.json", "{\"code\":1,\"show\":1,\"data\":[{\"id\":\"7\",\"event\":\"openwx\",\"icon\":\"file://" + dir
                + "/icon.png\",\"android_package\":\"a.b\"},{\"id\":\"8\",\"event\":\"open\",\"icon\":\"\"}]}");
            StartGame();
            Engine.Send("SDKTool(Instance)", "SetUrlModel", "file://" + dir + "/ads.json");
            for (int i = 0; i < 250 && MediaTool.Instance.UrlModel == null; i++)
            {
                Engine.Frame();
            }
            UrlData advert = Assert.Single(MediaTool.Instance.UrlModel.data);
            Assert.Equal("7", advert.id);
            Assert.Equal("openwx", advert._event);

            Assert.True(Engine.Click("LoginBtn"));
            Engine.Run(1.5f);
            MainPanel hub = Panel<MainPanel>(PanelType.MainPanel);
            // The icon also loads over several frames after the hub appears, so the loop waits for
            // its sprite before clicking it.
            for (int i = 0; i < 250 && hub.advertIcon.sprite == null; i++)
            {
                Engine.Frame();
            }
            Assert.NotNull(hub.advertIcon.sprite);
            Assert.True(Engine.Click(hub.advertIcon.name));
            Assert.NotNull(Panel<AdvertPanel>(PanelType.AdvertPanel));
            Assert.True(Engine.Click("OpenBtn"));
            // OpenBtn sends exactly one OpenURLAdvert call: its Attach is the advert id and its
            // Code is the android_package.
            JsonData open = Assert.Single(Sent(FucIDType.OpenURLAdvert));
            Assert.Equal("7", open.Attach);
            Assert.Equal("a.b", open.Code);
        }

        [Fact]
        public void TheAdvertUrlAnswerSetsSdkUrlFromItsCode()
        {
            StartGame();
            // Starting the game sends one GetAdvertURL request, which is answered here through
            // SDKCallBack with TypeID 1 and Code app=5.
            Assert.Single(Sent(FucIDType.GetAdvertURL));
            Engine.Send("SDKTool(Instance)", "SDKCallBack", "{\"TypeID\":1,\"Data\":{\"FucId\":" + (int)FucIDType.GetAdvertURL + ",\"Code\":\"app=5\"}}");
            // SDKUrl ends with DownEvent? followed by the Code, so app=5 gives an address ending
            // DownEvent?app=5.
            Assert.EndsWith("DownEvent?app=5", MediaTool.Instance.SDKUrl);
        }

        [Fact]
        public void TheBannerSendsDecZeroOnTheHubAndOneInBattle()
        {
            ToHub();
            // The hub sends one IsOpenBanner call with Dec "0". EndLessBtn and a 4 s wait lead
            // into battle, where a second call, at index 1, carries Dec "1".
            Assert.Equal("0", Assert.Single(Sent(FucIDType.IsOpenBanner)).Dec);
            Assert.True(Engine.Click("EndLessBtn"));
            Engine.Run(4);
            Assert.NotNull(Panel<BattlePanel>(PanelType.BattlePanel));
            Assert.Equal("1", Sent(FucIDType.IsOpenBanner)[1].Dec);
        }
    }
}
