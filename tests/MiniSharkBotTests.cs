/*
 * Runs the real bot against two in-process fakes: a TCP server that plays Twitch IRC and an
 * HttpListener that plays the translate endpoint. The static constructor writes the config, starts
 * both fakes, sets TWITCH_IRC and TRANSLATE_API, starts the bot and completes its login, so the
 * tests share one bot, connection and reader. Tests send raw lines with Send and read replies with
 * Next; the reconnect test replaces the shared connection and reader.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MiniShark_v1._0._0;
using Xunit;

namespace MiniShark.Tests;

/// <summary>
/// Starts the bot once, as Main does, from a config in a temp folder, and plays Twitch's chat server
/// for it with raw protocol lines.
/// </summary>
public class MiniSharkBotTests
{
    private static readonly StringWriter Output = new();
    private static readonly TcpListener Server = new(IPAddress.Loopback, 0);
    /// <summary>
    /// The bot's first four lines after connecting, read once at startup and compared again after a
    /// reconnect.
    /// </summary>
    private static readonly string[] Login = new string[4];
    private static TcpClient connection;
    private static StreamReader reader;
    private static string query;

    static MiniSharkBotTests()
    {
        // A fresh temp folder becomes the working directory, so the relative json/config files
        // below are written inside it.
        var folder = Directory.CreateTempSubdirectory().FullName;
        Directory.SetCurrentDirectory(folder);
        Directory.CreateDirectory("json/config");
        File.WriteAllText("json/config/profile.json", """{"Channel":"chan","Bot":"shark","Token":"oauth:key"}""");
        File.WriteAllText("json/config/messages.json",
            """{"JoinChannel":"{0} in {1}","UserBanned":"{0} banned","UserTimedout":"{0} out {1}"}""");
        File.WriteAllText("json/config/commands.json",
            """[{"Сommand":"!hi","Message":"hello"},{"Сommand":"!bye","Message":"goodbye"}]""");
        File.WriteAllText("json/config/services.json", """{"Translation":true}""");
        File.WriteAllText("json/config/notifications.json", """[{"Message":"notice","Timeout":1}]""");

        // A TcpListener on port 0 is used only to learn a free port, and it is stopped before the
        // HttpListener starts on that port, since both cannot hold it.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var address = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
        var translate = new HttpListener();
        translate.Prefixes.Add(address);
        port.Stop();
        translate.Start();
        Task.Run(() =>
        {
            while (true)
            {
                var context = translate.GetContext();
                // An empty q gets a response that promises two bytes, sends one and is aborted, so
                // the bot's request fails; the translation test uses this to check that a failed
                // request is skipped.
                if (context.Request.QueryString["q"] == "")
                {
                    context.Response.ContentLength64 = 2;
                    context.Response.OutputStream.Write("["u8);
                    context.Response.Abort();
                }
                else
                {
                    // Recorded before the reply is written, so it is set by the time the bot can
                    // post the translation.
                    query = context.Request.QueryString["q"];
                    using var response = context.Response;
                    response.OutputStream.Write("[\"hi\"]"u8);
                }
            }
        });

        Server.Start();
        Environment.SetEnvironmentVariable("TWITCH_IRC", $"127.0.0.1:{((IPEndPoint)Server.LocalEndpoint).Port}");
        Environment.SetEnvironmentVariable("TRANSLATE_API", address);
        Console.SetOut(Output);
        new MiniSharkBot().Start();
        // Accepts the bot's connection, keeps its four opening lines, then echoes a JOIN from the
        // bot's own nick, which is what makes the client raise OnJoinedChannel.
        Accept();
        for (var i = 0; i < Login.Length; i++) Login[i] = Next();
        Send(":shark!shark@shark.tmi.twitch.tv JOIN #chan");
    }

    private static void Accept()
    {
        connection = Server.AcceptTcpClientAsync(new CancellationTokenSource(5000).Token).AsTask().Result;
        // ReadLine throws after five seconds of silence, so a missing reply fails a test instead
        // of blocking it.
        connection.ReceiveTimeout = 5000;
        reader = new StreamReader(connection.GetStream());
    }

    private static void Send(string line) => connection.GetStream().Write(System.Text.Encoding.UTF8.GetBytes(line + "\r\n"));

    /// <summary>
    /// The next line from the bot that is not the notification.
    /// </summary>
    private static string Next()
    {
        string line;
        // Notifications can arrive between any request and its reply, so they are skipped here.
        do line = reader.ReadLine();
        while (line == "PRIVMSG #chan :MiniShark: notice");
        return line;
    }

    [Fact]
    public void StartLogsInJoinsAndPrintsTheJoinAndTheServices()
    {
        Assert.Equal(["PASS oauth:key", "NICK shark", "CAP REQ :twitch.tv/tags twitch.tv/commands", "JOIN #chan"], Login);
        Send("PING :joined");
        Assert.Equal("PONG :joined", Next());
        Assert.Contains("MiniShark: shark in chan", Output.ToString());
        Assert.Contains("Translation-True", Output.ToString());
    }

    /// <summary>
    /// Without a ban-duration tag CLEARCHAT is a ban; with ban-duration=60 it is a timeout of 60,
    /// which "{0} out {1}" turns into "spammer out 60".
    /// </summary>
    [Theory]
    [InlineData(":tmi.twitch.tv CLEARCHAT #chan :troll", "troll banned")]
    [InlineData("@room-id=1;ban-duration=60 :tmi.twitch.tv CLEARCHAT #chan :spammer", "spammer out 60")]
    public void BanAndTimeoutAreAnnounced(string line, string announcement)
    {
        Send(line);
        Assert.Equal("PRIVMSG #chan :MiniShark: " + announcement, Next());
    }

    [Fact]
    public void OnlyAViewersConfiguredCommandIsAnswered()
    {
        // The bot's own !hi and the unknown !nope must get no reply; had either been answered, its
        // line would come before goodbye.
        Send(":shark!shark@shark.tmi.twitch.tv PRIVMSG #chan :!hi");
        Send(":viewer!viewer@viewer.tmi.twitch.tv PRIVMSG #chan :!nope");
        Send(":viewer!viewer@viewer.tmi.twitch.tv PRIVMSG #chan :!bye");
        Assert.Equal("PRIVMSG #chan :MiniShark: goodbye", Next());
    }

    [Fact]
    public void AMessageStartingWithЙIsTranslatedAndAFailedRequestIsSkipped()
    {
        // A bare й gives an empty query, which the fake fails; the next message's query привет is
        // answered with hi.
        Send(":viewer!viewer@viewer.tmi.twitch.tv PRIVMSG #chan :й");
        Send(":viewer!viewer@viewer.tmi.twitch.tv PRIVMSG #chan :йпривет");
        Assert.Equal("PRIVMSG #chan :hi", Next());
        Assert.Equal("привет", query);
    }

    [Fact]
    public void NotificationsArePosted()
    {
        // Reads raw lines, not Next, because Next would skip the notification; at most ten other
        // lines may come first.
        for (var lines = 0; reader.ReadLine() != "PRIVMSG #chan :MiniShark: notice"; lines++) Assert.True(lines < 10);
    }

    [Fact]
    public void TheBotLogsInAgainWhenTheConnectionCloses()
    {
        // Closing from the server side ends the client's reader, which raises OnError; the bot is
        // expected to connect again and repeat the same login lines.
        connection.Close();
        Accept();
        Assert.Equal(Login, new[] { Next(), Next(), Next(), Next() });
        Send(":shark!shark@shark.tmi.twitch.tv JOIN #chan");
        Send(":viewer!viewer@viewer.tmi.twitch.tv PRIVMSG #chan :йпривет");
        Assert.Equal("PRIVMSG #chan :hi", Next());
        // Up to the next notification hi must not come again, so after the reconnect one message
        // is answered once.
        for (string line; (line = reader.ReadLine()) != "PRIVMSG #chan :MiniShark: notice";) Assert.NotEqual("PRIVMSG #chan :hi", line);
    }
}
