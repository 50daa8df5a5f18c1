/*
 * Drives the main city's role screens end to end through a GameFixture. It sends text commands
 * (click, type, show), matches substrings of the dumped widget text, and then reads the server's
 * world through Role to confirm that each change reached the server as well. Every fact starts
 * from EnterMainCity, so each one can assume the role detail screen is already open. The settings
 * fact also reads client singletons directly for the volume values.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The main city's role detail (name, level, avatar, rename, avatar choice), the level-up popup
    // and the settings panel.
    public class RoleTests
    {
        /// <summary>Logs player01 in and waits for the main city and its heroes.</summary>
        static GameFixture EnterMainCity()
        {
            GameFixture game = new GameFixture();
            game.EnterMainCity();
            // The role screen is opened only after both owned heroes are in HeroInfoList. This
            // keeps the avatar picker checks, which expect exactly two hero cells, from racing the
            // hero refresh.
            game.Until(() => Client.Instance().Data.HeroInfoList.Count == 2);
            game.Do("click RoleBtn");
            return game;
        }

        /// <summary>
        /// Reads one attribute of player01's role on the server side. The lock keeps the read from
        /// overlapping the server's own updates to the shared world.
        /// </summary>
        static string Role(GameFixture game, string attribute)
        {
            lock (game.Server.World)
            {
                return (string)game.Server.World.Find("player01").Role.Attribute(attribute);
            }
        }

        [Fact]
        public void TheRoleDetailShowsTheRoleAndARenameKeepsAFreeName()
        {
            using (GameFixture game = EnterMainCity())
            {
                // show returns the screen as "path: value" lines, so every assert below is a plain
                // substring match on that dump.
                string page = game.Do("show UIC_29_RoleDetail");
                Assert.Contains("RoleDetail/RoleName: \"Hero\"", page);
                Assert.Contains("RoleDetail/RoleLevel: \"Lv.12\"", page);
                Assert.Contains("RoleDetail/RoleExp: \"340/1200\"", page);
                Assert.Contains("RoleDetail/HeroLevelLimit: \"12\"", page);
                Assert.Contains("RoleDetail/Icon/Sprite: sprite \"wangpailieren\"", page);

                game.Do("click ChangeNameBtn");
                Assert.Contains("NeedDiamond: \"Choose a new name for your role.\"", game.Do("show ChangeName"));
                game.Do("click BtnRandom");
                // The random name's content is not fixed, so only its word.word shape is checked.
                Assert.Matches("InputName: input \"\\w+\\.\\w+\"", game.Do("show ChangeName"));
                game.Do("type InputName Rival"); // rival01's role
                game.Do("click ChangeName/BtnOk");
                // The dialog stays open after each refusal. A taken name and then an empty name
                // must each raise their own prompt before a free name is accepted.
                game.Until(() => game.Do("show PromptManager").Contains("This name is already taken."));
                // type with no text clears the input.
                game.Do("type InputName");
                game.Do("click ChangeName/BtnOk");
                game.Until(() => game.Do("show PromptManager").Contains("The name cannot be empty."));
                game.Do("type InputName Marshal");
                game.Do("click ChangeName/BtnOk");
                game.Until(() => game.Do("show UIC_29_RoleDetail").Contains("RoleName: \"Marshal\""));

                // After a successful rename the ChangeName dialog has closed, so none of its
                // widgets remain in the dump, and the server role holds the new name.
                Assert.DoesNotContain("ChangeName/", game.Do("show UIC_29_RoleDetail"));
                Assert.Equal("Marshal", Role(game, "roleName"));
            }
        }

        [Fact]
        public void AnOwnedHeroPickedInThePickerBecomesTheAvatar()
        {
            using (GameFixture game = EnterMainCity())
            {
                game.Do("click ChangePicBtn");
                string picker = game.Do("show HeadIconPicker");
                Assert.Contains("row_0/col_0/Icon: sprite \"wangpailieren\"", picker);
                // The current avatar's cell carries the Select mark.
                Assert.Contains("row_0/col_0/Select", picker); // the avatar now
                Assert.Contains("row_0/col_1/Icon: sprite \"Airennvhuoqiangshou\"", picker);
                Assert.DoesNotContain("row_0/col_2/Icon", picker); // two heroes owned

                // Picking the second hero moves the Select mark at once, but nothing is sent until
                // BtnOk is clicked.
                game.Do("click row_0/col_1");
                Assert.DoesNotContain("row_0/col_0/Select", game.Do("show HeadIconPicker"));
                game.Do("click HeadIconPicker/BtnOk");
                game.Until(() => game.Do("show UIC_29_RoleDetail").Contains("Icon/Sprite: sprite \"Airennvhuoqiangshou\""));

                // The server records the avatar as "1002", not as the sprite name the client
                // shows.
                Assert.Equal("1002", Role(game, "iconName"));
            }
        }

        [Fact]
        public void TheServersLevelUpPushShowsThePopupWithTheCitiesUnlocked()
        {
            using (GameFixture game = EnterMainCity())
            {
                // The level-up is pushed from the server side rather than requested by the client,
                // so the popup is awaited before it is read.
                RoleHandler.LevelUp(game.Server, game.Server.World.Find("player01"), 15);
                game.Until(() => game.Do("show RoleUpgrade").Contains("Level2"));

                string popup = game.Do("show RoleUpgrade");
                // Each row pairs a labelled old value with the new one: level 12 to 15, stamina 30
                // to 63, stamina cap 60 to 63, hero level cap 12 to 15.
                Assert.Contains("Level1: \"等级:  12\"", popup);
                Assert.Contains("Level2: \"15\"", popup);
                Assert.Contains("Strength1: \"体力:  30\"", popup);
                Assert.Contains("Strength2: \"63\"", popup);
                Assert.Contains("StrengthLimit1: \"体力上限:  60\"", popup);
                Assert.Contains("StrengthLimit2: \"63\"", popup);
                Assert.Contains("LevelLimit1: \"英雄等级上限:  12\"", popup);
                Assert.Contains("LevelLimit2: \"15\"", popup);
                Assert.Contains("Label0: \"解锁：Library\"", popup);
                // The city row first shows the pending unlock label. After about a second of
                // simulated time it switches to the unlocked label and the city's sprite.
                Player.RunFor(1.1f);
                popup = game.Do("show RoleUpgrade");
                Assert.Contains("UnlockCity/City0/Label: \"已解锁！Library\"", popup);
                Assert.Contains("UnlockCity/City0/Sprite: sprite \"tushuguan\"", popup);
                Assert.Contains("RoleLevel: \"Lv.15\"", game.Do("show UIC_29_RoleDetail"));
                Assert.Equal("15", Role(game, "level"));
                game.Until(() => game.Do("show UIC_0_Common/Bar/Stamina").Contains("63[-][ffff00]/63")); // the stamina and its cap follow
            }
        }

        [Fact]
        public void SettingsKeepTheVolumesShowTheAccountAndGoBackToLogin()
        {
            using (GameFixture game = EnterMainCity())
            {
                game.Do("click SystemSetting");
                Assert.Contains("Info/Account: \"player01\"", game.Do("show UIC_25_SystemControl"));
                // Two clicks on music give 0.6 and one on sound gives 0.8. This fits both volumes
                // starting at 1.0 and dropping 0.2 per click. The music value must also reach the
                // live audio source.
                game.Do("click BtnSubMusic");
                game.Do("click BtnSubMusic");
                game.Do("click BtnSubSound");
                Assert.Equal(0.6f, PlayerPrefsManager.Instance.GetMusicVoume(), 3);
                Assert.Equal(0.6f, SceneAudioManager.Instance.mAudioSource.volume, 3);
                Assert.Equal(0.8f, PlayerPrefsManager.Instance.GetSoundVoume(), 3);

                // OpenURL is observed only through what it writes to standard error. Standard
                // error is therefore redirected around the click and restored in finally, even if
                // the click throws.
                TextWriter error = Console.Error;
                StringWriter log = new StringWriter();
                Console.SetError(log);
                try { game.Do("click BtnMainWeb"); }
                finally { Console.SetError(error); }
                Assert.Contains("Application.OpenURL: http://www.game-portal.example/main.html", log.ToString());
                game.Do("click BtnNotice");
                // The notice button is checked on the wire: a chat request whose message type is 4
                // must reach the server.
                game.Until(() => game.Server.Received.Any(f => f.MessageId == ServerMessage.SERVER_CHAT_REQ && f.Decode<ChatReq>().getMsgType() == 4));

                game.Do("click BackToLogin");
                // Going back to login both loads the Login scene and sends a logout request. Each
                // is awaited with its own condition.
                game.Until(() => Application.loadedLevelName == "Login" && UnityEngine.Object.FindObjectOfType<UILoginController>() != null);
                game.Until(() => game.Server.Received.Any(f => f.MessageId == ServerMessage.SERVER_LOGOUT_REQ));
                // A short run lets the login screen fill its account panel with the last account.
                Player.RunFor(0.5f);
                Assert.Contains("AccountName: \"player01\"", game.Do("show UILogin/AccountPanel"));
                Player.Reset(); // the volumes are read back from the file
                Assert.Equal(0.6f, PlayerPrefsManager.Instance.GetMusicVoume(), 3);
            }
        }
    }
}
