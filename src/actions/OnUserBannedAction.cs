/*
 * Announces a ban in the profile's channel using the UserBanned template, with the banned username
 * as {0}.
 */
using System;
using MiniShark_v1._0._0.entity;
using TwitchLib.Client;
using TwitchLib.Client.Events;

namespace MiniShark_v1._0._0.actions;

public class OnUserBannedAction : AbstractAction
{
    public void Handle(object sender, OnUserBannedArgs args)
    {
        Client.SendMessage(
            Profile.Channel,
            $"MiniShark: " + String.Format(Messages.UserBanned, args.UserBan.Username)
            );
    }
}
