/*
 * Logs a role into the main city and checks what the home screen offers: the top bar's money, the
 * data that the login loads into ClientData and RoleDataService, the top bar's routing between
 * panels, the global bar's fold-out with its notice dots, and the building locks that follow the
 * role's level. Each test builds its own GameFixture in a using block, so one session is disposed
 * before the next begins. The UI is driven only through game.Do commands, and each "show" result
 * is matched as text.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainCityTests
    {
        [Fact]
        public void AReturningLoginOpensTheHomePanelWithTheRolesMoney()
        {
            using (GameFixture game = new GameFixture())
            {
                // The bar is read as soon as EnterMainCity returns, with no Until, so the role's
                // 250 diamonds and 48000 coins must already be drawn once the main city scene has
                // loaded.
                game.EnterMainCity();
                Assert.Equal("MainCity", Application.loadedLevelName);
                // Num_1 is the gold (diamond) count and Num_2 the coin count, each wrapped in the
                // white colour tag [ffffff] ... [-].
                string bar = game.Do("show UIC_Root/UIC_0_Common/Bar");
                Assert.Contains("Num_1: \"[ffffff]250[-]\"", bar);
                Assert.Contains("Num_2: \"[ffffff]48000[-]\"", bar);
            }
        }

        [Fact]
        public void TheDataBurstFillsTheClientsData()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                ClientData data = Client.Instance().Data;
                // The data comes in separate replies after the scene loads, so the test waits for
                // three of them: one stuff entry, activity 8's flag and five gold exchanges. Only
                // then does it assert the other values directly.
                game.Until(() => data.StuffInfoList.Count == 1 && DataServiceUpdate.mActivity8 && RoleDataService.Instance.MaxGoldExchangeTime == 5);
                Assert.Equal(3, data.HeroStateList.Count);
                Assert.Equal(2, data.HeroInfoList.Count);
                Assert.Equal(2, data.SoldierReList.Count);
                Assert.Equal(20, data.MonsterMaxSize);
                Assert.Equal(4, RoleDataService.Instance.RoleCarbonData.SubCarbonIndex);
                Assert.Equal(3, RoleDataService.Instance.DragonIndex);
                Assert.Equal(20, RoleDataService.Instance.NeedDiamond);
                Assert.Equal(3, Object.FindObjectOfType<CarbonStarManager>().GetStarNumByCarbonIndex(1, 3));
                // isGoldFree is read as a static on the type, so it holds the value set during
                // this login even though this test never opens the treasure panel.
                Assert.Equal(1, UIC_34_Treasure.isGoldFree);
                Assert.True(Object.FindObjectOfType<DataServiceUpdate>().TreasureIcon.activeSelf);
                Assert.True(ActivityDataService.Instance.IsActivity(1) && ActivityDataService.Instance.IsActivity(2));
                Assert.Equal(1, Object.FindObjectOfType<DataServiceUpdate>().LoginRewardResp.getCanAward());
            }
        }

        [Fact]
        public void TheTopBarRoutesBackAndOpensTheMoneyPanels()
        {
            using (GameFixture game = new GameFixture())
            {
                // EnterMainCity returns the UIC_Root, whose CurrUIC is the panel in front; the
                // routing asserts below read it.
                UIC_Root root = game.EnterMainCity();
                // AddCoinBtn opens AddCoinPanelRoot inside UIC_0_Common without switching panels,
                // while AddGoldBtn makes the charge panel the CurrUIC.
                game.Do("click AddCoinBtn");
                Assert.True(Object.FindObjectOfType<UIC_0_Common>().AddCoinPanelRoot.activeSelf);
                game.Do("click AddGoldBtn");
                Assert.IsType<UIC_20_Charge>(root.CurrUIC);
                // BackButton brings MainUIController back to the front. GetUICByType still finds
                // the charge panel afterwards, so leaving it deactivates it rather than destroying
                // it.
                game.Do("click BackButton");
                Assert.IsType<MainUIController>(root.CurrUIC);
                Assert.False(root.GetUICByType(typeof(UIC_20_Charge)).gameObject.activeSelf);
            }
        }

        [Fact]
        public void TheGlobalBarFoldsOutWithItsDotsAndSwitchesPanels()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = game.EnterMainCity();
                // The arrow's notice dot shows only once the data behind it has arrived, so the
                // test waits for it before folding the bar out.
                game.Until(() => game.Do("show GlobalBar").Contains("ArrowBtn/Notice"));
                game.Do("click ArrowBtn");
                string bar = game.Do("show GlobalBar");
                Assert.Contains("1_MissionEntrance/Notice", bar);
                Assert.Contains("2_ActivityEntrance/Notice", bar);
                Assert.Contains("3_HeroEntrance/Notice", bar);
                // Folded out, each entry shows its own dot and mButtonObjects[0] is hidden. The
                // static ClientData.bIsGlobarOn records the bar's state: true while it is out,
                // false after the second arrow click below.
                Assert.False(Object.FindObjectOfType<GBInOutComponent>().mButtonObjects[0].activeSelf);
                Assert.True(ClientData.bIsGlobarOn);
                game.Do("click 1_MissionEntrance");
                Assert.IsType<UIC_23_AcivityAchievement>(root.CurrUIC);
                game.Do("click ArrowBtn");
                Assert.Contains("ArrowBtn/Notice", game.Do("show GlobalBar"));
                Assert.False(ClientData.bIsGlobarOn);
            }
        }

        [Fact]
        public void ALockedBuildingShowsItsTipAndAnOpenOneItsScreen()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = game.EnterMainCity();
                // The home panel's dump has a Lock child under each building still closed at the
                // role's level: tushuguan is locked for this role and shaota is not.
                string home = game.Do("show UIC_Root/MainUIController");
                Assert.Contains("tushuguan/Lock", home);
                Assert.DoesNotContain("shaota/Lock", home);
                // A locked building only prompts the level at which it opens; its PopRecords
                // screen stays hidden.
                game.Do("click tushuguan");
                Assert.Contains("The library opens at level 15.", game.Do("show PromptManager"));
                Assert.False(Object.FindObjectOfType<MainUIController>().PopRecords.activeSelf);
                game.Do("click MailBtn");
                Assert.IsType<UIC_14_Mail>(root.CurrUIC);
                game.Do("click BackButton");
                game.Do("click RoleBtn");
                Assert.True(root.GetUICByType(typeof(UIC_29_RoleDetail)).gameObject.activeSelf);
            }
        }

        [Fact]
        public void BuildingsOpenAsTheRoleLevelsUp()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                // m_Level is set on the client alone, with no server reply, and the next dump
                // already shows the locks for level 15. So the locks follow the level held in
                // RoleDataService when the panel is shown: tushuguan opens at 15, while diaoxiang
                // needs a higher level.
                RoleDataService.Instance.M_RoleData.m_Level = 15;
                string home = game.Do("show UIC_Root/MainUIController");
                Assert.DoesNotContain("tushuguan/Lock", home);
                Assert.Contains("diaoxiang/Lock", home);
            }
        }
    }
}
