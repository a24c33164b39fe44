using System;
using MiniShark_v1._0._0.entity;
using MiniShark_v1._0._0.services;
using TwitchLib.Client;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;

namespace MiniShark_v1._0._0.actions;

public class OnJoinedChannelAction : AbstractAction
{
    public void Handle(object sender, OnJoinedChannelArgs args)
    {
        Console.WriteLine($"MiniShark: " + String.Format(Messages.JoinChannel, Profile.Bot, Profile.Channel));
        // Runs on every join, including after a reconnect, so services are started again each
        // time.
        new ConfigReader().ReadServices().Run(Client, Profile);
    }
}
