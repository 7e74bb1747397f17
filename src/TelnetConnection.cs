/*
 * Serves one telnet client over a TCP socket with two threads. The input thread reads lines,
 * checks the password while authentication is pending, and queues commands with the console. The
 * output thread drains a blocking queue of lines to the socket. Command results come back through
 * SendLines after SdtdConsole.Update runs the queued line, and log lines arrive through SendLog,
 * so all output funnels through outputQueue. Close can be reached from either thread or from
 * outside, and a lock ensures only the first caller tears down the queue and socket and notifies
 * the owner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class TelnetConnection : ConsoleConnectionAbstract
{
    private readonly TelnetConsole owner;
    private bool authenticated;
    private readonly bool authRequired;
    private readonly TcpClient socket;
    private readonly EndPoint endPoint;
    private readonly int endPointHash;
    /// <summary>
    /// Volatile because both threads and outside callers poll the flag without taking closeLock.
    /// </summary>
    private volatile bool isClosed;
    private readonly object closeLock = new object();
    private string description;
    private readonly BlockingQueue<string> outputQueue = new BlockingQueue<string>();

    public TelnetConnection(TelnetConsole owner, TcpClient client, bool authEnabled)
    {
      this.owner = owner;
      this.authRequired = authEnabled;
      this.socket = client;
      this.endPoint = client.Client.RemoteEndPoint;
      // For IP endpoints the hash covers the address only, so connections from the same address on
      // different ports share it.
      if (this.endPoint is IPEndPoint)
      {
        this.endPointHash = ((IPEndPoint) this.endPoint).Address.GetHashCode();
      }
      else
      {
        this.endPointHash = this.endPoint.GetHashCode();
        Log.Out("Unknown endpoint type: " + this.endPoint.GetType().ToString());
      }
      Log.Out("Accepted Telnet connection from " + this.endPoint);
      // Both threads start before any line is queued, so the output thread waits in Dequeue until
      // the first line arrives.
      ThreadManager.ThreadInfo _t1 = ThreadManager.StartThread("TelnetInThread-" + this.endPoint.ToString(), new ThreadManager.ThreadFunctionDelegate(this.TelnetInThreadFunction), System.Threading.ThreadPriority.BelowNormal, null, null);
      ThreadManager.ThreadInfo _t2 = ThreadManager.StartThread("TelnetOutThread-" + this.endPoint.ToString(), new ThreadManager.ThreadFunctionDelegate(this.TelnetOutThreadFunction), System.Threading.ThreadPriority.BelowNormal, null, null);
      // With authentication enabled the client first sees only the password prompt. The welcome
      // text follows a correct password.
      if (authEnabled)
        this.outputQueue.Enqueue("Telnet server password:");
      else
        this.SendWelcomeInfo();
    }

    public bool IsClosed
    {
      get
      {
        return this.isClosed;
      }
    }

    public bool IsAuthenticated
    {
      get
      {
        // Without a password requirement every connection counts as authenticated.
        if (!this.authRequired)
          return true;
        return this.authenticated;
      }
    }

    public int EndPointHash
    {
      get
      {
        return this.endPointHash;
      }
    }

    private void SendWelcomeInfo()
    {
      this.outputQueue.Enqueue("* * * * * * * * * * * * * * *");
      this.outputQueue.Enqueue("Version: " + Constants.cVersion + " Compatibility Version: " + Constants.cCompatibilityVersion);
      this.outputQueue.Enqueue(string.Empty);
      this.outputQueue.Enqueue("server IP:     " + (!string.IsNullOrEmpty(GamePrefs.GetString(EnumGamePrefs.ServerIP)) ? GamePrefs.GetString(EnumGamePrefs.ServerIP) : "(all network cards)"));
      this.outputQueue.Enqueue("server port:   " + GamePrefs.GetInt(EnumGamePrefs.ServerPort));
      this.outputQueue.Enqueue("max players:   " + GamePrefs.GetInt(EnumGamePrefs.ServerMaxPlayerCount));
      this.outputQueue.Enqueue("game mode:     " + GamePrefs.GetString(EnumGamePrefs.GameMode));
      this.outputQueue.Enqueue("world:         " + GamePrefs.GetString(EnumGamePrefs.GameWorld));
      this.outputQueue.Enqueue("game name:     " + GamePrefs.GetString(EnumGamePrefs.GameName));
      this.outputQueue.Enqueue("difficulty:    " + GamePrefs.GetInt(EnumGamePrefs.GameDifficulty));
      this.outputQueue.Enqueue(string.Empty);
      this.outputQueue.Enqueue("Press 'help' to get a list of all commands. Press 'exit' to end session.");
      this.outputQueue.Enqueue(string.Empty);
    }

    private void TelnetInThreadFunction(ThreadManager.ThreadInfo _tInfo)
    {
      try
      {
        StreamReader streamReader = new StreamReader(this.socket.GetStream());
        while (!this.isClosed)
        {
          string str = null;
          try
          {
            // End of stream and an IOException both leave str null. The loop then ends and the
            // connection is closed.
            str = streamReader.ReadLine();
          }
          catch (IOException ex)
          {
            Log.Error("Telnet reading from " + this.endPoint.ToString() + ": " + ex.Message);
          }
          // Lines are trimmed and blank lines are ignored. A null line ends the loop.
          if (str != null && (str = str.Trim()).Length > 0)
          {
            if (!this.IsAuthenticated)
            {
              // The input is compared case-sensitively with the password preference, which is read
              // again on every attempt.
              if (str.Equals(GamePrefs.GetString(EnumGamePrefs.TelnetPassword)))
              {
                this.authenticated = true;
                this.outputQueue.Enqueue("Authentication successful.");
                this.outputQueue.Enqueue(string.Empty);
                this.outputQueue.Enqueue(string.Empty);
                this.outputQueue.Enqueue(string.Empty);
                this.SendWelcomeInfo();
              }
              else if (this.owner.RegisterFailedLogin(this))
              {
                this.outputQueue.Enqueue("Wrong password. Try again:");
              }
              else
              {
                this.outputQueue.Enqueue("Too many attempts.  Closing connection.");
                Thread.Sleep(100);
                this.Close(true);
                break;
              }
            }
            else
            {
              // "exit" in any letter case ends the loop, and the code after the loop then closes
              // the connection.
              if (str.ToLower().Equals("exit"))
                break;
              // The line is only queued here. It runs later in SdtdConsole.Update, and its output
              // returns through SendLines.
              SdtdConsole.Instance.ExecuteAsync(str, this);
            }
          }
          else if (str == null)
            break;
        }
      }
      catch (Exception ex)
      {
        Log.Error("Telnet connection loop for " + this.endPoint.ToString());
        Log.Exception(ex);
      }
      // If another path already closed the connection, nothing is left to do.
      if (this.isClosed)
        return;
      this.Close(false);
    }

    private void TelnetOutThreadFunction(ThreadManager.ThreadInfo _tInfo)
    {
      try
      {
        while (!this.isClosed && this.socket.GetStream().CanWrite)
        {
          // Each line is taken from the queue, and the closed flag and stream are checked again
          // before writing.
          string _s = this.outputQueue.Dequeue();
          if (!this.isClosed && this.socket.GetStream().CanWrite)
          {
            // A null line is written as a single zero byte. SendLine queues null for a closed or
            // unauthenticated connection.
            if (_s == null)
            {
              this.socket.GetStream().WriteByte((byte) 0);
            }
            else
            {
              byte[] bytes = Encoding.UTF8.GetBytes(_s);
              this.socket.GetStream().Write(bytes, 0, bytes.Length);
              // Each line is terminated with CR LF (bytes 13 and 10).
              this.socket.GetStream().WriteByte((byte) 13);
              this.socket.GetStream().WriteByte((byte) 10);
            }
          }
        }
      }
      catch (Exception ex)
      {
        Log.Error("Telnet write loop to " + this.endPoint.ToString());
        Log.Exception(ex);
      }
      if (this.isClosed)
        return;
      this.Close(false);
    }

    public void Close(bool kickedForLogins = false)
    {
      lock (this.closeLock)
      {
        // The flag is tested and set under the lock, so only the first caller continues and later
        // calls return at once.
        if (this.isClosed)
          return;
        this.isClosed = true;
      }
      this.outputQueue.Close();
      this.socket.GetStream().Close();
      this.socket.Close();
      this.owner.ConnectionClosed(this);
      if (kickedForLogins)
        Log.Out("Closed connection by owner because of wrong login attempts to " + this.endPoint);
      else
        Log.Out("Closed telnet connection to " + this.endPoint);
    }

    public override void SendLine(string _line)
    {
      // Before authentication, command and log output is replaced by a zero byte, so the client
      // receives no text until it has logged in.
      if (!this.isClosed && this.IsAuthenticated)
        this.outputQueue.Enqueue(_line);
      else
        this.outputQueue.Enqueue(null);
    }

    public override void SendLines(List<string> _output)
    {
      for (int index = 0; index < _output.Count; ++index)
        this.SendLine(_output[index]);
    }

    public override void SendLog(string _text, string _trace, LogType _type)
    {
      // Only log types enabled for this connection are sent.
      if (!this.IsLogLevelEnabled(_type))
        return;
      this.SendLine(_text);
    }

    public override string GetDescription()
    {
      // The description is built on first use and then cached.
      if (this.description == null)
        this.description = "Telnet:" + this.endPoint.ToString();
      return this.description;
    }
}
