/*
 * Pays each kind of reward through the screen that shows it, then checks both the client's
 * ClientData lists and the account's attributes for the result. The fragment test raises a
 * fragment's count, wins a source stage and summons the hero. The draw test cuts the lottery box
 * down to one prize per draw. The login test moves the reward's current day forward and asks
 * again, as a new day's login would. The mail test opens eight mails in turn and claims each
 * attachment. Account edits made through Part before EnterMainCity are what the login then loads.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The rewards of each kind that the screens show, met by play against the game-server stand-in:
    // the fragments that the source stages drop, the treasure draw's prizes, the login reward days
    // and the mail attachments, each shown and then paid.
    public class RewardTests
    {
        /// <summary>
        /// Looks up a part of the account through the server world's Part. Tests change its
        /// attributes before login to set up the data, and read them afterwards to see what was
        /// paid.
        /// </summary>
        static XElement Part(GameFixture game, string account, string name)
        {
            return game.Server.World.Find(account).Part(name);
        }

        static string Prompt(GameFixture game)
        {
            return game.Do("show PromptManager/Text");
        }

        [Fact]
        public void EachSourceStageDropsItsFragmentAndTheFragmentsGatheredSummonTheHero()
        {
            using (GameFixture game = new GameFixture())
            {
                Part(game, "player01", "guide").SetAttributeValue("rate", "1,2,8");
                Part(game, "player01", "carbon").SetAttributeValue("subCarbonIndex", 5); // 1-5, a source of 3003
                // Fragment 3003 starts at 15; after the stage win, the wait on the return to the
                // main city looks for 20.
                Part(game, "player01", "fragments").Elements().Single(f => (string)f.Attribute("fragmentNo") == "3003").SetAttributeValue("fragmentNum", 15);
                game.EnterMainCity();
                // Each source stage that a fragment names drops it.
                foreach (PatchResData patch in XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.Values)
                    foreach (string source in patch.Drop.Split(';'))
                    {
                        string[] at = source.Split(',');
                        Assert.Contains("2," + patch.No + ",", XMLManager.Instance.CarbonXmlClass.GetSubCarbonData(at[1], at[2]).dropItemNo);
                    }
                // Enters stage 1-5 with two heroes placed; the stage info's drop row already shows
                // the sp_1003 sprite.
                game.EnterFormation(1, 5, "000_5001", "001_5002");
                Assert.Contains("Drops/DropIcon(Clone)/Icon: sprite \"sp_1003\"", game.Do("show NewShowCarbonInfo"));
                game.Do("click EnterBtn");
                game.Until(() => DDPLogic.s_Instance != null && EnemyItemManager.m_Instence != null);
                game.Do("wait 0.5");
                // IsWinner(true) ends the fight as a win without playing it. It runs only once the
                // fight's DDPLogic and EnemyItemManager exist and half a second has passed.
                EnemyItemManager.m_Instence.WINORLOSEGROUP.IsWinner(true);
                game.Until(() => game.Do("show FightWinOrLoseGroup").Contains("Gold+"));
                game.Do("wait 1"); // the stars light one by one
                Assert.Contains("Drops/Drop_1/Icon: sprite \"sp_1003\"", game.Do("show FightWinOrLoseGroup"));

                game.Do("click BtnBack");
                // BtnBack returns to CarbonSub_1. The test waits for its SubCarbonUI before going
                // back to the main city, where the fragment list must reach 20.
                game.Until(() => Application.loadedLevelName == "CarbonSub_1" && Object.FindObjectOfType<SubCarbonUI>() != null);
                game.Do("wait 0.5");
                game.Do("click ReturnMainBtn");
                game.Until(() => Object.FindObjectOfType<UIC_Root>() != null && Client.Instance().Data.FragmentInfoList.Exists(f => f.getFragmentNo() == 3003 && f.getFragmentNum() == 20));
                game.Do("click PropBtn");
                game.Until(() => game.Do("show UIC_30_Props/Grid").Contains("sp_1003"));
                string bag = game.Do("show UIC_30_Props/Grid");
                // Finds the bag cell whose FragmentIcon is sp_1003 by cutting that line's path at
                // "/PropData/", then checks that the same cell's Count reads 20, whatever its
                // place in the grid.
                string cell = bag.Split('\n').First(l => l.EndsWith("FragmentIcon: sprite \"sp_1003\"")).Split(new[] { "/PropData/" }, System.StringSplitOptions.None)[0];
                Assert.Contains(cell + "/PropData/Count: \"20\"", bag);
                game.Do("click BackButton");
                game.Do("click jiangying");
                game.Until(() => game.Do("show HeroList").Contains("HeroId_002_1003_1003/HeroName"));
                Player.RunFor(0.2f);
                game.Do("click HeroList/HeroId_002_1003_1003");
                // QueRenBtn confirms the summon, and UIC_35_GetHero shows the new hero's name.
                game.Do("click QueRenBtn");
                game.Until(() => game.Do("show UIC_35_GetHero").Contains("Desc: \"Frost Witch\""));
                game.Do("click Box"); // leaving it drops its hero-refresh handler (a static list) before the next test
            }
        }

        [Fact]
        public void EachDrawPrizeShowsWithItsHeroPopupAndIsPaid()
        {
            using (GameFixture game = new GameFixture())
            {
                Part(game, "rival01", "guide").SetAttributeValue("rate", "1,2,8");
                XElement box = Part(game, "rival01", "lottery").Element("box");
                // Keeps the box's prizes in their XML order; icons and popups below are matched to
                // them by index.
                XElement[] prizes = box.Elements("prize").ToArray();
                game.EnterMainCity("rival01", "secret3");
                game.Do("click yishiting");
                game.Until(() => game.Do("show GoldBox1").Contains("Cost: \"100\""));
                string[] icons = { "bingshuangnvwu\"", "sp_1001\"", "sp_1002\"", "Chicken\"" };
                // A null popup means that prize shows no TreasureDetail, so the loop does not wait
                // for one.
                string[] popups = { "Desc: \"Frost Witch\"", "Desc: \"Held already: 10 of its fragments instead\"", null, null };
                for (int i = 0; i < prizes.Length; i++)
                {
                    // Emptying the box before adding one prize back leaves the draw only that
                    // prize to land on.
                    box.Elements("prize").Remove();
                    box.Add(prizes[i]); // this prize only, for this draw
                    game.Do("click One_GoldBuyButton");
                    game.Until(() => game.Do("show Result/Icons").Contains(icons[i]));
                    if (popups[i] != null)
                    {
                        game.Until(() => game.Do("show TreasureDetail").Contains(popups[i]));
                        game.Do("click TreasureDetail/CloseButton");
                    }
                    // The result's CloseButton turns active only once the result has finished
                    // showing, so the test waits for it before closing.
                    game.Until(() => Object.FindObjectOfType<TreasureResultController>().CloseButton.gameObject.activeSelf);
                    game.Do("click Result/Again/CloseButton");
                }
                game.Until(() => Client.Instance().Data.FragmentInfoList.Count == 2);
                Assert.Contains(Client.Instance().Data.HeroInfoList, h => h.getHeroNo() == 1003);
                Assert.Contains(Client.Instance().Data.FragmentInfoList, f => f.getFragmentNo() == 3001 && f.getFragmentNum() == 10);
                Assert.Contains(Client.Instance().Data.FragmentInfoList, f => f.getFragmentNo() == 3002 && f.getFragmentNum() == 3);
                Assert.Equal("30", (string)Part(game, "rival01", "force").Attribute("force"));
                // The four draws at Cost 100 take 400 from the 5000 coins the role starts with.
                Assert.Equal(5000 - 400, RoleDataService.Instance.M_RoleData.m_Coin);
            }
        }

        [Fact]
        public void EachLoginRewardDayShowsItsTileAndInfoAndItsClaimPays()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Until(() => Object.FindObjectOfType<DataServiceUpdate>().LoginRewardResp != null);
                game.Do("click LoginRewardBtn");
                string panel = game.Do("show UIC_21_AcivityLogin");
                // Each day's tile has a child named for its reward type: Hero for day 4, Patch for
                // day 5, Prop for day 6.
                Assert.Contains("Items/Day4/Hero: sprite \"bingshuangnvwu\"", panel);
                Assert.Contains("Items/Day5/Patch: sprite \"sp_1002\"", panel);
                Assert.Contains("Items/Day6/Prop: sprite \"dj_qiandai\"", panel);
                string[] names = { "Frost Witch", "Dwarf Gunner Fragment", "Coin Purse" };
                for (int day = 4; day <= 6; day++)
                {
                    // Clicking a day that is not yet claimable opens ItemInfoPanel with the item's
                    // name; clicking the panel closes it again.
                    game.Do("click Day" + day);
                    Assert.Contains("mItemNameLabel: \"" + names[day - 4] + "\"", game.Do("show UIC_21_AcivityLogin/ItemInfoPanel"));
                    game.Do("click ItemInfoPanel");
                }
                XElement reward = Part(game, "player01", "loginReward");
                for (int day = 4; day <= 6; day++)
                {
                    reward.SetAttributeValue("currentDay", day); // as the days that passed would move it
                    reward.SetAttributeValue("claimed", string.Empty);
                    Object.FindObjectOfType<DataServiceUpdate>().SendLoginRewardQueryRequest(); // as the next day's login asks
                    // Flash marks the day as claimable once the query's reply is back, so the
                    // click that follows claims it instead of opening the info panel.
                    game.Until(() => game.Do("show UIC_21_AcivityLogin/Items/Day" + day).Contains("Flash"));
                    game.Do("click Day" + day);
                    game.Until(() => Prompt(game).Contains("Login reward: " + names[day - 4] + " x"));
                }
                ClientData data = Client.Instance().Data;
                // The pouch count of 4, hero 1003 and fragment 3002 at 8 are the pay of days 6, 4
                // and 5.
                game.Until(() => data.PropInfoList.Exists(p => p.getPropNo() == 4002 && p.getCount() == 4));
                Assert.Contains(data.HeroInfoList, h => h.getHeroNo() == 1003);
                Assert.Contains(data.FragmentInfoList, f => f.getFragmentNo() == 3002 && f.getFragmentNum() == 8);
            }
        }

        [Fact]
        public void EachMailAttachmentShowsItsIconAndTipsAndItsClaimPays()
        {
            using (GameFixture game = new GameFixture())
            {
                Part(game, "rival01", "guide").SetAttributeValue("rate", "1,2,8");
                game.EnterMainCity("rival01", "secret3");
                game.Do("click MailBtn");
                // Waits for row 18 of the list before clicking; the loop opens the eight mails 11
                // to 18.
                game.Until(() => game.Do("show UIC_14_Mail/Root/MailTitle").Contains("Grid/18/Sender"));
                string[] icons = { "Icon_30008", "Icon_30024", "Icon_30027", "Icon_30030", "bingshuangnvwu", "zb_jia", "sp_1002", "dj_qiandai" };
                string[] tips = { "Stamina x10", "Experience x50", "Dragon scales x5", "Badges x5", "Frost Witch x1", "Leather Armour x1", "Dwarf Gunner Fragment x5", "Coin Purse x2" };
                const string item = "UIC_14_Mail/Root/MailContent/Attachments/item";
                for (int i = 0; i < icons.Length; i++)
                {
                    // Mail i sits in grid row 11 + i, so i = 0 opens row 11 and i = 7 opens row
                    // 18.
                    game.Do("click UIC_14_Mail/Root/MailTitle/Panel/Grid/" + (11 + i));
                    game.Until(() => game.Do("show " + item).Contains("Sprite: sprite \"" + icons[i] + "\""));
                    // Holding the attachment pressed shows its Tips. The tip name is the tip text
                    // before " x", so "Stamina x10" gives "Stamina".
                    game.Do("press " + item + " 1");
                    Assert.Contains("Tips/Name: \"" + tips[i].Split(new[] { " x" }, System.StringSplitOptions.None)[0] + "\"", game.Do("show " + item));
                    game.Do("press " + item + " 0");
                    // ButtonDraw claims the attachment and the prompt repeats its tip text; the
                    // 0.3 s wait after closing lets the mail close before the next row is clicked.
                    game.Do("click ButtonDraw");
                    game.Until(() => Prompt(game).Contains(tips[i]));
                    game.Do("click UIC_14_Mail/Root/MailContent/CloseXBtn1");
                    game.Do("wait 0.3");
                }
                // The rewards land in different places: props, heroes, equipment and fragments in
                // ClientData, exp in the role data, and dragon scales, badges and force in the
                // account's attributes.
                ClientData data = Client.Instance().Data;
                game.Until(() => data.PropInfoList.Exists(p => p.getPropNo() == 4002 && p.getCount() == 2));
                Assert.Contains(data.HeroInfoList, h => h.getHeroNo() == 1003);
                Assert.Contains(data.EquipInfoList, e => e.getEquipNo() == 2002 && e.getCount() == 1);
                Assert.Contains(data.FragmentInfoList, f => f.getFragmentNo() == 3002 && f.getFragmentNum() == 5);
                Assert.Equal(150, RoleDataService.Instance.M_RoleData.m_CurrentExp);
                XElement role = Part(game, "rival01", "role");
                Assert.Equal("5", (string)role.Attribute("dragonScale"));
                Assert.Equal("5", (string)role.Attribute("badge"));
                Assert.Equal("30", (string)Part(game, "rival01", "force").Attribute("force"));
            }
        }
    }
}
