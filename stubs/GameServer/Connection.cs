// Stand-in for the game's servers (the account/center server and the game server): one client.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// Serves one client session: sends its side's pushes, then answers each request with the
    /// replies file's list for the request's id, and logs (stderr) each request it has no entry for.
    /// </summary>
    public class Connection
    {
        private readonly TcpClient client;
        private readonly string side;
        private readonly Replies replies;

        public Connection(TcpClient _client, string _side, Replies _replies)
        {
            client = _client;
            side = _side;
            replies = _replies;
        }

        public void Serve()
        {
            Console.Error.WriteLine("GameServer: " + side + " session from " + client.Client.RemoteEndPoint);
            try
            {
                NetworkStream stream = client.GetStream();
                foreach (Message message in replies.Push(side))
                {
                    Send(stream, message);
                }
                byte[] head = new byte[6];
                while (ReadFully(stream, head))
                {
                    byte[] body = new byte[(head[2] << 24) | (head[3] << 16) | (head[4] << 8) | head[5]];
                    if (!ReadFully(stream, body))
                    {
                        break;
                    }
                    string request = head[0] + "/" + head[1];
                    List<Message> answer = replies.Answer(replies.Key(request, Encoding.UTF8.GetString(body)));
                    if (answer == null)
                    {
                        Console.Error.WriteLine("GameServer: " + side + ": no reply for " + request + " " + Encoding.UTF8.GetString(body));
                        continue;
                    }
                    foreach (Message message in answer)
                    {
                        Send(stream, message);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + side + ": " + e.GetType().Name + ": " + e.Message);
            }
            client.Close();
            Console.Error.WriteLine("GameServer: " + side + " session closed");
        }

        private static void Send(NetworkStream _stream, Message _message)
        {
            byte[] frame = _message.Frame();
            _stream.Write(frame, 0, frame.Length);
        }

        private static bool ReadFully(Stream _input, byte[] _buffer)
        {
            int done = 0;
            while (done < _buffer.Length)
            {
                int count = _input.Read(_buffer, done, _buffer.Length - done);
                if (count <= 0)
                {
                    return false;
                }
                done += count;
            }
            return true;
        }
    }
}
