/*
 * Passes each chat message not sent by the bot itself to a new CommandHandler.
 */
using MiniShark_v1._0._0.commands;
using TwitchLib.Client.Events;

namespace MiniShark_v1._0._0.actions;

public class OnMessageReceivedAction : AbstractAction
{
    public void Handle(object sender, OnMessageReceivedArgs args)
    {
        // Skipping the bot's own messages keeps its replies from triggering commands again.
        if (args.ChatMessage.Username == args.ChatMessage.BotUsername) return;

        new CommandHandler().TryExec(args.ChatMessage, args);
    }
}
