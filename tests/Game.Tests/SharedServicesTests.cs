/*
 * Unit-tests the client's shared pieces one at a time, mostly without a GameFixture. It covers the
 * role data service and its change notifications, ClientData's hero, team, stuff and monster
 * lists, the event dispatcher, the transform and string helpers, and the quit-battle frame sent
 * over a real loopback socket. The constructor resets the Player for each fact, since the
 * singletons touched here keep state across facts. Hero and Heroes build a small fixed hero set
 * that the lookup and team facts read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SharedServicesTests
    {
        /// <summary>
        /// xUnit builds a new instance for every fact, so this reset runs before each one.
        /// </summary>
        public SharedServicesTests() { Player.Reset(); }

        /// <summary>
        /// Gives the test a concrete dispatcher component type to add to a bare GameObject.
        /// </summary>
        public class Probe : ClientEventDispatcher { }

        /// <summary>
        /// The handler is an instance method, so two delegates built from it compare equal. This
        /// lets it be registered twice and later removed with a freshly built delegate.
        /// </summary>
        class Recorder
        {
            public List<string> Calls = new List<string>();
            public void On(object sender, ClientEventArgs e) { Calls.Add("second:" + e.data); }
        }

        /// <summary>
        /// Builds a hero record with three empty equipment slots and hp of 100 unless given.
        /// </summary>
        static QueryHeroInfoRe Hero(long id, int no, byte status, int series, int hp = 100)
        {
            QueryHeroInfoRe hero = new QueryHeroInfoRe();
            hero.setHeroId(id);
            hero.setHeroNo(no);
            hero.setStatus(status);
            hero.setSeriesNo(series);
            hero.setHp(hp);
            hero.setEquips(",,");
            return hero;
        }

        static ClientData Heroes()
        {
            ClientData data = new ClientData();
            // Hero 101 has id 11. Hero 102 has id 0 and status 3, and is the one RefreshHeroInfo
            // leaves out of HeroInfoList. Hero 103 has id 13 and hp 0.
            data.RefreshHeroInfo(new List<object> { Hero(11, 101, 1, 1), Hero(0, 102, 3, 2), Hero(13, 103, 2, 3, 0) });
            return data;
        }

        [Fact]
        public void ChangingARoleValueNotifiesTheSubscribersOncePerChange()
        {
            RoleData role = new RoleData();
            RoleDataService.Instance.M_RoleData = role;
            List<long> seen = new List<long>();
            UpdateRoleData handler = () => seen.Add(RoleDataService.Instance.M_RoleData.m_Coin);
            RoleDataService.Instance.m_UpdateRoleData += handler;
            // Three assignments give two entries. Following this fact's one-notice-per-change
            // rule, the repeated 500 adds nothing. The name change adds the second 500, because
            // the handler reads the coin. The 600 set after unsubscribing goes unseen.
            role.m_Coin = 500;
            role.m_Coin = 500;
            role.m_RoleName = "Lu";
            RoleDataService.Instance.m_UpdateRoleData -= handler;
            role.m_Coin = 600;
            Assert.Equal(new long[] { 500, 500 }, seen);
        }

        [Fact]
        public void ANewRoleRecordNotifiesAndTheOldOneFallsSilent()
        {
            RoleData old = RoleDataService.Instance.M_RoleData;
            int calls = 0;
            UpdateRoleData handler = () => calls++;
            RoleDataService.Instance.m_UpdateRoleData += handler;
            // Replacing the record notifies once. The later write to the old record reaches no
            // subscriber, so the service must stop listening to a replaced RoleData.
            RoleDataService.Instance.M_RoleData = new RoleData { m_Level = 7 };
            old.m_Level = 99;
            RoleDataService.Instance.m_UpdateRoleData -= handler;
            Assert.Equal(1, calls);
            Assert.Equal(7, RoleDataService.Instance.M_RoleData.m_Level);
        }

        [Fact]
        public void HeroMaxLevelIsCappedByTheRolesHeroLevelLimit()
        {
            RoleDataService.Instance.M_RoleData = new RoleData { m_CurHeroLevelLimit = 30 };
            // The result is the smaller of the hero's MaxLevel and the role's limit: 80 against 30
            // gives 30, and 20 against 30 gives 20.
            Assert.Equal(30, RoleDataService.Instance.GetHeroMaxLevel(new HeroItemData { MaxLevel = 80 }));
            Assert.Equal(20, RoleDataService.Instance.GetHeroMaxLevel(new HeroItemData { MaxLevel = 20 }));
        }

        [Fact]
        public void HeroRefreshReplacesTheListsKeepsOwnedHeroesAndNotifies()
        {
            ClientData data = new ClientData();
            List<string> calls = new List<string>();
            ClientData.Eventhandler screen = () => calls.Add("screen");
            data.mHeroInfoUpdate += () => calls.Add("bar");
            ClientData.AddRefreshEventHandler(screen);
            // Each refresh fires the instance event ("bar") and then the static refresh handlers
            // ("screen"). Once screen is removed, the empty refresh fires only bar.
            data.RefreshHeroInfo(new List<object> { Hero(11, 101, 1, 1), Hero(0, 102, 3, 2) });
            data.RefreshHeroInfo(new List<object> { Hero(11, 101, 1, 1), Hero(0, 102, 3, 2), Hero(13, 103, 4, 3) });
            ClientData.RemoveRefreshEventHandler(screen);
            data.RefreshHeroInfo(new List<object>());
            Assert.Equal(new[] { "bar", "screen", "bar", "screen", "bar" }, calls);
            // A refresh replaces the lists rather than appending to them. After the empty refresh,
            // three heroes give HeroStateList all three, while HeroInfoList drops 102, the id-0
            // hero.
            data.RefreshHeroInfo(new List<object> { Hero(11, 101, 1, 1), Hero(0, 102, 3, 2), Hero(13, 103, 4, 3) });
            Assert.Equal(new[] { 101, 102, 103 }, data.HeroStateList.ConvertAll(h => h.getHeroNo()));
            Assert.Equal(new[] { 101, 103 }, data.HeroInfoList.ConvertAll(h => h.getHeroNo()));
        }

        [Fact]
        public void HeroLookupsFindOwnedHeroesByIdAndEverySeriesByNumber()
        {
            ClientData data = Heroes();
            // Lookup by id covers only owned heroes, so id 0 gives null. Lookups by number and by
            // series cover every hero, including 102. An unknown series gives null.
            Assert.Equal(101, data.TryGetHeroInfoReById(11).getHeroNo());
            Assert.Null(data.TryGetHeroInfoReById(0));
            Assert.Equal(2, data.TryGetHeroInfoReByNo(102).getSeriesNo());
            Assert.Equal(103, data.TryGetHeroInfoReBySeriesNo(3).getHeroNo());
            Assert.Null(data.TryGetHeroInfoReBySeriesNo(9));
        }

        [Fact]
        public void TheTeamFollowsTheSlotsWithTheNpcHelperAndNoEmptySlots()
        {
            ClientData data = Heroes();
            // The NPC helper carries id -1, and a -1 in the slot list places it. Slots holding 0
            // are dropped, so {0, 13, -1, 11} becomes {13, -1, 11}, and the main team hero is 103,
            // from id 13.
            data.OutNPCHelpHeroInfoRe = Hero(-1, 200, 1, -1);
            data.UpdateOutHeroInfoList(new List<long> { 0, 13, -1, 11 });
            Assert.Equal(new long[] { 13, -1, 11 }, data.OutHeroInfoList.ConvertAll(h => h.getHeroId()));
            Assert.Equal(103, data.GetMainBattleTeamHeroNo());
        }

        [Fact]
        public void AnEmptyTeamOrADeadHeroWhereHpCountsIsRefused()
        {
            ClientData data = Heroes();
            // An all-empty team gives 1. Hero 103 alone, whose hp is 0, gives 2 when hp counts and
            // 4 when it does not.
            data.UpdateOutHeroInfoList(new List<long> { 0, 0, 0, 0 });
            Assert.Equal(1, data.IsOutHeroInfoListValid(false));
            data.UpdateOutHeroInfoList(new List<long> { 13, 0, 0, 0 });
            Assert.Equal(2, data.IsOutHeroInfoListValid(true));
            Assert.Equal(4, data.IsOutHeroInfoListValid(false)); // a hero alone
        }

        [Fact]
        public void StuffAndMonsterRefreshesReplaceTheirLists()
        {
            ClientData data = new ClientData();
            StuffInfoRe stuff = new StuffInfoRe();
            data.RefreshStuffInfo(new List<object> { new StuffInfoRe() });
            // The second stuff refresh replaces the first list, leaving only this instance. The
            // monster refresh keeps its list and stores 40 as MonsterMaxSize.
            data.RefreshStuffInfo(new List<object> { stuff });
            data.RefreshMonsterInfo(40, 5, 100, 2, new List<object> { new MonsterStockInfoRe() });
            Assert.Same(stuff, Assert.Single(data.StuffInfoList));
            Assert.Single(data.MonsterInfoList);
            Assert.Equal(40, data.MonsterMaxSize);
        }

        [Fact]
        public void DispatchCallsEachListenerOnceWithTheDispatcherAsSender()
        {
            Probe probe = new GameObject("Probe").AddComponent<Probe>();
            Recorder rec = new Recorder();
            List<string> calls = rec.Calls;
            EventHandler<ClientEventArgs> first = null;
            // first removes itself during the first dispatch, yet rec.On still runs in that same
            // dispatch.
            first = (s, e) => { calls.Add("first:" + ReferenceEquals(s, probe)); probe.RemoveEventListener("done", first); };
            probe.AddEventListener("done", first);
            probe.AddEventListener("done", rec.On);
            probe.AddEventListener("done", rec.On);
            probe.AddEventListener("other", rec.On);
            // Dispatch 1 records first:True and second:1; rec.On runs once although it was added
            // twice. Dispatch 2 records only second:2. After the equal-delegate removal, dispatch
            // 3 reaches nobody. After Destroy, "other" reaches nobody either.
            probe.DispatchEvent("done", new ClientEventArgs { data = 1 });
            probe.DispatchEvent("done", new ClientEventArgs { data = 2 });
            probe.RemoveEventListener("done", new EventHandler<ClientEventArgs>(rec.On));
            probe.DispatchEvent("done", new ClientEventArgs { data = 3 });
            probe.Destroy();
            probe.DispatchEvent("other", new ClientEventArgs { data = 4 });
            Assert.Equal(new[] { "first:True", "second:1", "second:2" }, calls);
        }

        [Fact]
        public void ClearAllChildButKeepsOnlyTheNamedChildren()
        {
            Transform root = new GameObject("Root").transform;
            foreach (string name in new[] { "a", "XXOO", "b" })
            {
                // Each child is appended with the given local position, so "b" at index 2 sits at
                // (1, 2, 3).
                TaijiTools.AddChildTo(root, new GameObject(name).transform, new Vector3(1, 2, 3), Vector3.zero, Vector3.one * 2);
            }
            Assert.Equal(new Vector3(1, 2, 3), root.GetChild(2).localPosition);
            // Object.Destroy takes effect at the end of a frame, so a frame is run before
            // counting. Only the child named XXOO survives.
            TaijiTools.ClearAllChildBut(root, "XXOO", UnityEngine.Object.Destroy);
            Player.Frame();
            Assert.Equal("XXOO", Assert.Single(root.Cast<Transform>()).name);
            // An empty name keeps no child, and DestroyImmediate removes them at once.
            BramedexTools.ClearAllChildBut(root, string.Empty, new BramedexTools.DestroyDelgate(UnityEngine.Object.DestroyImmediate));
            Assert.Equal(0, root.childCount);
        }

        [Fact]
        public void TimesAndVectorsAreFormattedAndParsed()
        {
            // 3725 seconds is 1 h 2 min 5 s, printed zero-padded. The vector is split at the
            // comma. Color wraps the text in a [hex]…[-] colour tag.
            Assert.Equal("01:02:05", CommonHelper.Instance.GetTimeString(3725));
            Assert.Equal(new Vector2(1.5f, -2f), CommonHelper.Instance.GetVector2FromString("1.5,-2"));
            Assert.Equal("[b9271d]12[-]", TaijiTools.Color("12", "b9271d"));
        }

        [Fact]
        public void QuittingABattleSendsTheQuitRequestWithoutBody()
        {
            // Port 0 lets the system pick a free port, and GameConfig passes that port to the
            // client.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            GameConfig config = new GameObject("GameConfig").AddComponent<GameConfig>();
            config.GAME_SERVER_IP = "127.0.0.1";
            config.GAME_SERVER_PORT = ((IPEndPoint)server.LocalEndpoint).Port;
            Client.Instance().Connect();
            using (TcpClient peer = server.AcceptTcpClient())
            {
                while (!UnitySocket.Instance.Connected) System.Threading.Thread.Sleep(5);
                CommonHelper.Instance.BattleQuitGame();
                BinaryReader reader = new BinaryReader(peer.GetStream());
                // Exactly two network-order ints are expected, 4 and then 45081, with no body
                // after them.
                Assert.Equal(4, IPAddress.NetworkToHostOrder(reader.ReadInt32()));
                Assert.Equal(45081, IPAddress.NetworkToHostOrder(reader.ReadInt32()));
            }
            // The client socket is closed before the listener stops.
            Client.Instance().CloseSocket();
            server.Stop();
        }
    }
}
