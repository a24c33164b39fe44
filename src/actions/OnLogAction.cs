/*
 * Receives the client's log events and does nothing with them.
 */
using TwitchLib.Client;
using TwitchLib.Client.Events;

namespace MiniShark_v1._0._0.actions;

public class OnLogAction : AbstractAction
{
    public void Handle(object sender, OnLogArgs args)
    {
            
    }
}
