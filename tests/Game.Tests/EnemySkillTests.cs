using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The enemies' active skills from the start against the game-server stand-in: bosses09 in
    // chapter 2, whose stages hold an enemy for each skill Module, each cast by its trigger
    // (EnemyItem.xml 21-36, enemyInitiativeSkill.xml 2-17).
    public class EnemySkillTests
    {
        /// <summary>Logs in with bosses09, opens chapter 2's stage (made the current one) with the team and waits for its enemies.</summary>
        static void EnterStage(GameFixture game, int stage, params string[] team)
        {
            game.Server.World.Find("bosses09").Element.Element("carbon").SetAttributeValue("subCarbonIndex", stage);
            game.EnterMainCity("bosses09", "secret9");
            game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_CARBONSTARS_REQ));
            game.Do("wait 0.3");
            game.Do("click zhandoufuben");
            game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
            game.Do("click Carbon_2");
            game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
            game.Do("wait 0.2");
            game.Do("click Current_" + stage);
            game.Until(() => game.Do("show NewShowCarbonInfo").Contains("Times:"));
            game.Do("click EnterCarbon");
            foreach (string hero in team) game.Do("click " + hero);
            game.Do("click EnterBtn");
            game.Until(() => EnemyItemManager.m_Instence != null && EnemyItemManager.m_Instence._enemyObj.Count > 0);
        }

        /// <summary>The skill effects of this kind that stand.</summary>
        static List<T> Standing<T>() where T : Component
        {
            return Object.FindObjectsOfType<T>().Where(e => e.gameObject.activeInHierarchy).ToList();
        }

        static List<SoldierItemModel> Held()
        {
            return DDPLogic.s_Instance.objArray.SelectMany(row => row).Where(s => s != null && s.m_Model != null && !s.CanAddBuff()).ToList();
        }

        [Fact]
        public void SoldierSkillsHoldTheirSoldiersForTheirTimeByBirthTimerAndAttackCount()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 1, "000_9001", "001_9003");
                // 8, on birth: the Frost Shaman freezes two soldiers, which neither move nor match
                game.Until(() => Standing<BossEffectFrozen>().Count == 2);
                List<SoldierItemModel> frozen = Held();
                Assert.Equal(2, frozen.Count);
                Assert.All(frozen, s => Assert.False(s.MoveIs || s.checkIs));
                // 1, attack count: the Hexer's second attack turns two soldiers into sheep
                EnemyItemModel hexer = EnemyItemManager.m_Instence._enemyObj.Values.Single(e => e.enemyItemvo.No == "23");
                game.Until(() => Standing<BossEffectSheep>().Count == 2);
                Assert.Equal(0, hexer.attackCount);
                Assert.Equal(2, Held().Count(s => !s.m_Model.transform.Find("Soldier").gameObject.activeSelf));
                // 2, a timer ending in 100: the Storm Imp paralyses two soldiers once, 3 s after the start
                game.Until(() => Standing<BossEffectParalysis>().Count == 2);
                game.Do("wait 5.5");
                Assert.Empty(Standing<BossEffectFrozen>()); // thawed after 5 s
                Assert.Empty(Standing<BossEffectParalysis>());
                game.Do("wait 4");
                Assert.Empty(Standing<BossEffectParalysis>());
            }
        }

        static EnemyItemModel Enemy(string no)
        {
            return EnemyItemManager.m_Instence._enemyObj.Values.First(e => e.enemyItemvo.No == no);
        }

        [Fact]
        public void SkillsThatHurtFollowOwnHpARepeatingTimerAndThePlayersHp()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 2, "000_9001", "001_9003");
                EnemyItemModel gorgon = Enemy("24"), leech = Enemy("26");
                game.Do("wait 1");
                Assert.Empty(Standing<BossEffectStone>()); // at full HP
                // 2, a repeating timer: the Lice Rat sets a louse every 4 s, and lice spread
                game.Until(() => Standing<BossEffectLouse>().Count >= 3);
                // 5, the player's HP: once an enemy's blow lands, the Leech drains a hero into itself
                EnemyItemManager.m_Instence.NpcChange(leech, 300);
                game.Until(() => Standing<BossEffectLifeDraw>().Count == 1);
                game.Until(() => leech.enemyItemvo.hp > 305);
                // 4, own HP: the fighters cleared over the Gorgon's column bring it under 80%; a soldier turns to stone
                game.Do("drag SoldierTile_1_1 0 10");
                game.Until(() => Standing<BossEffectStone>().Count == 1);
                Assert.True(gorgon.enemyItemvo.hp <= 240);
                SoldierItemModel stone = Held().Single(s => !s.m_Model.transform.Find("Soldier").gameObject.activeSelf);
                game.Until(() => stone.m_Model == null); // the stone breaks: its piece leaves the board
            }
        }
    }
}
