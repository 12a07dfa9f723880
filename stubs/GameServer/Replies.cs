// Stand-in for the game's servers (the account/center server and the game server): the replies file.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
    /// <summary>
    /// The replies file:
    /// { "push": { "center": [MESSAGE…], "game": [MESSAGE…] },
    ///   "replies": { "MAJOR/MINOR": [MESSAGE…], … } }
    /// where a MESSAGE is { "id": "MAJOR/MINOR", "body": { the reply's fields } }. A request
    /// "MAJOR/MINOR" is answered with its list, in order; "push" lists what a session gets as soon
    /// as it connects to that side. Both parts are optional. Several files add up, a later file's
    /// entry for an id replacing an earlier one; "GAME_PORT" (with its quotes) stands for the game
    /// port, so a server-list entry can point at this stand-in. A request's entry may instead list
    /// answers in order, [[MESSAGE…], [MESSAGE…], …]: the request's first asking gets the first
    /// answer, the next the next, and the last answer repeats. An id may also be listed as
    /// "MAJOR/MINOR FIELD=VALUE …": that entry answers a request whose body has each of those field
    /// values (the entry naming the most fields wins), e.g. "2/48 cid=20012" one player's team.
    /// </summary>
    public class Replies
    {
        // A request's answers in order (a plain entry has one), and how often each request was asked.
        private readonly Dictionary<string, List<List<Message>>> answers = new Dictionary<string, List<List<Message>>>();
        private readonly Dictionary<string, List<Message>> pushes = new Dictionary<string, List<Message>>();
        private readonly Dictionary<string, int> asked = new Dictionary<string, int>();

        public void Load(string _path, int _gamePort)
        {
            JsonData file = JsonMapper.ToObject(File.ReadAllText(_path).Replace("\"GAME_PORT\"", _gamePort.ToString()));
            if (file.ContainsKey("replies"))
            {
                foreach (string key in file["replies"].Keys)
                {
                    JsonData entry = file["replies"][key];
                    List<List<Message>> listed = new List<List<Message>>();
                    if (entry.Count > 0 && entry[0].IsArray)
                    {
                        foreach (JsonData answer in entry)
                        {
                            listed.Add(Messages(answer));
                        }
                    }
                    else
                    {
                        listed.Add(Messages(entry));
                    }
                    answers[key] = listed;
                }
            }
            if (file.ContainsKey("push"))
            {
                foreach (string side in file["push"].Keys)
                {
                    pushes[side] = Messages(file["push"][side]);
                }
            }
        }

        public List<Message> Answer(string _request)
        {
            List<List<Message>> listed;
            if (!answers.TryGetValue(_request, out listed))
            {
                return null;
            }
            lock (asked)
            {
                int count;
                asked.TryGetValue(_request, out count);
                asked[_request] = count + 1;
                return listed[System.Math.Min(count, listed.Count - 1)];
            }
        }

        /// <summary>The entry that answers the request with that body (see above).</summary>
        public string Key(string _request, string _body)
        {
            string key = _request;
            int most = 0;
            JsonData body = null;
            foreach (string entry in answers.Keys)
            {
                string[] parts = entry.Split(' ');
                if (parts[0] != _request || parts.Length - 1 <= most)
                {
                    continue;
                }
                body = body ?? JsonMapper.ToObject(_body);
                if (Array.TrueForAll(parts, part => part == _request || Has(body, part.Split('='))))
                {
                    key = entry;
                    most = parts.Length - 1;
                }
            }
            return key;
        }

        private static bool Has(JsonData _body, string[] _field)
        {
            return _body.IsObject && _body.ContainsKey(_field[0]) && _body[_field[0]].ToJson().Trim('"') == _field[1];
        }

        public List<Message> Push(string _side)
        {
            List<Message> list;
            return pushes.TryGetValue(_side, out list) ? list : new List<Message>();
        }

        private static List<Message> Messages(JsonData _list)
        {
            List<Message> list = new List<Message>();
            foreach (JsonData message in _list)
            {
                list.Add(Message.Read(message));
            }
            return list;
        }
    }
}
