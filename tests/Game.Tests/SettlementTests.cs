/*
 * Checks what the end-of-battle CastPanel, the stage system and the task system save in
 * PlayerPrefs. A first win saves stars and a one-time award, while a loss saves no record. It also
 * checks where ContinueBtn leads, how TaskCast counts kills and wins into the day's three tasks,
 * and how a new date draws new ones. PlayStage1 reaches stage 1 through the stage menu, and
 * EndBattle sets the result and pushes the CastPanel. Wealth and AwardSum give the totals that the
 * award checks compare.
 */
using System.Linq;
using UnityEngine;
using UnityTools.Data;
using Xunit;

namespace Game.Tests
{
    public class SettlementTests : GameTest
    {
        /// <summary>
        /// 主界面 -> 关卡面板 -> 第1关, 战斗开始后返回玩家
        /// </summary>
        Player PlayStage1()
        {
            ToHub();
            Assert.True(Engine.Click("StageBtn"));
            Assert.False(Engine.Click("Stage2"));//未通关只开放第1关
            Assert.True(Engine.Click("Stage1"));
            // Three seconds cover loading the battle scene.
            Engine.Run(3f);
            Assert.Equal(SceneType.BattleScene, GameFacade.Instance.scenesMng.sceneType);
            return GameFacade.Instance.characterMng.GetPlayer() as Player;
        }

        /// <summary>
        /// 战斗结束: 如战斗那样推出结算面板, 等它的动画和保存
        /// </summary>
        Transform EndBattle(bool win)
        {
            GameFacade.Instance.gameMng.battleSystem.IsWin = win;
            GameFacade.Instance.uiMng.PushPanel(PanelType.CastPanel);
            // 1.5 s lets the panel's animation and its save finish before the caller reads
            // anything.
            Engine.Run(1.5f);
            return Panel<CastPanel>(PanelType.CastPanel).transform;
        }

        static int Wealth()
        {
            // Gold, diamond and coupon are summed, so an award of any of these types shows in one
            // number.
            return PrefsTool.GetPlayerCapital(CapitalType.Gold) + PrefsTool.GetPlayerCapital(CapitalType.Diamond) + PrefsTool.GetPlayerCapital(CapitalType.Coupon);
        }

        /// <summary>
        /// 关卡奖励 "类型-数量|..." 的总数量
        /// </summary>
        static int AwardSum(int stageId)
        {
            // AwardGroup is type-count pairs split by '|', and only the counts are summed; for
            // example, 1-50|2-10 gives 60.
            return GameFacade.Instance.dataMng.stageData.GetStageMsg(stageId).AwardGroup.Split('|').Sum(a => int.Parse(a.Split('-')[1]));
        }

        static bool Active(Transform cast, string path)
        {
            return cast.Find(path).gameObject.activeSelf;
        }

        [Fact]
        public void FirstWinSavesStarsAwardOnceAndContinueLoadsNextStage()
        {
            Player player = PlayStage1();
            StageModel stage = GameFacade.Instance.dataMng.stageData.GetStageMsg(1);
            int wealth = Wealth();
            // The run misses the time goal by one second but meets the Hp and kill goals exactly,
            // so two of three stars are expected.
            player.liveTime = stage.LockTime + 1;//超时
            // Math.Max keeps the player alive with at least 1 Hp even when LockHp is 0.
            player.CurrAttr.Hp = System.Math.Max(stage.LockHp, 1);
            player.MkillCount = stage.LockCount;
            Transform cast = EndBattle(true);

            // Start02 on and Start03 off show two stars; the time marker is off, and the Hp and
            // kill markers are on.
            Assert.True(Active(cast, "Root/StartBack/Start02"));
            Assert.False(Active(cast, "Root/StartBack/Start03"));
            Assert.False(Active(cast, "ShowData/ShowPassUI/TimeTxt/UpRight"));
            Assert.True(Active(cast, "ShowData/ShowPassUI/HpTxt/MidRight"));
            Assert.True(Active(cast, "ShowData/ShowPassUI/KilledTxt/DownRight"));
            // The pass record has one flag per goal, in the order of the markers above.
            Assert.Equal("0|1|1", PrefsTool.GetStagePassMsg(1));
            Assert.Equal(1, PrefsTool.GetPassStageCount());
            Assert.Equal(wealth + AwardSum(1), Wealth());
            // The CastPanel leaves the game paused.
            Assert.Equal(0f, Time.timeScale);

            Assert.True(Engine.Click("ContinueBtn"));
            // After a win, ContinueBtn moves the stage ID to 2, then the next battle loads without
            // the CastPanel.
            Assert.Equal(2, MediaTool.Instance.ID);
            Engine.Run(3f);
            Assert.Equal(SceneType.BattleScene, GameFacade.Instance.scenesMng.sceneType);
            Assert.Null(Panel<CastPanel>(PanelType.CastPanel));
        }

        [Fact]
        public void ReplayGivesNoAwardButEachStageHasItsOwnFlag()
        {
            StartGame();
            StageSystem stageSystem = GameFacade.Instance.gameMng.stageSystem;
            int wealth = Wealth();
            // The first pass pays the award. A second pass of stage 1, even with a better result,
            // pays nothing more. It still records 1|1|1 and keeps the pass count at 1.
            stageSystem.SetStagePassMsg(1, true, false, true);
            Assert.Equal(wealth + AwardSum(1), Wealth());
            stageSystem.SetStagePassMsg(1, true, true, true);
            Assert.Equal(wealth + AwardSum(1), Wealth());
            Assert.Equal("1|1|1", PrefsTool.GetStagePassMsg(1));
            Assert.Equal(1, PrefsTool.GetPassStageCount());
            // Stage 2 has its own award flag, so its first pass pays AwardSum(2) even with no goal
            // met, and the count rises to 2.
            stageSystem.SetStagePassMsg(2, false, false, false);
            Assert.Equal(wealth + AwardSum(1) + AwardSum(2), Wealth());
            Assert.Equal(2, PrefsTool.GetPassStageCount());
        }

