using MiniShark_v1._0._0.actions;
using TwitchLib.Client.Events;
using TwitchLib.Client.Models;

namespace MiniShark_v1._0._0.commands; 

public class CommandHandler
{
    /// <summary>
    /// Always returns false, so no command is ever matched.
    /// </summary>
    public bool TryExec(ChatMessage message, OnMessageReceivedArgs args) 
    {
       
       return false;
        
    }
    
}
