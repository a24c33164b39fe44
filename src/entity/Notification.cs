namespace MiniShark_v1._0._0.entity;

/// <summary>
/// Message is posted to the profile's channel every Timeout seconds while the bot runs.
/// </summary>
public class Notification
{
    public string Message;
    public int Timeout;
}
