/*
 * Plays the social screens against the server side of a GameFixture, checking both the client's
 * dumps and the server's XML world. Part reaches one account's XML part, Mail finds a mail by
 * title under the world's lock, and Prompt reads the transient prompt text. Sent counts received
 * frames of one message id, which lets a fact prove that a request was or was not sent. In the
 * starting data, player01 has two mails (an unread one from System with attachments, and Hello
 * from Rival, already read) and one friend, Rival, with id 10002.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Social jobs of the main city, played from the start against the game-server stand-in: the
    // mailbox, reading and claiming, writing, deleting, friends and stamina gifts, invites and the
    // server's notice.
    public class SocialTests
    {
        /// <summary>
        /// Hierarchy path prefixes of the mail list, the mail writer and the friend list. Commands
        /// and dumps address widgets by these paths.
        /// </summary>
        const string List = "UIC_14_Mail/Root/MailTitle/";
        const string Send = "UIC_14_Mail/Root/MailSend/";
        const string Friends = "UIC_15_Friend/Root/FriendList/";

        /// <summary>A part of an account of the server's world (change it under the world's lock).</summary>
        static XElement Part(GameFixture game, string account, string part)
        {
            return game.Server.World.Find(account).Element.Element(part);
        }

        static XElement Mail(GameFixture game, string account, string title)
        {
            lock (game.Server.World)
            {
                // FirstOrDefault gives null when no mail has the title, which the delete fact uses
                // to prove a mail is gone.
                return Part(game, account, "mails").Elements("mail").FirstOrDefault(m => (string)m.Attribute("mailTitle") == title);
            }
        }

        static string Prompt(GameFixture game)
        {
            return game.Do("show PromptManager/Text");
        }

        static int Sent(GameFixture game, int messageId)
        {
            // Counts every frame of that id received since the fixture started, so callers compare
            // against a running total.
            return game.Server.Received.Count(f => f.MessageId == messageId);
        }

        static void OpenMailbox(GameFixture game)
        {
            game.EnterMainCity();
            game.Do("click MailBtn");
            // The mailbox counts as loaded once the second row's sender appears, matching the two
            // starting mails.
            game.Until(() => game.Do("show " + List).Contains("Grid/2/Sender"));
        }

        [Fact]
        public void TheMailboxListsTheMailsWithTheirMarksAndTellsWhenItIsFull()
        {
            using (GameFixture game = new GameFixture())
            {
                // Lowering the server's mail cap to 2 before login makes the two starting mails
                // fill the box, which raises the full prompt checked below.
                Part(game, "player01", "mails").SetAttributeValue("max", 2);
                OpenMailbox(game);
                string list = game.Do("show " + List);
                Assert.Contains("MailNum: \"Mails: 2/1000\"", list);
                // Row 1 is the unread System mail with an attachment; row 2 is the read Hello with
                // none. The marks are checked by which sprite widgets exist.
                Assert.Contains("Grid/1/Sender: \"System\"", list);
                Assert.Contains("Grid/1/Unread: sprite", list);
                Assert.Contains("Grid/1/Attachment: sprite", list);
                Assert.Contains("Grid/2/MailTitle: \"Hello\"", list);
                Assert.Contains("Grid/2/Read: sprite", list);
                Assert.DoesNotContain("Grid/2/Attachment", list);
                Assert.Contains("Your mailbox is full.", Prompt(game));
                Assert.Contains("TitleLabel: \"Mail\"", game.Do("show UIC_0_Common/Title"));

                // The tabs are checked only by the list title they set.
                game.Do("click " + List + "ButtonSystem");
                Assert.Contains("Title: \"System mail\"", game.Do("show " + List + "Title"));
                game.Do("click " + List + "ButtonInBox");
                Assert.Contains("Title: \"Inbox\"", game.Do("show " + List + "Title"));
            }
        }

        [Fact]
        public void AMailIsReadAndItsAttachmentClaimedOnce()
        {
            using (GameFixture game = new GameFixture())
            {
                OpenMailbox(game);
                game.Do("wait 0.3");
                game.Do("click " + List + "Panel/Grid/1");
                // Opening the mail marks it read on the server (readState "1") and lists its two
                // attachments, 500 and 20.
                game.Until(() => game.Do("show UIC_14_Mail/Root/MailContent").Contains("Content: \"Welcome, commander! Here is a gift.\""));
                string content = game.Do("show UIC_14_Mail/Root/MailContent");
                Assert.Contains("item/NumBg/Num: \"500\"", content);
                Assert.Contains("item/NumBg/Num: \"20\"", content);
                Assert.Equal("1", (string)Mail(game, "player01", "Welcome").Attribute("readState"));

                game.Do("click ButtonDraw");
                game.Until(() => Prompt(game).Contains("Gold coins x500, Diamonds x20"));
                // The 500 coins go to m_Coin and the 20 diamonds to m_Gold, giving 48500 and 270.
                Assert.Equal(270, RoleDataService.Instance.M_RoleData.m_Gold);
                Assert.Equal(48500, RoleDataService.Instance.M_RoleData.m_Coin);
                Assert.Contains("Already: sprite", game.Do("show UIC_14_Mail/Root/MailContent"));

                MailManager.Instance.RequireGetMailAttachment(1); // a second claim, as a second device would send it
                game.Until(() => Prompt(game).Contains("This mail has nothing to claim."));
                // The refusal comes from the server, and the gold stays at 270.
                Assert.Equal(270, RoleDataService.Instance.M_RoleData.m_Gold);
            }
        }

        [Fact]
        public void AReplyArrivesInTheOtherPlayersMailboxAndAnUnknownReceiverIsRefused()
        {
            using (GameFixture game = new GameFixture())
            {
                OpenMailbox(game);
                game.Do("click " + List + "ButtonWrite");
                game.Do("type " + Send + "Receiver Nobody");
                game.Do("type " + Send + "MailTitle Hi");
                game.Do("click " + Send + "ButtonSend"); // no text: nothing is sent
                game.Do("wait 0.3");
                // A count of zero shows that the mail with no text was stopped on the client.
                Assert.Equal(0, Sent(game, ServerMessage.SERVER_SENDMAIL_REQ));
                game.Do("type " + Send + "Content Anyone there?");
                game.Do("click " + Send + "ButtonSend");
                // The unknown receiver is refused by the server, and the writer keeps its fields.
                game.Until(() => Prompt(game).Contains("No player bears that name."));
                Assert.Contains("Receiver: input \"Nobody\"", game.Do("show " + Send)); // kept for another try

                game.Do("click " + Send + "CloseXBtn1");
                game.Do("wait 0.3");
                game.Do("click " + List + "Panel/Grid/2");
                game.Until(() => game.Do("show UIC_14_Mail/Root/MailContent").Contains("Content: \"See you in the arena.\""));
                game.Do("click ButtonReply");
                // Reply fills the receiver with the sender's role name.
                Assert.Contains("Receiver: input \"Rival\"", game.Do("show " + Send));
                game.Do("type " + Send + "Content Ready when you are.");
                game.Do("click " + Send + "ButtonSend");
                // MailNum reappearing marks the return to the list after the send.
                game.Until(() => game.Do("show " + List).Contains("MailNum"));
                // The mail found under Hello in rival01's box carries this content, so it is the
                // reply. It is signed with player01's role name and stored unread.
                XElement mail = Mail(game, "rival01", "Hello");
                Assert.Equal("Hero", (string)mail.Attribute("sendRoleName"));
                Assert.Equal("Ready when you are.", (string)mail.Attribute("mailContent"));
                Assert.Equal("0", (string)mail.Attribute("readState"));
            }
        }

        [Fact]
        public void TheCheckedMailsAreTheMailsDeleted()
        {
            using (GameFixture game = new GameFixture())
            {
                OpenMailbox(game);
                game.Do("click " + List + "ButtonEdit");
                // Edit mode adds an unchecked DelMark to each row.
                Assert.Contains("Grid/2/DelMark: checkbox false", game.Do("show " + List));
                game.Do("click " + List + "Panel/Grid/2/DelMark");
                game.Do("click " + List + "ButtonDel");
                // Exactly one delete request is awaited, then a pause lets the server apply it and
                // the list redraw.
                game.Until(() => Sent(game, ServerMessage.SERVER_DELMAIL_REQ) == 1);
                game.Do("wait 0.3");
                // Only the checked mail is gone on the server; the unchecked one remains.
                Assert.Null(Mail(game, "player01", "Hello"));
                Assert.NotNull(Mail(game, "player01", "Welcome"));
                string list = game.Do("show " + List);
                Assert.DoesNotContain("\"Hello\"", list);
                Assert.DoesNotContain("DelMark", list); // edit mode ended
            }
        }

        [Fact]
        public void ACheckedMailWithAttachmentsAsksFirstAndCancelKeepsIt()
        {
            using (GameFixture game = new GameFixture())
            {
                OpenMailbox(game);
                game.Do("click " + List + "ButtonEdit");
                game.Do("click " + List + "Panel/Grid/1/DelMark");
                game.Do("click " + List + "ButtonDel");
                // The checked row holds attachments, so the delete asks first instead of sending.
                Assert.Contains("A checked mail still holds attachments.", game.Do("show AlertViewManager"));
                game.Do("click ButtonCancel");
                game.Do("wait 0.3");
                // Cancel sends no delete request and keeps the row.
                Assert.Equal(0, Sent(game, ServerMessage.SERVER_DELMAIL_REQ));
                Assert.Contains("Grid/1/Sender", game.Do("show " + List));
            }
        }

        [Fact]
        public void FriendsShowSignaturesAndGiveStaminaOnceADay()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Do("click FriendBtn");
                // Friend rows are named by friend id.
                game.Until(() => game.Do("show " + Friends).Contains("Grid/10002/Name: \"Rival\""));
                string list = game.Do("show " + Friends);
                Assert.Contains("FriendNum: \"Friends: 1/50\"", list);
                Assert.Contains("SpecialSign: input \"Ready for battle\"", list);
                Assert.Contains("10002/Sign: \"Catch me if you can\"", list);
                Assert.Contains("10002/Lv: \"Lv.8\"", list);

                game.Do("click SpecialSign");
                game.Do("type SpecialSign Never give up");
                game.Do("click EnterButton");
                // The signature is saved in the sign attribute of player01's friends part.
                game.Until(() => (string)Part(game, "player01", "friends").Attribute("sign") == "Never give up");

                game.Do("click " + Friends + "Panel/Grid/10002/ButtonReceivePower");
                game.Until(() => game.Do("show AlertViewManager").Contains("Your friend gave you 5 stamina."));
                game.Do("click ButtonOk"); // gives some back
                game.Until(() => game.Do("show AlertViewManager").Contains("Stamina given."));
                game.Do("wait 1"); // as a player reads it: the list takes no request within a second of the last
                game.Do("click ButtonOk"); // refreshes the list
                // The count of two includes the request made when the screen opened.
                game.Until(() => Sent(game, ServerMessage.SERVER_FRIENDLIST_REQ) == 2);
                lock (game.Server.World)
                {
                    // Rival's force reads 25 after the gift back.
                    Assert.Equal("25", (string)Part(game, "rival01", "force").Attribute("force"));
                }
                FriendManager.Instance.RequireSendStrength(10002, 1); // again the same day
                game.Until(() => Prompt(game).Contains("You gave this friend stamina today already."));
                lock (game.Server.World)
                {
                    // The same-day refusal leaves the force unchanged at 25.
                    Assert.Equal("25", (string)Part(game, "rival01", "force").Attribute("force"));
                }
                game.Do("wait 0.3");
                game.Do("click " + Friends + "ButtonEdit");
                game.Do("click " + Friends + "Panel/Grid/10002/DelMark");
                game.Do("click " + Friends + "ButtonDel");
                // Deleting a friend asks for confirmation before the request is sent.
                game.Until(() => game.Do("show AlertViewManager").Contains("Delete the checked friends?"));
                game.Do("click ButtonOk");
                game.Until(() => Sent(game, ServerMessage.SERVER_DEALFRIEND_REQ) == 1);
                game.Do("wait 0.3");
                lock (game.Server.World)
                {
                    // The friendship is removed on both accounts.
                    Assert.Empty(Part(game, "player01", "friends").Elements("friend"));
                    Assert.Empty(Part(game, "rival01", "friends").Elements("friend"));
                }
                // GameObject.Find only finds active objects, so the hidden button is reached with
                // Transform.Find from the active root.
                Assert.False(GameObject.Find("UIC_15_Friend").transform.Find("Root/FriendList/ButtonDel").gameObject.activeSelf);
            }
        }

        [Fact]
        public void AFamilyCodeIsEnteredOnceAndInviteRewardsAreClaimed()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Do("click FriendBtn");
                game.Do("wait 0.3");
                game.Do("click InviteTab");
                // HERO1 is player01's own code. The code input on Page1 shows because no code has
                // been entered yet.
                game.Until(() => game.Do("show UIC_15_Friend/Root/Invite").Contains("FamilyCode: \"HERO1\""));
                string page = game.Do("show UIC_15_Friend/Root/Invite");
                Assert.Contains("Page1/FamilyCodeInput", page);
                // The two reward counters read 1/1 and 0/3.
                Assert.Contains("Progress: \"1/1\"", page);
                Assert.Contains("Progress: \"0/3\"", page);

                game.Do("click UIC_15_Friend/CloseXBtn");
                game.Do("click zhandoufuben"); // the city is left, and its friend screen with it
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                game.Do("click ReturnBtn");
                // The Invite page is reopened after leaving the city and returning to it.
                game.Until(() => Application.loadedLevelName == "MainCity" && Object.FindObjectOfType<UIC_Root>() != null);
                game.Do("click FriendBtn");
                game.Do("wait 0.3");
                game.Do("click InviteTab");
                game.Until(() => game.Do("show UIC_15_Friend/Root/Invite").Contains("FamilyCode: \"HERO1\""));
                game.Do("type FamilyCodeInput HERO1"); // the own code
                game.Do("click ButtonEnter");
                game.Until(() => Prompt(game).Contains("This family code is wrong."));
                // After a wrong code the input stays on the page.
                Assert.Contains("Page1/FamilyCodeInput", game.Do("show UIC_15_Friend/Root/Invite")); // shown again for another try
                game.Do("type FamilyCodeInput RIVAL2");
                game.Do("click ButtonEnter");
                // An accepted code is stored on the server as invitedBy, and a second
                // AddFamilyCode call is then refused.
                game.Until(() => (string)Part(game, "player01", "invite").Attribute("invitedBy") == "RIVAL2");
                FriendManager.Instance.AddFamilyCode("RIVAL2");
                game.Until(() => Prompt(game).Contains("You have entered a family code already."));

                game.Do("click UIC_15_Friend/Root/Invite/Page3/Grid/AwardItem(Clone)/ButtonReward");
                // The claimable reward pays 2000 coins, taking m_Coin from 48000 to 50000.
                game.Until(() => game.Do("show AlertViewManager").Contains("Invite reward: 2000 gold coins"));
                Assert.Equal(50000, RoleDataService.Instance.M_RoleData.m_Coin);
                FriendManager.Instance.RequireReward(1);
                // Asking for reward 1 now is refused.
                game.Until(() => Prompt(game).Contains("This reward cannot be claimed."));
                FriendManager.Instance.RequireReward(3); // one invited player of the three it needs
                // Three invite-reward requests in all: the click, reward 1 and reward 3. The coins
                // stay at 50000.
                game.Until(() => Sent(game, ServerMessage.SERVER_INVITEREWARD_REQ) == 3);
                game.Do("wait 0.3");
                Assert.Equal(50000, RoleDataService.Instance.M_RoleData.m_Coin);

                game.Do("click ButtonOk");
                game.Do("click ButtonInvited");
                // The invited list shows Rival as the one invited player.
                game.Until(() => game.Do("show UIC_15_Friend/Root/Invite/Page5").Contains("Name: \"Rival\""));
                Assert.Contains("InviteNum: \"Players invited: 1\"", game.Do("show UIC_15_Friend/Root/Invite/Page5"));
                game.Do("click UIC_15_Friend/Root/Invite/Page5/Grid/InviteItem(Clone)/ButtonMail");
                game.Do("wait 0.3");
                // The mail button on an invited row opens the writer with Rival as receiver.
                Assert.Contains("Receiver: input \"Rival\"", game.Do("show " + Send));
            }
        }

        [Fact]
        public void TheAnnouncementShowsAtEntryAndAgainFromTheNoticeButton()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                // The news notice shows on entering the city, and is dismissed before the settings
                // route is tried.
                game.Until(() => game.Do("show ChatProxy").Contains("Title: \"News\""));
                game.Do("click ChatProxy/Notice");
                game.Do("click RoleBtn");
                game.Do("click SystemSetting");
                game.Do("click BtnNotice");
                // The notice button in the settings brings the same news back.
                game.Until(() => game.Do("show ChatProxy").Contains("Title: \"News\""));
                Assert.Contains("Text: \"Double gold coins this weekend!\"", game.Do("show ChatProxy"));
                game.Do("click ChatProxy/Notice");
                // After the second dismiss, nothing under ChatProxy is left to show.
                Assert.Equal(string.Empty, game.Do("show ChatProxy"));
            }
        }
    }
}
