/*
 * Gives each action the shared client, profile and messages, read from MiniSharkBot once when the
 * action is constructed.
 */
using MiniShark_v1._0._0.entity;
using TwitchLib.Client;

namespace MiniShark_v1._0._0.actions;

public abstract class AbstractAction
{
    protected readonly TwitchClient Client = MiniSharkBot.Client;
    protected readonly Profile Profile = MiniSharkBot.Profile;
    protected readonly Messages Messages = MiniSharkBot.Messages;
    
}
