using LitJson;

namespace CrystalNetClient
{
    /// <summary>
    /// One message between the client and a server: its major and minor id and its body, the
    /// message's fields as JSON. On the wire (see Session) the ids and the body's length come first.
    /// </summary>
    public class NetworkPacket
    {
        public readonly byte major;
        public readonly byte minor;
        public readonly string body;

        public NetworkPacket(int _major, int _minor, string _body)
        {
            major = (byte)_major;
            minor = (byte)_minor;
            body = _body;
        }

        /// <summary>
        /// A request: the fields of the given object (an anonymous one in the make_ classes) become the body.
        /// </summary>
        public static NetworkPacket Make(int _major, int _minor, object _fields)
        {
            return new NetworkPacket(_major, _minor, JsonMapper.ToJson(_fields));
        }

        /// <summary>
        /// Reads the body as a reply's data class, e.g. GetPacketData&lt;S_EnterGame.data&gt;().
        /// </summary>
        public T GetPacketData<T>()
        {
            return JsonMapper.ToObject<T>(body);
        }
    }
}
