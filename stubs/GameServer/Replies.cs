// Stand-in for the game's servers (the account/center server and the game server): the replies file.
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
    /// port, so a server-list entry can point at this stand-in.
    /// </summary>
    public class Replies
    {
        public readonly Dictionary<string, List<Message>> answers = new Dictionary<string, List<Message>>();
        public readonly Dictionary<string, List<Message>> pushes = new Dictionary<string, List<Message>>();

        public void Load(string _path, int _gamePort)
        {
            JsonData file = JsonMapper.ToObject(File.ReadAllText(_path).Replace("\"GAME_PORT\"", _gamePort.ToString()));
            Read(file, "replies", answers);
            Read(file, "push", pushes);
        }

        public List<Message> Answer(string _request)
        {
            List<Message> list;
            return answers.TryGetValue(_request, out list) ? list : null;
        }

        public List<Message> Push(string _side)
        {
            List<Message> list;
            return pushes.TryGetValue(_side, out list) ? list : new List<Message>();
        }

        private static void Read(JsonData _file, string _part, Dictionary<string, List<Message>> _into)
        {
            if (!_file.ContainsKey(_part))
            {
                return;
            }
            foreach (string key in _file[_part].Keys)
            {
                List<Message> list = new List<Message>();
                foreach (JsonData message in _file[_part][key])
                {
                    list.Add(Message.Read(message));
                }
                _into[key] = list;
            }
        }
    }
}
