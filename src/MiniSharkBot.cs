/*
 * Starts the bot. It reads the profile, messages and notifications from config and builds a
 * TwitchLib client for the profile's channel. It then publishes the client, profile and messages
 * on MiniSharkBot's shared members, wires the event handlers and connects. Last, it launches one
 * background posting loop per notification, and Start returns without waiting on those loops.
 */
using System;
using System.Threading.Tasks;
using MiniShark_v1._0._0.actions;
using MiniShark_v1._0._0.commands;
using MiniShark_v1._0._0.entity;
using MiniShark_v1._0._0.services;
using TwitchLib.Client;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;

namespace MiniShark_v1._0._0; 

public partial class MiniSharkBot
{
    public void Start()
    {
        Console.WriteLine("MiniShark: Bot started");
        
        var reader = new ConfigReader();
        var profile = reader.ReadProfile();
        var messagesFromConfig = reader.ReadMessages();
        reader.ReadCommands();
        var notificationsFromConfig = reader.ReadNotifications();
        reader.ReadServices();

        ConnectionCredentials credentials = new ConnectionCredentials(profile.Bot, profile.Token);
        var client = new TwitchClient();
        client.Initialize(credentials, profile.Channel);

        // These must be set before the actions below are created, because AbstractAction reads
        // them in its field initializers; an action created earlier would capture whatever these
        // held before.
        Client = client;
        Profile = profile;
        Messages = messagesFromConfig;
        
        var onJoinedChannel = new OnJoinedChannelAction();
        var onMessageReceived = new OnMessageReceivedAction();
        var onUserBanned = new OnUserBannedAction();
        var onUserTimeout = new OnUserTimedoutAction();
        var onLog = new OnLogAction();

        client.OnLog += onLog.Handle;
        client.OnJoinedChannel += onJoinedChannel.Handle;
        client.OnMessageReceived += onMessageReceived.Handle;
        client.OnUserBanned += onUserBanned.Handle;
        client.OnUserTimedout += onUserTimeout.Handle;
        client.OnConnected += (sender, e) =>
        {
            Console.WriteLine("MiniShark: Connected to twitch-chat");
        };
        // On any client error the details are printed and the shared client is asked to reconnect.
        client.OnError += async (sender, e) =>
        {
            Console.WriteLine( 
                $"MiniShark-Error: e: {e} \n" +
                $"Exception: {e.Exception} \n" +
                $"Reconnecting"
                );
            await Client.ReconnectAsync();
        };

        client.Connect();

        foreach (var notification in notificationsFromConfig)
            Task.Run(async () =>
            {
                while (true)
                {
                    // Timeout is in seconds and the wait comes before each post, so a Timeout of
                    // 300 first posts five minutes after Start and then every 300 seconds; each
                    // loop runs for the life of the process.
                    await Task.Delay(notification.Timeout * 1000);
                    client.SendMessage(profile.Channel, $"MiniShark: " + notification.Message);
                }
            });
    } 
}
