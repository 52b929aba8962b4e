using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// FriendManager's answer handling, through the network layer as the game joins it: the manager sends
    /// its own request to the game server stand-in, the answer comes back through NetworkManager's
    /// broadcast, and only a good answer reaches the caller's handler, parsed into the class it reads.
    /// </summary>
    public class FriendManagerAnswerTests : IDisposable
    {
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pvz-tests-" + Guid.NewGuid().ToString("N"));
        readonly string serverFolder = Path.Combine(Path.GetTempPath(), "pvz-server-" + Guid.NewGuid().ToString("N"));
        readonly GameServer.DataServer server;
        readonly UnityPlayer.Player player = new UnityPlayer.Player();

        public FriendManagerAnswerTests()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dataFolder);
            Answer("GetList@list_type=0", "{\"status\":1,\"friends_apply_info\":["
                + "{\"id\":7,\"name\":\"Alice\",\"level\":12,\"win_rate\":0.75,\"apply_time\":1700000000},"
                + "{\"id\":9,\"name\":\"Bob\",\"level\":3,\"win_rate\":0,\"apply_time\":1700000100}]}");
            Answer("DelFriend@friend_id=7", "{\"status\":1}");
            Answer("DelFriend@friend_id=8", "{\"status\":0,\"result\":\"1002\"}");
            Answer("SearchUser@uname=Alice", "{\"status\":1,\"id\":7,\"name\":\"Alice\",\"level\":12,\"vip_level\":2}");
            Answer("SearchUser@uname=Nobody", "{\"status\":-1,\"result\":\"no such player\"}");
            server = new GameServer.DataServer(serverFolder);
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:" + server.Port);
            PlayerLoop.Reset();
            player.Start();
            // what the login leaves behind: the session cookie; then the main window initialises the managers
            GameManager.GetInstance().NetWorkManager.PVZ_Cookie = "c0ffee-0001";
            GameManager.GetInstance().Friendmanager.Initialize();
        }

        public void Dispose()
        {
            player.Dispose();
            server.Dispose();
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            foreach (string folder in new[] { dataFolder, serverFolder })
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        void Answer(string name, string json)
        {
            string file = Path.Combine(serverFolder, "pvz", "index.php", "friend", name + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, json);
        }

        static FriendManager Friends
        {
            get { return GameManager.GetInstance().Friendmanager; }
        }

        [Fact]
        public void TheApplyListAnswerReachesTheCallerAsFriendApplyInfo()
        {
            List<object> answers = new List<object>();
            Friends.SendfriendsList(answers.Add, ListType.applyList);
            player.Settle();

            FriendApplyInfo info = Assert.IsType<FriendApplyInfo>(Assert.Single(answers));
            Assert.Equal(2, info.friends_apply_info.Count);
            FriendInfo alice = info.friends_apply_info[0];
            Assert.Equal(7, alice.id);
            Assert.Equal("Alice", alice.name);
            Assert.Equal(12, alice.level);
            Assert.Equal(0.75, alice.win_rate);
            Assert.Equal(1700000000, alice.apply_time);
            Assert.Equal("Bob", info.friends_apply_info[1].name);
        }

        [Fact]
        public void ExceptionAnswersByIdOrByTextNeverReachTheHandler()
        {
            // the answers do arrive: the network layer hands them round with the exception it read
            List<NetExcepitonData> arrived = new List<NetExcepitonData>();
            GameManager.GetInstance().NetWorkManager.AddNetMessageReceiveEvent((node, state) => arrived.Add(node.NetException));
            int deleted = 0;
            Friends.SendDelFriend(null, () => deleted++, 8);
            player.Settle();
            Assert.Equal(0, deleted);

            List<object> found = new List<object>();
            Friends.SendSearchUser(null, found.Add, "Nobody");
            player.Settle();
            Assert.Empty(found);
            Assert.Equal(new[] { "0:1002", "-1:no such player" }, arrived.ConvertAll(e => e.status + ":" + e.result));

            // the same requests with good answers do reach their handlers afterwards
            Friends.SendDelFriend(null, () => deleted++, 7);
            player.Settle();
            Assert.Equal(1, deleted);
            Friends.SendSearchUser(null, found.Add, "Alice");
            player.Settle();
            FriendInfo alice = Assert.IsType<FriendInfo>(Assert.Single(found));
            Assert.Equal(2, alice.vip_level);
        }
    }

    /// <summary>LoginManager's choice of server from the list that the SDK or the debug login hands it.</summary>
    public class LoginServerListTests : IDisposable
    {
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pvz-tests-" + Guid.NewGuid().ToString("N"));
        readonly UnityPlayer.Player player = new UnityPlayer.Player();

        public LoginServerListTests()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dataFolder);
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "127.0.0.1:9"); // no game server: no network
            PlayerLoop.Reset();
            player.Start();
        }

        public void Dispose()
        {
            player.Dispose();
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
        }

        [Fact]
        public void TheLastLoginServerIsChosenElseTheFirstOfTheList()
        {
            LoginManager login = GameManager.GetInstance().LoginManager;
            GameSettingManager settings = GameManager.GetInstance().GameSettingManager;
            int notified = 0;
            login.OnGetServerListScuess = () => notified++;

            login.SetServerList("[{\"sid\":\"1\",\"name\":\"Sunflower\",\"is_new\":\"1\"},{\"sid\":\"2\",\"name\":\"Peashooter\",\"centerurl\":\"s2.test.example\"}]");
            Assert.Equal(1, notified);
            Assert.Equal("Peashooter", login.GetServerInfoById("2").name);
            Assert.Null(login.GetServerInfoById("3"));

            Assert.Equal("1", login.GetAviableServerInfoById().sid);
            settings.SetGameLastLoginServerId("2");
            Assert.Equal("s2.test.example", login.GetAviableServerInfoById().centerurl);
            settings.SetGameLastLoginServerId("3");
            Assert.Equal("Sunflower", login.GetAviableServerInfoById().name);
        }
    }
}
