/*
 * Runs a dedicated server with telnet enabled and talks to it through a small TCP client, using
 * password prompts, commands, exit, too many wrong passwords and a client hang-up. The client
 * never blocks on reads. Instead, WaitFor and IsClosedByServer poll the socket inside
 * TestWorld.RunUntil, so server frames keep running while the test waits for replies.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class TelnetTests : WorldTestClass
{
    private sealed class Client : IDisposable
    {
        private readonly TcpClient tcp;
        private readonly NetworkStream stream;
        /// <summary>
        /// Text accumulates here across calls and is never cleared, so a later WaitFor also matches
        /// text that arrived earlier.
        /// </summary>
        private readonly StringBuilder received = new StringBuilder();

        public Client(int _port)
        {
            this.tcp = new TcpClient("127.0.0.1", _port);
            this.stream = this.tcp.GetStream();
        }

        public void Send(string _line)
        {
            // Each line ends with CR LF, the usual telnet line ending.
            byte[] bytes = Encoding.UTF8.GetBytes(_line + "\r\n");
            this.stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Runs frames until the text has arrived; false when the server closed first.</summary>
        public bool WaitFor(string _text)
        {
            byte[] buffer = new byte[4096];
            return TestWorld.RunUntil(() =>
            {
                if (this.stream.DataAvailable)
                {
                    // Only bytes that are already available are read, so the frame loop is never
                    // blocked.
                    int count = this.stream.Read(buffer, 0, buffer.Length);
                    this.received.Append(Encoding.UTF8.GetString(buffer, 0, count));
                }
                return this.received.ToString().Contains(_text);
            });
        }

        /// <summary>Runs frames until the server has closed the connection (readable with nothing left to read).</summary>
        public bool IsClosedByServer()
        {
            return TestWorld.RunUntil(() =>
            {
                // Poll reports the socket as readable both when data is waiting and when the peer
                // has closed.
                if (!this.tcp.Client.Poll(0, SelectMode.SelectRead))
                {
                    return false;
                }
                // Readable with nothing available means the peer has closed. Otherwise one read
                // runs, and if it returns 0 the stream has ended; any data it reads is thrown
                // away.
                return this.tcp.Client.Available == 0 || this.stream.Read(new byte[4096], 0, 4096) == 0;
            });
        }

        public void HangUp()
        {
            // Only the sending side is shut down, so the server sees the end of the stream while
            // this side can still detect the close.
            this.tcp.Client.Shutdown(SocketShutdown.Send);
        }

        public void Dispose()
        {
            this.tcp.Close();
        }
    }

    private static int StartServer()
    {
        TestWorld.UseTempDataPath();
        // Port 0 lets the operating system pick a free port, and the actual port is then read from
        // the telnet console.
        TestWorld.StartDedicated(TestWorld.Config("ServerIP", "127.0.0.1", "TelnetEnabled", "true", "TelnetPort", "0", "TelnetPassword", "pw"));
        return GameManager.Instance.TelnetConsole.Port;
    }

    [Fact]
    public void SessionAsksForThePasswordRunsCommandsAndEndsOnExit()
    {
        using (Client client = new Client(StartServer()))
        {
            Assert.True(client.WaitFor("Telnet server password:"));
            client.Send("wrong");
            Assert.True(client.WaitFor("Wrong password. Try again:"));
            client.Send("pw");
            Assert.True(client.WaitFor("Press 'help' to get a list of all commands."));
            client.Send("sgp ServerMaxPlayerCount 5");
            Assert.True(client.WaitFor("Set ServerMaxPlayerCount to 5\r\n"));
            // An empty quoted line is sent before the next command, and the session continues
            // after it.
            client.Send("\"\"");
            client.Send("sa");
            Assert.True(client.WaitFor("Albedo "));
            client.Send("exit");
            Assert.True(client.IsClosedByServer());
        }
    }

    [Fact]
    public void TooManyWrongPasswordsCloseTheConnection()
    {
        using (Client client = new Client(StartServer()))
        {
            client.Send("a");
            client.Send("b");
            client.Send("c");
            // Three wrong answers in a row end the session, and the server sends this notice
            // before it closes.
            Assert.True(client.WaitFor("Too many attempts.  Closing connection."));
            Assert.True(client.IsClosedByServer());
        }
    }

    [Fact]
    public void AClientThatHangsUpIsClosedOnTheServersSide()
    {
        using (Client client = new Client(StartServer()))
        {
            client.Send("pw");
            Assert.True(client.WaitFor("Press 'help' to get a list of all commands."));
            client.HangUp();
            Assert.True(client.IsClosedByServer());
        }
    }
}
