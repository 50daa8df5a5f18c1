using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The end of a fight, the revive, pause and quit, and the endless mode from its records screen
    // in the main city, against the game-server stand-in. player01 is raised to level 15, where the
    // records screen (tushuguan) opens; it has 3 endless attempts a day (the first free, then 20
    // diamonds), 120 endless coins, one Phoenix Feather (revive item) and a week score of 0;
    // rival01 leads the week with 900.
    public class BattleEndTests
    {
        static XElement Part(GameFixture game, string name)
        {
            return game.Server.World.Find("player01").Element.Element(name);
        }

        static void EnterRecords(GameFixture game)
        {
            game.EnterMainCity();
            RoleHandler.LevelUp(game.Server, game.Server.World.Find("player01"), 15);
            game.Until(() => RoleDataService.Instance.M_RoleData.m_Level == 15);
            game.Do("click tushuguan");
            game.Until(() => game.Do("show PopRecords/UIROOT/EndDays").Contains("Season ends"));
            game.Do("wait 0.2");
        }

        [Fact]
        public void TheRecordsScreenShowsRanksItemsAndAttemptsAndStartsAnEndlessFight()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterRecords(game);
                string screen = game.Do("show PopRecords");
                Assert.Contains("SelfRank/Rank: \"我的排名：无\"", screen);
                Assert.Contains("SelfRank/Reward_1/Coin/Value: \"20000\"", screen);
                Assert.Contains("FreeTimes/Left: \"Attempts left today: [ff0000]3[-]\"", screen);
                Assert.Contains("Bless/Desc: \"[452916]Blessing: attack and defence +10\"", screen);
                Assert.Contains("Item_0/Dot: sprite \"num3_1\"", screen);
                game.Do("click R-Top3Btn");
                Assert.Contains("Row(Clone)/Name: \"Rival\"", game.Do("show TopList"));
                game.Do("click Item_0/ButtonHaoyou");
                game.Until(() => game.Do("show Item_0/Dot").Contains("num3_2"));
                Assert.Equal(48000 - 500, RoleDataService.Instance.M_RoleData.m_Coin);
            }
        }

        [Fact]
        public void AnEndlessFightNeedsAnAttemptAndItsDiamondsAndAsksBeforeSpending()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterRecords(game);
                RoleData role = RoleDataService.Instance.M_RoleData;
                game.Do("click L-RMBBtn");
                game.Do("wait 1.1");
                role.m_InfiniteBattleLeftTimes = 0;
                game.Do("click EnterBtn");
                Assert.Contains("No endless battles left today.", game.Do("show PromptManager"));
                role.m_InfiniteBattleLeftTimes = 2;
                role.m_InfiniteBattleCostGolds = 300;
                game.Do("wait 1.1");
                game.Do("click EnterBtn");
                Assert.Contains("Not enough diamonds for another endless battle.", game.Do("show PromptManager"));
                role.m_InfiniteBattleCostGolds = 20;
                game.Do("wait 1.1");
                game.Do("click EnterBtn");
                Assert.Contains("Spend 20 diamonds on one more endless battle?", game.Do("show AlertViewManager"));
                game.Do("click ButtonOk");
                HeroFormation formation = Object.FindObjectOfType<HeroFormation>();
                Assert.True(formation.UIROOT.activeSelf);
                Assert.Equal(2, formation.mCurrentFightType);
            }
        }
    }
}
