using System;
using MiniShark_v1._0._0.entity;
using MiniShark_v1._0._0.services;
using TwitchLib.Client;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;

namespace MiniShark_v1._0._0.actions;

public class OnJoinedChannelAction : AbstractAction
{
    private bool servicesStarted;

    public void Handle(object sender, OnJoinedChannelArgs args)
    {
        Console.WriteLine($"MiniShark: " + String.Format(Messages.JoinChannel, Profile.Bot, Profile.Channel));
        // Services start on the first join only; the client keeps their handlers across reconnects.
        if (!servicesStarted)
        {
            servicesStarted = true;
            new ConfigReader().ReadServices().Run(Client, Profile);
        }
    }
}
