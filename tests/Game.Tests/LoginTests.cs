/*
 * Tests the login screen against the fixture's server through the console: boot, login, first
 * login, a refused password, registration and the agreement text. Each test starts from a new
 * fixture in a using block, so its server, socket and save folder end with the test.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Repeats the first steps of GameFixture.EnterMainCity and stops once the StartGame button
        /// shows.
        /// </summary>
        static void TypeAccount(GameFixture game, string name, string password)
        {
            game.Do("click UserName");
            game.Do("type Input_NewAccount " + name);
            game.Do("type Input_NewPassword " + password);
            game.Do("click QueDing_btn");
            game.Until(() => game.Active("StartGame"));
        }

        [Fact]
        public void BootOpensLoginWithNoSavedAccount()
        {
            using (GameFixture game = new GameFixture())
            {
                game.Boot();
                // The fixture's save folder is new, so no account was saved from an earlier run.
                Assert.Contains("Tap here to add an account", game.Do("show UILogin/AccountPanel"));
                Assert.Contains("1.0.0", game.Do("show UILogin"));
            }
        }

        [Fact]
        public void ASavedAccountLogsInAndItsRoleArrives()
        {
            using (GameFixture game = new GameFixture())
            {
                game.Boot();
                TypeAccount(game, "player01", "secret1");
                game.Do("click Button_StartGame");
                // Waits on the level switch itself, not on the home panel.
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "MainCity");
                Assert.Equal("Hero", RoleDataService.Instance.M_RoleData.m_RoleName);
                Assert.Equal(12, RoleDataService.Instance.M_RoleData.m_Level);
                // Received[0] is the first message the server got, decoded as the login request.
                Assert.Equal("player01", game.Server.Received[0].Decode<LoginReq>().getAccount());
            }
        }

        [Fact]
        public void AFirstLoginShowsTheCharacterChoice()
        {
            using (GameFixture game = new GameFixture())
            {
                game.Boot();
                TypeAccount(game, "newcomer", "secret2");
                game.Do("click Button_StartGame");
                game.Until(() => game.Active("CharacterPanel/Panel"));
                game.Do("click Button_ChooseCharacter");
                // Choosing a character is recorded in the preferences.
                Assert.True(PlayerPrefsManager.Instance.GetChooseCharacter());
                Assert.Equal("newcomer", RoleDataService.Instance.M_RoleData.m_RoleName);
            }
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndDropsTheSavedAccount()
        {
            using (GameFixture game = new GameFixture())
            {
                game.Boot();
                TypeAccount(game, "player01", "wrong99");
                // The typed account is saved before the server answers, and the refusal removes it
                // again.
                Assert.Equal(1, PlayerPrefsManager.Instance.GetUserCount());
                game.Do("click Button_StartGame");
                game.Until(() => game.Do("show PromptManager").Contains("Wrong account or password."));
                Assert.Equal(0, PlayerPrefsManager.Instance.GetUserCount());
            }
        }

        [Fact]
        public void RegisterReportsTheNewAccount()
        {
            using (GameFixture game = new GameFixture())
            {
                game.Boot();
                game.Do("click Button_ToRegister");
                game.Do("type Input_Account player02");
                game.Do("type Input_Password secret22");
                game.Do("type Input_ConfirmPsw secret22");
                game.Do("click Button_Register");
                game.Until(() => game.Active("ResultPanel"));
                Assert.Contains("player02", game.Do("show UILogin/ResultPanel"));
            }
        }

        [Fact]
        public void TheAgreementShowsItsText()
        {
            using (GameFixture game = new GameFixture())
            {
                game.Boot();
                game.Do("click Button_ToRegister");
                game.Do("click Button_Protocol");
                Assert.Contains("agree", game.Do("show UILogin/ProtocolPanel"));
            }
        }
    }
}
