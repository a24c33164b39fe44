/*
 * Runs the bot: Main starts one instance, then sleeps forever so the process stays up after Start
 * returns.
 */
using System.Threading;
using MiniShark_v1._0._0.entity;
using TwitchLib.Client;

namespace MiniShark_v1._0._0;

public partial class MiniSharkBot
{
    public static TwitchClient Client;
    public static Profile Profile;
    public static Messages Messages;

    public static void Main()
    {
        new MiniSharkBot().Start();
        Thread.Sleep(Timeout.Infinite);
    }
}
