using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from an empty engine, as the player does, with PlayerPrefs in a file of its own.</summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-prefs.json"));
            // Any http request (the fixed advert address) goes to a closed local port: nothing leaves the machine.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
            Engine.Reset();
            MediaTool m = MediaTool.Instance;
            m.PlayIndex = 0; m.MainIndex = 0; m.IsSDKMask = false; m.SDKUrl = null; m.UrlModel = null;
            m.ID = 0; m.battleType = BattleType.Challenge; m.bgmBool = true;
        }

        /// <summary>GameFacade as the first scene holds it: the login screen.</summary>
        protected void StartGame()
        {
            new GameObject("GameFacade").AddComponent<GameFacade>();
            Engine.Run(0.1f);
        }

        /// <summary>Logs in and waits for the main hub.</summary>
        protected void ToHub()
        {
            StartGame();
            Assert.True(Engine.Click("LoginBtn"));
            Engine.Run(1.5f);
        }

        protected T Panel<T>(PanelType type) where T : BasePanel
        {
            return GameFacade.Instance.uiMng.GetPanel<T>(type);
        }
    }
}
