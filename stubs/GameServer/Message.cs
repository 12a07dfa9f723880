// Stand-in for the game's servers (the account/center server and the game server): one message.
using System.Text;
using LitJson;

namespace GameServer
{
    /// <summary>
    /// A message as the client's Session frames it: major id (1 byte), minor id (1 byte), body
    /// length (4 bytes, big-endian), body (the fields as UTF-8 JSON).
    /// </summary>
    public class Message
    {
        public byte major;
        public byte minor;
        public string body;

        public static Message Read(JsonData _message)
        {
            string[] id = ((string)_message["id"]).Split('/');
            Message message = new Message();
            message.major = byte.Parse(id[0]);
            message.minor = byte.Parse(id[1]);
            message.body = _message.ContainsKey("body") ? _message["body"].ToJson() : "{}";
            return message;
        }

        public byte[] Frame()
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            byte[] frame = new byte[6 + bytes.Length];
            frame[0] = major;
            frame[1] = minor;
            frame[2] = (byte)(bytes.Length >> 24);
            frame[3] = (byte)(bytes.Length >> 16);
            frame[4] = (byte)(bytes.Length >> 8);
            frame[5] = (byte)bytes.Length;
            bytes.CopyTo(frame, 6);
            return frame;
        }
    }
}
