/*
 * Announces a timeout in the profile's channel using the UserTimedout template, with the username
 * as {0} and the duration as {1}.
 */
using System;
using TwitchLib.Client.Events;

namespace MiniShark_v1._0._0.actions; 

public class OnUserTimedoutAction : AbstractAction
{
    public void Handle(object sender, OnUserTimedoutArgs args)
    {
        Client.SendMessage(
		            Profile.Channel,
		            $"MiniShark: " + String.Format(Messages.UserTimedout, args.UserTimeout.Username, args.UserTimeout.TimeoutDuration)
		            );
    }
}