        [Fact]
        public void LossChangesNoStageRecordAndContinueRetriesTheStage()
        {
            PlayStage1();
            int gold = PrefsTool.GetPlayerCapital(CapitalType.Gold);
            Transform cast = EndBattle(false);

            // A loss shows no star.
            Assert.False(Active(cast, "Root/StartBack/Start01"));
            Assert.Equal("0|0|0", PrefsTool.GetStagePassMsg(1));
            Assert.Equal(0, PrefsTool.GetPassStageCount());
            // Stage 1's award flag stays 0, so a later first win can still pay it.
            Assert.Equal("0", PrefsTool.GetStageAwardId(1));
            Assert.Equal(gold, PrefsTool.GetPlayerCapital(CapitalType.Gold));
            Assert.Equal(0f, Time.timeScale);

            Assert.True(Engine.Click("ContinueBtn"));
            Engine.Run(3f);
            // Continue after a loss keeps ID 1 and reloads the same stage.
            Assert.Equal(1, MediaTool.Instance.ID);
            Assert.Equal(SceneType.BattleScene, GameFacade.Instance.scenesMng.sceneType);
            Assert.Null(Panel<CastPanel>(PanelType.CastPanel));
        }

        [Fact]
        public void TaskCastCountsKillsAndWinsIntoTodaysTasks()
        {
            Player player = PlayStage1();
            TaskSystem taskSystem = GameFacade.Instance.gameMng.taskSystem;
            player.MkillCount = 0;
            taskSystem.TaskCast(player);//抽取今日任务
            PrefsTool.SetTaskIds("1|6|10");//击杀10, 胜利1次, 无尽1次
            player.MkillCount = 6;
            taskSystem.TaskCast(player);
            // A task record is done|progress. Six kills give 0|6, below the goal; a second cast
            // adds six more, reaching 12 and marking it done as 1|12.
            Assert.Equal("0|6", PrefsTool.GetTaskMsg(1));
            taskSystem.TaskCast(player);
            Assert.Equal("1|12", PrefsTool.GetTaskMsg(1));
            // Without a win, the win task stays 0|0.
            Assert.Equal("0|0", PrefsTool.GetTaskMsg(6));

            GameFacade.Instance.gameMng.battleSystem.IsWin = true;
            taskSystem.TaskCast(player);
            // With IsWin set, one cast completes the win task as 1|1. The endless task stays 0|0
            // because this battle was entered as a stage.
            Assert.Equal("1|1", PrefsTool.GetTaskMsg(6));
            Assert.Equal("0|0", PrefsTool.GetTaskMsg(10));
        }

        [Fact]
        public void NewDayDrawsNewTaskIds()
        {
            Player player = PlayStage1();
            // A stored date that is not today, and all 13 tasks marked done with progress 9, set
            // up a new-day draw.
            PrefsTool.SetTaskDate("Yesterday");
            PrefsTool.SetTaskIds("0|0|0");
            for (int i = 1; i <= 13; i++)
            {
                PrefsTool.SetTaskMsg(i, true, 9);
            }
            player.MkillCount = 0;
            GameFacade.Instance.gameMng.taskSystem.TaskCast(player);

            string ids = PrefsTool.GetTaskIds();
            int[] drawn = ids.Split('|').Select(int.Parse).ToArray();
            // The draw gives three distinct ids in 1 to 13 and resets each drawn task to 0|0. An
            // id that was not drawn keeps its old 1|9.
            Assert.Equal(3, drawn.Distinct().Count());
            Assert.All(drawn, id => Assert.InRange(id, 1, 13));
            Assert.All(drawn, id => Assert.Equal("0|0", PrefsTool.GetTaskMsg(id)));
            Assert.Equal("1|9", PrefsTool.GetTaskMsg(Enumerable.Range(1, 13).First(id => !drawn.Contains(id))));
            // The stored date is replaced, which is why the second cast on the same day keeps the
            // ids.
            Assert.NotEqual("Yesterday", PrefsTool.GetTaskDate());

            GameFacade.Instance.gameMng.taskSystem.TaskCast(player);//同一天不再抽取
            Assert.Equal(ids, PrefsTool.GetTaskIds());
        }

        [Fact]
        public void PauseOkLeavesBattleForMainScene()
        {
            PlayStage1();
            Assert.True(Engine.Click("PauseBtn"));
            Assert.Equal(0f, Time.timeScale);
            // The pause shows the confirm-leave text; CancelBtn then resumes time.
            Assert.Contains("确认离开战斗？", Engine.Show());
            Assert.True(Engine.Click("CancelBtn"));
            Assert.Equal(1f, Time.timeScale);

            Assert.True(Engine.Click("PauseBtn"));
            Assert.True(Engine.Click("OkBtn"));
            // OkBtn leaves for the main scene, where the hub is back and time runs again.
            Engine.Run(3f);
            Assert.Equal(SceneType.MainScene, GameFacade.Instance.scenesMng.sceneType);
            Assert.NotNull(Panel<MainPanel>(PanelType.MainPanel));
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
