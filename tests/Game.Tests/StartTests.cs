/*
 * Checks the start and hub flow and the helper tools. It covers the login screen with its music
 * and tool objects, the timed load into the hub, the setting toggles, the clear button and the
 * Escape quit dialog. It also checks how UIManager's panel stack pauses and resumes panels, and
 * the rules of PrefsTool, TimerTool, RandomTool and VectorTool. A panel's CanvasGroup tells its
 * state: alpha 1 means shown, and blocksRaycasts on the hub is false while a panel above pauses
 * it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        static UIManager Ui { get { return GameFacade.Instance.uiMng; } }

        float Alpha(PanelType type)
        {
            // Alpha reads 1 while the panel is shown and 0 once it is closed.
            return Panel<BasePanel>(type).GetComponent<CanvasGroup>().alpha;
        }

        bool HubTakesInput()
        {
            // False while any panel is pushed above the hub.
            return Panel<MainPanel>(PanelType.MainPanel).GetComponent<CanvasGroup>().blocksRaycasts;
        }

        [Fact]
        public void StartShowsLoginWithMusicAndMakesTheTools()
        {
            StartGame();
            string screen = Engine.Show();
            Assert.Contains("LoginBtn", screen);
            Assert.Contains("audio: Bgm02 (loop)", screen);
            foreach (string tool in new[] { "AdvertTool", "PayCardTool", "SDKTool", "TimerTool" })
            {
                // Each tool exists as a GameObject named after it with (Instance) appended.
                Assert.NotNull(GameObject.Find(tool + "(Instance)"));
            }
            // Starting also sends the GetAdvertURL request to the SDK.
            Assert.Contains(AndroidJavaObject.Calls, c => c.StartsWith("UnityCallBack(") && c.Contains("\"FucId\":" + (int)FucIDType.GetAdvertURL));
        }

        [Fact]
        public void LoginLoadsTheHubInAboutASecond()
        {
            // 345 diamonds are saved before the start, so the hub's realGoldTxt label must show
            // them.
            PrefsTool.SetPlayerCapital(true, CapitalType.Diamond, 345);
            StartGame();
            Assert.True(Engine.Click("LoginBtn"));
            // The load lasts about 1.2 s. At 0.5 s the percentage reads near 50, and at 0.9 s
            // there is no hub yet. By 1.2 s the loading text and login panel are gone and the hub
            // is shown.
            Engine.Run(0.5f);
            Assert.InRange(int.Parse(GameObject.Find("FillTxt").GetComponent<Text>().text.TrimEnd('%')), 48, 52);
            Engine.Run(0.4f);
            Assert.Null(Panel<MainPanel>(PanelType.MainPanel));
            Engine.Run(0.3f);
            Assert.Null(GameObject.Find("FillTxt"));
            Assert.Null(Panel<LoginPanel>(PanelType.LoginPanel));
            Assert.Equal("345", Panel<MainPanel>(PanelType.MainPanel).realGoldTxt.text);
            Assert.Contains("audio: Bgm02 (loop)", Engine.Show());
            Assert.Equal(0, MediaTool.Instance.MainIndex);
        }

        [Fact]
        public void SettingButtonsTurnSoundAndMusicOffAndOn()
        {
            ToHub();
            GameObject setting = Panel<MainPanel>(PanelType.MainPanel).setting;
            Assert.False(setting.activeSelf);
            Assert.True(Engine.Click("SettingBtn"));
            Assert.True(setting.activeSelf);

            Assert.True(Engine.Click("SoundOff"));
            // A second click on SoundOff finds nothing to click once sound is off.
            Assert.False(Engine.Click("SoundOff"));
            GameFacade.Instance.audioMng.PlayAudioEffect(MusicType.GetReward);
            // With sound off, a played effect leaves no audio once line in Show.
            Assert.DoesNotContain("audio once: GetReward", Engine.Show());
            Assert.True(Engine.Click("SoundOn"));
            GameFacade.Instance.audioMng.PlayAudioEffect(MusicType.GetReward);
            Assert.Contains("audio once: GetReward", Engine.Show());

            // BgmOff stops the loop and clears MediaTool.bgmBool; BgmOn plays it again.
            Assert.True(Engine.Click("BgmOff"));
            Assert.DoesNotContain("Bgm02", Engine.Show());
            Assert.False(MediaTool.Instance.bgmBool);
            Assert.True(Engine.Click("BgmOn"));
            Assert.Contains("audio: Bgm02 (loop)", Engine.Show());

            Assert.True(Engine.Click("SettingBtn"));
            Assert.False(setting.activeSelf);
        }

        [Fact]
        public void ClearButtonWipesPlayerPrefs()
        {
            ToHub();
            PrefsTool.SetPlayerCapital(true, CapitalType.Gold, 5);
            Engine.Click("SettingBtn");
            Assert.True(Engine.Click("ClearBtn"));
            // ClearBtn deletes saved keys, so the gold key set just before is gone.
            Assert.False(PlayerPrefs.HasKey("User1001Gold"));
        }

        [Fact]
        public void EscapeOpensQuitOnceNoClosesItOkQuits()
        {
            ToHub();
            // The first Escape opens the QuitPanel. A second Escape while it is open pushes
            // nothing more, so one No closes it and the hub takes input again.
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
            Assert.Equal(1f, Alpha(PanelType.QuitPanel));
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
            Assert.True(Engine.Click("No"));
            Assert.Equal(0f, Alpha(PanelType.QuitPanel));
            Assert.True(HubTakesInput());
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
            // A third Escape opens it again, and Ok sets Engine.QuitRequested.
            Assert.False(HubTakesInput());
            Assert.True(Engine.Click("Ok"));
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void BagTaskAndCloseOnlyPanelsOpenOverTheHubAndClose()
        {
            ToHub();
            foreach (string btn in new[] { "BagBtn", "TaskBtn" })
            {
                Assert.True(Engine.Click(btn));
                // While Bag or Task is open, the hub's SettingBtn cannot be clicked; CloseBtn
                // closes each panel.
                Assert.False(Engine.Click("SettingBtn"));
                Assert.True(Engine.Click("CloseBtn"));
            }
            Assert.Equal(0f, Alpha(PanelType.BagPanel));
            Assert.Equal(0f, Alpha(PanelType.TaskPanel));
            // Each of these is pushed over the hub and must pause it. SaberPanel is closed by
            // PopPanel and the rest by their CloseBtn, and after each the hub takes input again.
            PanelType[] closeOnly = { PanelType.SaberPanel, PanelType.SelectPanel, PanelType.RankingPanel, PanelType.SettingPanel, PanelType.BuyPanel };
            foreach (PanelType type in closeOnly)
            {
                Ui.PushPanel(type);
                Assert.Equal(1f, Alpha(type));
                Assert.False(HubTakesInput());
                if (type == PanelType.SaberPanel)
                {
                    Ui.PopPanel();
                }
                else
                {
                    Assert.True(Engine.Click("CloseBtn"));
                    Assert.Equal(0f, Alpha(type));
                }
                Assert.True(HubTakesInput());
            }
            Assert.True(Engine.Click("SettingBtn"));
        }

        [Fact]
        public void UiManagerPushPausesPopResumesAndMakesPanelsOnce()
        {
            ToHub();
            // No StorePanel exists until it is first pushed, so GetPanel returns null.
            Assert.Null(Ui.GetPanel<StorePanel>(PanelType.StorePanel));
            BasePanel bag = Ui.PushPanel(PanelType.BagPanel);
            Assert.Same(bag, Ui.GetPanel<BagPanel>(PanelType.BagPanel));
            Assert.False(HubTakesInput());
            Ui.PushPanel(PanelType.TaskPanel);
            // Pushing a second panel pauses the first, and popping it resumes the first.
            Assert.False(bag.GetComponent<CanvasGroup>().blocksRaycasts);
            Ui.PopPanel();
            Assert.True(bag.GetComponent<CanvasGroup>().blocksRaycasts);
            Ui.PopPanel();
            Assert.True(HubTakesInput());
            // Pushing BagPanel again returns the same instance, leaving only one BagPanel under
            // Canvas.
            Assert.Same(bag, Ui.PushPanel(PanelType.BagPanel));
            Assert.Single(GameObject.Find("Canvas").GetComponentsInChildren<BagPanel>(true));
        }

        [Fact]
        public void PrefsToolKeepsCapitalStagesAndIdLists()
        {
            Assert.True(PrefsTool.SetPlayerCapital(true, CapitalType.Gold, 100));
            // Spending more than the balance returns false and changes nothing: 100 - 150 is
            // refused, and 100 - 40 leaves 60.
            Assert.False(PrefsTool.SetPlayerCapital(false, CapitalType.Gold, 150));
            Assert.True(PrefsTool.SetPlayerCapital(false, CapitalType.Gold, 40));
            Assert.Equal(60, PrefsTool.GetPlayerCapital(CapitalType.Gold));

            PrefsTool.SetStagePassMsg(3, 40, 2, 80);
            PrefsTool.SetStagePassMsg(1, 10, 1, 10);
            // After records for stages 3 and 1 the pass count is 1, and stage 3 keeps its values
            // as given.
            Assert.Equal(1, PrefsTool.GetPassStageCount());
            Assert.Equal("40|2|80", PrefsTool.GetStagePassMsg(3));

            // Empty lists read as NullEquip and NullPayCard. Ids are appended with '|' in call
            // order and duplicates are kept, so 3, 8, 3 gives 3|8|3.
            Assert.Equal("NullEquip", PrefsTool.GetBagEquipIds());
            PrefsTool.SetBagEquipId(3);
            PrefsTool.SetBagEquipId(8);
            PrefsTool.SetBagEquipId(3);
            Assert.Equal("3|8|3", PrefsTool.GetBagEquipIds());
            Assert.Equal("NullPayCard", PrefsTool.GetPayCardIds());
            PrefsTool.SetPayCardIds(7);
            PrefsTool.SetPayCardIds(9);
            Assert.Equal("7|9", PrefsTool.GetPayCardIds());

            PrefsTool.SetTaskAwardId(5, true);
            // Task award flags are kept per id and read 0 when unset; TaskClear sets them back to
            // 0.
            Assert.Equal("0", PrefsTool.GetTaskAwardId(6));
            Assert.Equal("1", PrefsTool.GetTaskAwardId(5));
            PrefsTool.TaskClear();
            Assert.Equal("0", PrefsTool.GetTaskAwardId(5));
        }

        [Fact]
        public void TimerToolFiresOnceOrRepeats()
        {
            int once = 0, repeat = 0, removed = 0;
            System.Action shared = () => removed++;
            TimerTool.Instance.Invoke(0.05f, shared);
            TimerTool.Instance.Invoke(0.05f, shared);
            // Remove drops both pending calls of the shared action, so removed stays 0.
            TimerTool.Instance.Remove(shared);
            TimerTool.Instance.Invoke(0.05f, () => once++);
            TimerTool.Instance.Invoke(0.1f, () => repeat++, true);
            // At 0.04 s the 0.05 s timer has not fired. After 1.04 s in total it has fired once,
            // and the 0.1 s repeating timer has run 9 or 10 times.
            Engine.Run(0.04f);
            Assert.Equal(0, once);
            Engine.Run(1f);
            Assert.Equal(1, once);
            Assert.InRange(repeat, 9, 10);
            Assert.Equal(0, removed);
        }

        [Fact]
        public void RandomSequenceGivesDistinctValuesInRange()
        {
            // GetRandomSequence(max, count) gives count distinct values from 1 to max; with count
            // equal to max it is a shuffle of 1 to 10.
            int[] all = RandomTool.Instance.GetRandomSequence(10, 10);
            Assert.Equal(Enumerable.Range(1, 10), all.OrderBy(i => i));
            int[] some = RandomTool.Instance.GetRandomSequence(20, 5);
            Assert.Equal(5, some.Distinct().Count());
            Assert.All(some, i => Assert.InRange(i, 1, 20));
        }

        [Fact]
        public void WordToScreenGivesCanvasOffsetFromScreenCentre()
        {
            GameObject cam = new GameObject("Cam");
            cam.tag = "MainCamera";
            Camera camera = cam.AddComponent<Camera>();
            new GameObject("Canvas");
            // A point on the camera's axis at depth 10 maps to zero, so results are offsets from
            // the screen centre.
            Assert.True(VectorTool.WordToScreen(new Vector3(0, 0, 10)) == Vector3.zero);
            Vector3 point = new Vector3(2, -1, 10);
            Vector3 screen = camera.WorldToScreenPoint(point);
            Vector3 onCanvas = VectorTool.WordToScreen(point);
            Assert.True(onCanvas.x > 0 && onCanvas.y < 0);
            // The result equals the camera's screen point minus (960, 540), checked to 3 decimal
            // places.
            Assert.Equal(screen.x - 960, onCanvas.x, 3);
            Assert.Equal(screen.y - 540, onCanvas.y, 3);
        }
    }
}
