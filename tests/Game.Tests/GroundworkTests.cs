using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>The groundwork that every part of the game uses: CSV configs, JSON answers, settings, language.</summary>
    public class GroundworkTests : IDisposable
    {
        readonly string dataFolder = Path.Combine(Path.GetTempPath(), "pvz-tests-" + Guid.NewGuid().ToString("N"));

        public GroundworkTests()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", dataFolder);
            PlayerLoop.Reset();
        }

        public void Dispose()
        {
            if (Directory.Exists(dataFolder))
            {
                Directory.Delete(dataFolder, true);
            }
        }

        [Fact]
        public void CsvReaderFeedsTheVipTableWithAQuotedFieldHoldingCommas()
        {
            string table = Path.Combine(Application.dataPath, "config", "vip.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(table));
            File.WriteAllText(table, "0,0,10,,\r\n3,100,500,\"1,500;2,10\",\"Daily gift, \"\"gold\"\"\"\r\n");
            try
            {
                VipInfoConfig config = new VipInfoConfig();
                config.LoadConfig();
                VipInfo vip = config.GetVipInfoByLevel(3);
                Assert.Equal(500, vip.MaxExperience);
                Assert.Equal(2, vip.RewardTools.Count);
                Assert.Equal(1, vip.RewardTools[0].id);
                Assert.Equal(500, vip.RewardTools[0].amount);
                Assert.Equal(10, vip.RewardTools[1].amount);
                Assert.Equal("Daily gift, \"gold\"", vip.Describe);
                Assert.Empty(config.GetVipInfoByLevel(0).RewardTools);
            }
            finally
            {
                File.Delete(table);
            }
        }

        [Fact]
        public void JsonParserReadsTheServersLoginAnswer()
        {
            string answer = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameServerData", "index.php", "interface", "loginios@email=alice.json"));
            JSONObject json = JSONObject.Parse(answer);
            Assert.Equal(JSONValueType.Number, json["status"].Type);
            Assert.Equal(1, json["status"].Number);
            Assert.True(json.ContainsKey("pvz_ios_cookie"));
            Assert.Equal("c0ffee-0001", json["pvz_ios_cookie"].Str);
            Assert.Equal("\"10001\"", json["uid"].ToString());
            Assert.Null(JSONObject.Parse("{\"status\":1,"));
        }

        [Fact]
        public void JsonParserKeepsNestingEscapesAndOrder()
        {
            JSONObject json = JSONObject.Parse("{\"a\":[1,{\"b\":\"x\\\"y\\u4e2d\"}],\"c\":null,\"d\":true,\"e\":-2.5e1}");
            Assert.Equal(JSONValueType.Array, json["a"].Type);
            Assert.Equal(JSONValueType.Null, json["c"].Type);
            Assert.Equal(-25, json["e"].Number);
            Assert.Equal("{\"a\":[1,{\"b\":\"x\\\"y中\"}],\"c\":null,\"d\":true,\"e\":-25}", json.ToString());
        }

        [Fact]
        public void GameSettingsAreSavedAndLoadedThroughPlayerPrefs()
        {
            GameSettingManager settings = new GameSettingManager();
            settings.Initialize();
            Assert.False(settings.GetGameAudioMute());
            settings.SetGameLastPlayerName("alice");
            settings.SetGameAudioMute(true);
            settings.SetGameSoundVolume(0.25f);
            settings.SetCanRecommendFriend(false);
            settings.Dispose();

            PlayerLoop.Reset();
            GameSettingManager reloaded = new GameSettingManager();
            reloaded.Initialize();
            Assert.Equal("alice", reloaded.GetGameLastPlayerName());
            Assert.True(reloaded.GetGameAudioMute());
            Assert.Equal(0.25f, reloaded.GetGameSoundVolume());
            Assert.False(reloaded.GetCanRecommendFriend());
            Assert.True(reloaded.GetGameNotification());
        }

        [Fact]
        public void LanguageFillsArgumentsAndAnUnknownKeyComesBackAsItself()
        {
            LanguageManager language = new LanguageManager();
            language.Initialize();
            Assert.Equal("第3名至第10名", language.GetLanguageByName("@QualifyingAward02", "3", "10"));
            Assert.Equal("@no_such_key", language.GetLanguageByName("@no_such_key"));
        }
    }
}
