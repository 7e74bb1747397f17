using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// The telnet console server: it listens on TelnetPort at the ServerIP address (all addresses when
/// that is empty), serves each client with a TelnetConnection that asks for TelnetPassword when one
/// is set, hands every log line to the logged-in clients, and refuses an address after too many
/// wrong passwords.
/// </summary>
public class TelnetConsole : IConsoleServer
{
    /// <summary>Wrong passwords an address may send before its connection is closed.</summary>
    private const int MaxLoginAttempts = 3;

    private readonly TcpListener listener;
    private readonly bool authEnabled;
    private readonly List<TelnetConnection> connections = new List<TelnetConnection>();
    private readonly Dictionary<int, int> failedLogins = new Dictionary<int, int>();

    public TelnetConsole()
    {
        string ip = GamePrefs.GetString(EnumGamePrefs.ServerIP);
        IPAddress address = string.IsNullOrEmpty(ip) ? IPAddress.Any : IPAddress.Parse(ip);
        this.authEnabled = GamePrefs.GetString(EnumGamePrefs.TelnetPassword).Length > 0;
        this.listener = new TcpListener(address, GamePrefs.GetInt(EnumGamePrefs.TelnetPort));
        this.listener.Start();
        this.listener.BeginAcceptTcpClient(this.AcceptClient, null);
        SdtdConsole.Instance.RegisterServer(this);
        Log.Out("Started Telnet on " + this.Port);
    }

    /// <summary>The port it listens on.</summary>
    public int Port
    {
        get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
    }

    private void AcceptClient(IAsyncResult _result)
    {
        TcpClient client;
        try
        {
            client = this.listener.EndAcceptTcpClient(_result);
        }
        catch (ObjectDisposedException)
        {
            return;
        }
        lock (this.connections)
        {
            this.connections.Add(new TelnetConnection(this, client, this.authEnabled));
        }
        this.listener.BeginAcceptTcpClient(this.AcceptClient, null);
    }

    /// <summary>Counts a wrong password from the connection's address; false once it is past the limit.</summary>
    public bool RegisterFailedLogin(TelnetConnection _connection)
    {
        lock (this.failedLogins)
        {
            int count;
            this.failedLogins.TryGetValue(_connection.EndPointHash, out count);
            this.failedLogins[_connection.EndPointHash] = ++count;
            return count < MaxLoginAttempts;
        }
    }

    public void ConnectionClosed(TelnetConnection _connection)
    {
        lock (this.connections)
        {
            this.connections.Remove(_connection);
        }
    }

    public void SendLog(string _text, string _trace, LogType _type)
    {
        lock (this.connections)
        {
            foreach (TelnetConnection connection in this.connections)
            {
                if (connection.IsAuthenticated && !connection.IsClosed)
                {
                    connection.SendLog(_text, _trace, _type);
                }
            }
        }
    }

    public void Disconnect()
    {
        this.listener.Stop();
        List<TelnetConnection> open;
        lock (this.connections)
        {
            open = new List<TelnetConnection>(this.connections);
        }
        foreach (TelnetConnection connection in open)
        {
            connection.Close(false);
        }
        Log.Out("Stopped Telnet");
    }
}
