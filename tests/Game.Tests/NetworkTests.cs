/*
 * Checks the message codec and the socket client. ProtocolSequence.Encode writes a MessageBody to
 * bytes, and ProtocolSequence.Read fills a fresh body from them. Over a loopback TCP socket,
 * NetUtils.Send frames a request as a big-endian length, a message id and the body. Replies framed
 * the same way reach the socket, but listeners registered on Client.NetMessageDispather run only
 * when OnUpdate is called, on the caller's thread.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so Player.Reset runs before each one.
        /// </summary>
        public NetworkTests() { Player.Reset(); }

        /// <summary>
        /// Encodes message and reads the bytes into a new T, so a test can compare what comes back
        /// with what went in.
        /// </summary>
        static T RoundTrip<T>(MessageBody message) where T : MessageBody, new()
        {
            T copy = new T();
            ProtocolSequence.Read(copy, new MemoryStream(ProtocolSequence.Encode(message)));
            return copy;
        }

        /// <summary>
        /// Builds a request that nests object lists two deep: one MonDeadRe holding one AttackRe
        /// with a negative damage and a non-ASCII buff, next to an empty MonDeadRe. The count set
        /// beside each list matches its length, 1 and 2.
        /// </summary>
        static MonDeadReq Deaths()
        {
            AttackRe attack = new AttackRe();
            attack.setAttackId("hero-7");
            attack.setBeAttackBuf("火");
            attack.setDamage(-1200);
            MonDeadRe dead = new MonDeadRe();
            dead.setDeadPosition("3,4");
            dead.setAddHP(70000);
            dead.setAttackReListCount(1);
            dead.setAttackReList(new List<object> { attack });
            MonDeadReq req = new MonDeadReq();
            req.setSequence(5);
            req.setFightId("f-1");
            req.setMonDeadReListCount(2);
            req.setMonDeadReList(new List<object> { dead, new MonDeadRe() });
            req.setMaxCombo(9);
            return req;
        }

        [Fact]
        public void NestedObjectArraysShortsIntsAndStringsSurviveTheCodec()
        {
            MonDeadReq copy = RoundTrip<MonDeadReq>(Deaths());

            Assert.Equal(5, copy.getSequence());
            Assert.Equal("f-1", copy.getFightId());
            Assert.Equal(9, copy.getMaxCombo());
            Assert.Equal(2, copy.getMonDeadReList().Count);
            MonDeadRe dead = (MonDeadRe)copy.getMonDeadReList()[0];
            Assert.Equal("3,4", dead.getDeadPosition());
            Assert.Equal(70000, dead.getAddHP());
            AttackRe attack = (AttackRe)dead.getAttackReList()[0];
            Assert.Equal("hero-7", attack.getAttackId());
            Assert.Equal("火", attack.getBeAttackBuf());
            // The attack buff was never set, yet it comes back as an empty string, not null.
            Assert.Equal("", attack.getAttackBuf());
            Assert.Equal(-1200, attack.getDamage());
            // The second MonDeadRe was sent with no list at all and still decodes to an empty
            // list.
            Assert.Empty(((MonDeadRe)copy.getMonDeadReList()[1]).getAttackReList());
        }

        [Fact]
        public void FieldsTakeTheWidthOfTheirDeclaredType()
        {
            SendFightEndResp resp = new SendFightEndResp();
            resp.setResult(1);
            resp.setCurrTopFlag(200);
            // 5000000000 is beyond the int range, so it comes back whole only if drop coin is
            // written eight bytes wide.
            resp.setDropCoin(5000000000L);
            resp.setRoleExpPercentBeforeFight(0.25f);

            byte[] bytes = ProtocolSequence.Encode(resp);
            SendFightEndResp copy = RoundTrip<SendFightEndResp>(resp);

            // Result, set to 1, is encoded first as four big-endian bytes: 0, 0, 0, 1.
            Assert.Equal(new byte[] { 0, 0, 0, 1 }, bytes[..4]);
            Assert.Equal(200, copy.getCurrTopFlag());
            Assert.Equal(5000000000L, copy.getDropCoin());
            Assert.Equal(0.25f, copy.getRoleExpPercentBeforeFight());
            // Re-encoding the decoded copy gives the same bytes, so decoding keeps every field the
            // encoder wrote, including the float 0.25 and the fields left at their defaults.
            Assert.Equal(ProtocolSequence.Encode(resp), ProtocolSequence.Encode(copy));
        }

        [Fact]
        public void RepliesReachTheirListenerOnlyThroughOnUpdate()
        {
            // Port 0 lets the system pick a free port, which is copied into GameConfig so that
            // Connect dials this listener.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            GameConfig config = new GameObject("GameConfig").AddComponent<GameConfig>();
            config.GAME_SERVER_IP = "127.0.0.1";
            config.GAME_SERVER_PORT = ((IPEndPoint)server.LocalEndpoint).Port;
            Client.Instance().Connect();
            using (TcpClient peer = server.AcceptTcpClient())
            {
                NetworkStream stream = peer.GetStream();
                while (!UnitySocket.Instance.Connected) System.Threading.Thread.Sleep(5);

                // The frame read back is a four-byte big-endian length that counts the id plus the
                // body, then the four-byte id, then length - 4 body bytes.
                NetUtils.Send(45061, Deaths(), true);
                BinaryReader reader = new BinaryReader(stream);
                int length = IPAddress.NetworkToHostOrder(reader.ReadInt32());
                Assert.Equal(45061, IPAddress.NetworkToHostOrder(reader.ReadInt32()));
                MonDeadReq sent = new MonDeadReq();
                ProtocolSequence.Read(sent, new MemoryStream(reader.ReadBytes(length - 4)));
                Assert.Equal("f-1", sent.getFightId());

                List<string> calls = new List<string>();
                // Both listeners are added for one id, yet the expected calls hold only the second
                // listener's entries, one per reply. So a later addEventListener for the same id
                // takes the earlier one's place.
                Client.NetMessageDispather.addEventListener(45060, (id, args) => calls.Add("first"));
                Client.NetMessageDispather.addEventListener(45060, (id, args) => calls.Add(id + ":" + ((SendFightEndResp)args).getDropCoin()));
                SendFightEndResp reply = new SendFightEndResp();
                reply.setDropCoin(77);
                Reply(stream, 45060, reply);
                Reply(stream, 45060, reply);
                // The 200 ms pause gives the socket time to receive both replies; calls stays
                // empty because nothing is dispatched outside OnUpdate.
                System.Threading.Thread.Sleep(200);
                Assert.Empty(calls);

                // OnUpdate is pumped up to 200 times, 10 ms apart (about 2 s), until both queued
                // replies have been dispatched.
                for (int i = 0; i < 200 && calls.Count < 2; i++)
                {
                    Client.NetMessageDispather.OnUpdate();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.Equal(new[] { "45060:77", "45060:77" }, calls);

                // After removeEventListener, a third reply is received and OnUpdate is called, but
                // no listener runs, so calls keeps its two entries.
                Client.NetMessageDispather.removeEventListener(45060);
                Reply(stream, 45060, reply);
                System.Threading.Thread.Sleep(200);
                Client.NetMessageDispather.OnUpdate();
                Assert.Equal(2, calls.Count);
            }
            Client.Instance().CloseSocket();
            server.Stop();
        }

        /// <summary>
        /// Writes one frame the way the client reads it: length = body bytes + 4 for the id. Both
        /// ints are turned big-endian first because BinaryWriter writes little-endian; for a
        /// 20-byte body the length word is 24.
        /// </summary>
        static void Reply(Stream stream, int id, MessageBody body)
        {
            byte[] bytes = ProtocolSequence.Encode(body);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(IPAddress.HostToNetworkOrder(bytes.Length + 4));
            writer.Write(IPAddress.HostToNetworkOrder(id));
            writer.Write(bytes);
            writer.Flush();
        }
    }
}
