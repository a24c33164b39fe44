/*
 * Bare event arguments; OnJoinedChannelArgs holds nothing, unlike TwitchLib's, which names bot and
 * channel.
 */
using System;
using TwitchLib.Client.Models;

namespace TwitchLib.Client.Events;

public class OnLogArgs : EventArgs
{
    public string Data;
}

public class OnJoinedChannelArgs : EventArgs
{
}

public class OnMessageReceivedArgs : EventArgs
{
    public ChatMessage ChatMessage;
}

public class OnUserBannedArgs : EventArgs
{
    public UserBan UserBan;
}

public class OnUserTimedoutArgs : EventArgs
{
    public UserTimeout UserTimeout;
}

public class OnErrorEventArgs : EventArgs
{
    public Exception Exception;
}
