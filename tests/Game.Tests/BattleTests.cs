/*
 * Plays stage 1 in Challenge mode through the Engine and checks the battle rules. Clearing every
 * wave wins, a shot spends the magazine, and a reload refills it from the reserve. Enemy snowballs
 * lower Hp and the hp bar, and a bomb hurts only enemies inside its radius. The first death offers
 * a revival by advert, while a second death, a declined revival or an unfinished advert loses.
 * ToBattle skips the stage menu by setting MediaTool's ID and battle type before loading the
 * scene, and HitToDeath leaves 1 Hp and waits for an enemy hit.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class BattleTests : GameTest
    {
        static CharacterManager ChaMng { get { return GameFacade.Instance.characterMng; } }
        static BattleSystem Battle { get { return GameFacade.Instance.gameMng.battleSystem; } }

        /// <summary>
        /// 主界面 -> 第1关, 第一波敌人已出现
        /// </summary>
        Player ToBattle()
        {
            ToHub();
            // Setting ID and battleType before LoadingScene picks the stage directly. The three
            // seconds cover the scene load and the arrival of the first wave.
            MediaTool.Instance.ID = 1;
            MediaTool.Instance.battleType = BattleType.Challenge;
            GameFacade.Instance.LoadingScene(SceneType.BattleScene);
            Engine.Run(3f);
            return ChaMng.GetPlayer() as Player;
        }

        /// <summary>
        /// 剩1点血, 等敌人的雪球打中
        /// </summary>
        static void HitToDeath(Player player)
        {
            // At 1 Hp any snowball kills, and four seconds is long enough here for an enemy hit to
            // land.
            player.CurrAttr.Hp = 1;
            Engine.Run(4f);
        }

        [Fact]
        public void AttackingUntilEveryWaveIsDeadWinsTheStage()
        {
            Player player = ToBattle();
            // Stage 1's config holds two Pear enemies. Across both waves the player must kill
            // four, as checked after the loop.
            Assert.Equal(2, ChaMng.GetAllBattleConfigTCha()[RoleType.Pear]);
            // Each round attacks, lets half a second pass for the shot to land, then reloads so
            // the magazine never runs dry. Thirty rounds is only a cap: the loop stops as soon as
            // the end-of-battle CastPanel appears.
            for (int i = 0; i < 30 && Panel<CastPanel>(PanelType.CastPanel) == null; i++)
            {
                Assert.True(Engine.Click("AtkBtn"));
                Engine.Run(0.5f);
                Engine.Click("ReloadBtn");
            }
            Assert.NotNull(Panel<CastPanel>(PanelType.CastPanel));
            Assert.True(Battle.IsWin);
            Assert.Equal(4, player.MkillCount);
            Assert.Equal(0, ChaMng.GetAllBattleCurTCha()[RoleType.Pear]);
            // At the end the wave label still shows the second wave, the last one of the stage.
            Assert.Equal("第2波", Panel<BattlePanel>(PanelType.BattlePanel).waveTxt.text);
        }

        [Fact]
        public void AShotSpendsTheMagazineAndReloadRefillsItFromTheReserve()
        {
            PrefsTool.SetDressEquipId(2);//穿戴的大雪球, 炸弹用默认的
            Player player = ToBattle();
            // With equip 2 dressed, the big-ball slot holds Equip2 while the bomb slot keeps the
            // default Equip3.
            Assert.Equal("Equip2(Clone)", Camera.main.transform.Find("BigPos/Pos").GetChild(0).name);
            Assert.Equal("Equip3(Clone)", Camera.main.transform.Find("BombPos/Pos").GetChild(0).name);
            player.currEquip = player.equips[EquipType.Big];
            Assert.True(Engine.Click("AtkBtn"));
            // One shot takes one ball from the magazine. The reload then tops the magazine back to
            // ConfBigSCap by taking a ball from the reserve. With a config of S and B, the counts
            // go from S-1/B to S/B-1.
            Assert.Equal(player.ConfBigSCap - 1, player.CurBigSCap);
            Assert.True(Engine.Click("ReloadBtn"));
            Assert.Equal(player.ConfBigSCap, player.CurBigSCap);
            Assert.Equal(player.ConfBigBCap - 1, player.CurBigBCap);
            // The screen dump shows the counts as quoted text, magazine/reserve.
            Assert.Contains("\"" + player.CurBigSCap + "/" + player.CurBigBCap + "\"", Engine.Show());

            player.currEquip = player.equips[EquipType.Bomb];
            // With both bomb counts at zero, a shot and a reload change nothing, and the counts
            // stay at 0 instead of going negative.
            player.CurBombSCap = 0;
            player.CurBombBCap = 0;
            Assert.True(Engine.Click("AtkBtn"));
            Assert.True(Engine.Click("ReloadBtn"));
            Assert.Equal(0, player.CurBombSCap);
            Assert.Equal(0, player.CurBombBCap);
        }

        [Fact]
        public void AnEnemySnowBallLowersTheHpAndItsFill()
        {
            Player player = ToBattle();
            Engine.Run(4f);
            // After 4 s at least one hit has landed, but the player is still alive.
            Assert.InRange(player.CurrAttr.Hp, 1, player.ConfigAttr.Hp - 1);
            Image fill = Panel<BattlePanel>(PanelType.BattlePanel).transform.Find("Root/HpBack/Fill").GetComponent<Image>();
            // The fill is current Hp over configured Hp; for example, 60 of 100 gives 0.6.
            Assert.Equal((float)player.CurrAttr.Hp / player.ConfigAttr.Hp, fill.fillAmount);
        }

        [Fact]
        public void ABombHurtsTheEnemiesInItsRadiusAndNotOneOutside()
        {
            Player player = ToBattle();
            ICharacter near = ChaMng.GetBattleCha(1);
            ICharacter far = ChaMng.GetBattleCha(2);
            // Enemy 2 is moved far away to z = 40 while enemy 1 stays where it spawned. After the
            // blast only the near enemy has lost Hp.
            far.transform.position = new Vector3(0, 1, 40);
            player.currEquip = player.equips[EquipType.Bomb];
            Assert.True(Engine.Click("AtkBtn"));
            Engine.Run(1f);
            Assert.True(near.CurrAttr.Hp < near.ConfigAttr.Hp);
            Assert.Equal(far.ConfigAttr.Hp, far.CurrAttr.Hp);
        }

        [Fact]
        public void TheFirstDeathOffersARevivalByAdvertAndTheSecondLoses()
        {
            Player player = ToBattle();
            // All ammo is emptied before dying, so the revival can be seen to refill every count.
            player.CurBigSCap = player.CurBigBCap = player.CurBombSCap = player.CurBombBCap = 0;
            HitToDeath(player);
            RelivePanel relive = Panel<RelivePanel>(PanelType.RelivePanel);
            Assert.True(relive.gameObject.activeSelf);
            // The RelivePanel pauses the game by setting timeScale to 0.
            Assert.Equal(0f, Time.timeScale);

            Assert.True(Engine.Click("WatchOverBtn"));
            //广告约3秒后看完; 复活的那一帧就检查, 之后空中的雪球还会打中
            for (int i = 0; i < 175 && relive.gameObject.activeSelf; i++)
            {
                Engine.Frame();
            }
            Assert.False(relive.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(player.ConfigAttr.Hp, player.CurrAttr.Hp);
            // The revival restores Hp and all four ammo counts to their configured values.
            Assert.Equal(new[] { player.ConfBigSCap, player.ConfBigBCap, player.ConfBombSCap, player.ConfBombBCap },
                new[] { player.CurBigSCap, player.CurBigBCap, player.CurBombSCap, player.CurBombBCap });

            // A second death in the same battle goes straight to a lost CastPanel; the revival is
            // offered only once.
            HitToDeath(player);
            Assert.False(relive.gameObject.activeSelf);
            Assert.NotNull(Panel<CastPanel>(PanelType.CastPanel));
            Assert.False(Battle.IsWin);
        }

        [Fact]
        public void DecliningTheRevivalLosesAndNothingHurtsAfterwards()
        {
            Player player = ToBattle();
            HitToDeath(player);
            Assert.True(Engine.Click("NoBtn"));
            Assert.NotNull(Panel<CastPanel>(PanelType.CastPanel));
            Assert.False(Battle.IsWin);

            player.CurrAttr.Hp = 50;
            // After the loss, an enemy's AtkOk leaves Hp at 50, so no damage applies once the
            // battle is over.
            ChaMng.GetBattleCha(1).AtkOk(player);
            Assert.Equal(50, player.CurrAttr.Hp);
        }

        [Fact]
        public void AnUnfinishedAdvertLosesTheBattle()
        {
            Player player = ToBattle();
            HitToDeath(player);
            // Calling IsWatchOver(false) directly, as for an advert that did not finish, ends the
            // battle as a loss instead of reviving, and timeScale then reads 1.
            Panel<RelivePanel>(PanelType.RelivePanel).IsWatchOver(false);
            Assert.NotNull(Panel<CastPanel>(PanelType.CastPanel));
            Assert.False(Battle.IsWin);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
