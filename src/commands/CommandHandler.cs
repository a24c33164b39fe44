using MiniShark_v1._0._0.actions;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;

namespace MiniShark_v1._0._0.commands; 

public class CommandHandler : AbstractAction
{
    /// <summary>
    /// Posts the Message of the command whose Сommand is the message's text, if there is one.
    /// </summary>
    public bool TryExec(ChatMessage message, OnMessageReceivedArgs args) 
    {
        foreach (var command in new ConfigReader().ReadCommands())
        {
            if (command.Сommand != message.Message) continue;
            Client.SendMessage(message.Channel, $"MiniShark: " + command.Message);
            return true;
        }
       return false;
        
    }
    
}
