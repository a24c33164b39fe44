// The replacement for the TwitchLib.Client package, which no registry here serves: a small client of
// Twitch's IRC chat protocol over plain TCP, with only the members that the bot calls. The server is
// the environment variable TWITCH_IRC (host:port), Twitch's own by default.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;

namespace TwitchLib.Client;

public class TwitchClient
{
    private ConnectionCredentials credentials;
    private string channel;
    private TcpClient connection;
    private StreamWriter writer;

    public event EventHandler<OnLogArgs> OnLog;
    public event EventHandler OnConnected;
    public event EventHandler<OnJoinedChannelArgs> OnJoinedChannel;
    public event EventHandler<OnMessageReceivedArgs> OnMessageReceived;
    public event EventHandler<OnUserBannedArgs> OnUserBanned;
    public event EventHandler<OnUserTimedoutArgs> OnUserTimedout;
    public event EventHandler<OnErrorEventArgs> OnError;

    public void Initialize(ConnectionCredentials credentials, string channel)
    {
        this.credentials = credentials;
        this.channel = channel;
    }

    public void Connect()
    {
        // The host and port come from TWITCH_IRC, over plain TCP; TwitchLib's client uses a
        // WebSocket connection by default and reads no such variable.
        var server = (Environment.GetEnvironmentVariable("TWITCH_IRC") ?? "irc.chat.twitch.tv:6667").Split(':');
        var opened = new TcpClient(server[0], int.Parse(server[1]));
        lock (this)
        {
            connection = opened;
            writer = new StreamWriter(opened.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
        }
        Send($"PASS {credentials.TwitchOAuth}");
        Send($"NICK {credentials.TwitchUsername}");
        Send("CAP REQ :twitch.tv/tags twitch.tv/commands");
        Send($"JOIN #{channel}");
        OnConnected?.Invoke(this, EventArgs.Empty);
        Task.Run(() => Read(opened));
    }

    public Task ReconnectAsync() => Task.Run(() =>
    {
        var closed = connection;
        Connect();
        closed.Close();
    });

    public void SendMessage(string channel, string message) => Send($"PRIVMSG #{channel} :{message}");

    private void Send(string line)
    {
        lock (this) writer.WriteLine(line);
        OnLog?.Invoke(this, new OnLogArgs { Data = line });
    }

    private void Read(TcpClient opened)
    {
        try
        {
            var reader = new StreamReader(opened.GetStream());
            string line;
            while ((line = reader.ReadLine()) != null) Handle(line);
            throw new IOException("The server closed the connection");
        }
        catch (Exception exception)
        {
            // A connection that this client replaced was closed by the client itself.
            if (opened == connection) OnError?.Invoke(this, new OnErrorEventArgs { Exception = exception });
        }
    }

    private void Handle(string line)
    {
        OnLog?.Invoke(this, new OnLogArgs { Data = line });
        // [@tags] [:prefix] command [target] [:text]
        var parts = Regex.Match(line, @"^(?:@(\S*) )?(?::(\S+) )?(\S+)(?: ([^:\s]\S*))?(?: :(.*))?");
        var user = parts.Groups[2].Value.Split('!')[0];
        var text = parts.Groups[5].Value;
        var duration = Regex.Match(parts.Groups[1].Value, @"ban-duration=(\d+)");
        // Only these commands are handled and every other line is only logged, while TwitchLib
        // raises events for many more, such as whispers.
        switch (parts.Groups[3].Value)
        {
            case "PING":
                Send("PONG :" + text);
                break;
            case "JOIN" when user == credentials.TwitchUsername.ToLower():
                OnJoinedChannel?.Invoke(this, new OnJoinedChannelArgs());
                break;
            case "PRIVMSG":
                OnMessageReceived?.Invoke(this, new OnMessageReceivedArgs
                {
                    ChatMessage = new ChatMessage
                    {
                        Username = user, BotUsername = credentials.TwitchUsername.ToLower(),
                        Channel = parts.Groups[4].Value.TrimStart('#'), Message = text
                    }
                });
                break;
            case "CLEARCHAT" when text != "" && duration.Success:
                OnUserTimedout?.Invoke(this, new OnUserTimedoutArgs
                {
                    UserTimeout = new UserTimeout { Username = text, TimeoutDuration = int.Parse(duration.Groups[1].Value) }
                });
                break;
            case "CLEARCHAT" when text != "":
                OnUserBanned?.Invoke(this, new OnUserBannedArgs { UserBan = new UserBan { Username = text } });
                break;
        }
    }
}
