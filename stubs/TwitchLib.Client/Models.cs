/*
 * Plain data holders with far fewer members than TwitchLib's models.
 */
namespace TwitchLib.Client.Models;

public class ConnectionCredentials
{
    public readonly string TwitchUsername;
    public readonly string TwitchOAuth;

    public ConnectionCredentials(string twitchUsername, string twitchOAuth)
    {
        TwitchUsername = twitchUsername;
        TwitchOAuth = twitchOAuth;
    }
}

public class ChatMessage
{
    public string Username;
    public string BotUsername;
    public string Channel;
    public string Message;
}

public class UserBan
{
    public string Username;
}

public class UserTimeout
{
    public string Username;
    /// <summary>
    /// In seconds.
    /// </summary>
    public int TimeoutDuration;
}
