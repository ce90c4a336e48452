// Stand-in for the outside library AbMessages (messages between the guard and CheckDrive), which no
// registry serves. A receiver listens on 127.0.0.1 at a free port and writes that port into the file
// AbMessages/<name>.port under the user's application-data folder; a sender reads the port from there
// and delivers one message (UTF-8 text) a connection. Nothing leaves the machine.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AbMessages
{
    public interface IMessageReceiver
    {
        void StartListening(Action<string> handler);
    }

    internal static class PortFile
    {
        public static string Of(string name)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AbMessages", name + ".port");
        }
    }

    public class MessageReceiver : IMessageReceiver
    {
        private readonly string name;

        public MessageReceiver(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Listens from now on and hands each message to the handler on the listener's own thread.
        /// </summary>
        public void StartListening(Action<string> handler)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string file = PortFile.Of(name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());

            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    string message;
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                    {
                        message = reader.ReadToEnd().Trim();
                    }
                    handler(message);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }

    public static class MessageSender
    {
        /// <summary>
        /// Delivers the message to the receiver of that name; throws when none is listening.
        /// </summary>
        public static void SendMessage(string receiver, string message)
        {
            int port = int.Parse(File.ReadAllText(PortFile.Of(receiver)).Trim());
            using (TcpClient client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, port);
                byte[] data = Encoding.UTF8.GetBytes(message);
                client.GetStream().Write(data, 0, data.Length);
            }
        }
    }
}
