using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The campaign fight from the start against the game-server stand-in: chapter 1 stage 4 with
    // heroes 5001 (troop 101) and 5002 (troop 201), the waves of CarbonFight_1 (two bandits, then
    // the boss), the board of InitBall. The first fight's tutorial is marked done on the device,
    // so the fight is the plain campaign one. Random is reseeded by Player.Reset.
    public class BattleTests
    {
        static XElement Account(GameFixture game, string part)
        {
            return game.Server.World.Find("player01").Element.Element(part);
        }

        /// <summary>Logs in, opens stage 4's formation with 5001 and 5002 and presses Enter.</summary>
        static void StartFight(GameFixture game, System.Action beforeEnter = null)
        {
            game.Server.World.Find("player01").Element.Element("guide").SetAttributeValue("rate", "1,2,8"); // the guide record: the movie, the first fight and the naming done
            game.EnterMainCity();
            game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_CARBONSTARS_REQ));
            game.Do("wait 0.3");
            game.Do("click zhandoufuben");
            game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
            game.Do("click Carbon_1");
            game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
            game.Do("wait 0.2");
            game.Do("click Current_4");
            game.Until(() => game.Do("show NewShowCarbonInfo").Contains("Times:"));
            game.Do("click EnterCarbon");
            game.Do("click 000_5001");
            game.Do("click 001_5002");
            if (beforeEnter != null) beforeEnter();
            game.Do("click EnterBtn");
        }

        /// <summary>Starts the fight and waits for its board.</summary>
        static void EnterFight(GameFixture game)
        {
            StartFight(game);
            game.Until(() => DDPLogic.s_Instance != null && DDPLogic.s_Instance.objArray.Count == 4);
        }

        [Fact]
        public void TheStartReplyLoadsTheStageWavesAndBuildsTheBoard()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game);
                Assert.Equal("FightScenes", Application.loadedLevelName);
                Assert.Equal(28, SoldierGridManager.Instance.mSoldierTileDic.Count);
                Assert.Equal(28, SoldierGridManager.Instance.mEnemyTileDic.Count);
                // The opening board is InitBall's layout of the two troops.
                Assert.Equal(101, DDPLogic.s_Instance.objArray[0][0]._ballColor);
                Assert.Equal(201, DDPLogic.s_Instance.objArray[0][2]._ballColor);
                Assert.Equal(2, XMLManager.getInstance().FightLoadXml.mWaveDic.Count);
            }
        }

        [Fact]
        public void WithNoFightsLeftTheStartIsRefusedWithItsText()
        {
            using (GameFixture game = new GameFixture())
            {
                // Spent on another device after the stage panel showed the attempts.
                StartFight(game, () => Account(game, "stages").Elements("stage").Single(e => (int)e.Attribute("stepNo") == 4).SetAttributeValue("used", 10));
                game.Until(() => game.Do("show PromptManager/Text").Contains("No fights left today."));
                Assert.Equal("CarbonSub_1", Application.loadedLevelName);
            }
        }

        [Fact]
        public void TheOpeningLocksInputForTheStagePlotThenTheEnemiesAttack()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game);
                game.Until(() => game.Do("show TopHpInfoManager/WavePanel").Contains("Wave: \"Wave 1\""));
                Assert.Contains("PlotManager/Title: \"Scout\"", game.Do("show PlotManager"));
                Assert.Contains("HugeCollider", game.Do("show FightController"));
                string hud = game.Do("show HeroInCenter");
                Assert.Contains("Hero_0/Icon: sprite \"wangpailieren\"", hud);
                Assert.Contains("Hero_1/Energy: slider 0", hud);
                Assert.Contains("Hp_0/Label: \"479/479\"", hud);
                Assert.Contains("Kills/Max: \"/3\"", game.Do("show TopHpInfoManager/NomalInfo"));

                game.Do("click PlotManager"); // the rest of the line
                game.Do("click PlotManager"); // the plot ends
                Assert.DoesNotContain("HugeCollider", game.Do("show FightController"));
                Assert.True(RoleDataService.Instance.Fighting);
                game.Do("wait 3");
                Assert.DoesNotContain("Hp_0/Label: \"479/479\"", game.Do("show HeroInCenter"));
            }
        }
    }
}
