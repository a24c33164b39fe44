// A stand-in for Twitch's chat server, which these machines can't reach, so that the bot can be started
// and used here: it listens on 127.0.0.1 (port from the first argument, 6667 by default) and answers the
// few IRC lines that the bot sends. Its console is the channel's other users: a line "name: text" chats,
// "/ban name" and "/timeout name seconds" moderate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

var channels = new Dictionary<StreamWriter, string>();
var listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 6667);
listener.Start();
new Thread(() =>
{
    while (true)
    {
        var client = listener.AcceptTcpClient();
        new Thread(() => Serve(client)).Start();
    }
}).Start();

string typed;
while ((typed = Console.ReadLine()) != null)
{
    var words = typed.Split(' ');
    var chat = typed.Split(": ", 2);
    lock (channels)
        foreach (var (writer, channel) in channels)
            writer.WriteLine(words[0] switch
            {
                "/ban" => $":tmi.twitch.tv CLEARCHAT #{channel} :{words[1]}",
                "/timeout" => $"@ban-duration={words[2]} :tmi.twitch.tv CLEARCHAT #{channel} :{words[1]}",
                _ => $":{chat[0]}!{chat[0]}@{chat[0]}.tmi.twitch.tv PRIVMSG #{channel} :{chat[^1]}"
            });
}

void Serve(TcpClient client)
{
    var reader = new StreamReader(client.GetStream());
    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
    var nick = "";
    try
    {
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            var words = line.Split(' ', 3);
            lock (channels)
                switch (words[0])
                {
                    case "NICK":
                        nick = words[1];
                        break;
                    case "JOIN":
                        channels[writer] = words[1][1..];
                        writer.WriteLine($":{nick}!{nick}@{nick}.tmi.twitch.tv JOIN {words[1]}");
                        Console.WriteLine($"{nick} joined {words[1]}");
                        break;
                    case "PING":
                        writer.WriteLine("PONG " + words[1]);
                        break;
                    case "PRIVMSG":
                        Console.WriteLine($"{nick}: {words[2][1..]}");
                        break;
                }
        }
    }
    catch (IOException)
    {
    }
    lock (channels) channels.Remove(writer);
}
