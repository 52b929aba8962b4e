// Stand-in for the game's chat server relay: the one place where the server stand-in keeps state. It keeps in
// memory the messages that a good /chat/Send answer accepted and answers them to /chat/GetMessages after the
// messages of the data file: a world message to every reader, a private one to the player it names (whose id
// is found by name in data/chat/PlayerInfo@id=<id>.json).
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    sealed class ChatRelay
    {
        readonly string chatData;
        readonly List<JsonObject> kept = new List<JsonObject>();
        readonly List<string> receivers = new List<string>();

        public ChatRelay(string dataRoot)
        {
            chatData = Path.Combine(dataRoot, "chat");
        }

        /// <summary>The answer to a request: the data file's, with the relay's part for /chat/Send and /chat/GetMessages.</summary>
        public byte[] Answer(string urlPath, Dictionary<string, string> parameters, byte[] answer)
        {
            if (urlPath == "/chat/Send" && (int)JsonNode.Parse(answer)["status"] == 1)
            {
                Keep(parameters);
            }
            else if (urlPath == "/chat/GetMessages")
            {
                JsonNode messages = JsonNode.Parse(answer);
                JsonArray list = messages["messages"].AsArray();
                int id = 0;
                foreach (JsonNode message in list)
                {
                    id = System.Math.Max(id, (int)message["id"]);
                }
                string reader;
                parameters.TryGetValue("player_id", out reader);
                for (int i = 0; i < kept.Count; i++)
                {
                    if (receivers[i] == null || receivers[i] == reader)
                    {
                        JsonObject message = (JsonObject)kept[i].DeepClone();
                        message["id"] = id + i + 1;
                        list.Add(message);
                    }
                }
                answer = Encoding.UTF8.GetBytes(messages.ToJsonString());
            }
            return answer;
        }

        void Keep(Dictionary<string, string> parameters)
        {
            bool personal = parameters["channel"] == "personal";
            string to = personal ? parameters["to_name"] : string.Empty;
            kept.Add(new JsonObject
            {
                ["type"] = personal ? 3 : 2,
                ["src_id"] = parameters["player_id"],
                ["desc_id"] = to,
                ["text"] = parameters["text"],
            });
            receivers.Add(personal ? PlayerId(to) : null);
        }

        string PlayerId(string name)
        {
            foreach (string file in Directory.GetFiles(chatData, "PlayerInfo@id=*.json"))
            {
                JsonNode player = JsonNode.Parse(File.ReadAllText(file));
                if ((string)player["name"] == name)
                {
                    return player["player_ID"].ToString();
                }
            }
            return string.Empty;
        }
    }
}
