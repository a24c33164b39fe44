/*
 * Loads the bot's JSON configuration files into entity objects with Newtonsoft.Json, one method
 * per file. Paths are relative, so they resolve against the process's working directory. Every
 * call reads and parses its file again, with no caching. A missing file makes File.ReadAllText
 * throw, and a file holding only the JSON null gives back null.
 */
using System.Collections.Generic;
using MiniShark_v1._0._0.entity;

namespace MiniShark_v1._0._0; 

using System.IO;
using Newtonsoft.Json;

public class ConfigReader
{
    public Profile ReadProfile()
    {
        var json = File.ReadAllText("json/config/profile.json");
        return JsonConvert.DeserializeObject<Profile>(json);
    }
    
    public Messages ReadMessages()
    {
        var json = File.ReadAllText("json/config/messages.json");
        return JsonConvert.DeserializeObject<Messages>(json);
    }
    
    public List<Command> ReadCommands()
    {
        var json = File.ReadAllText("json/config/commands.json");
        return JsonConvert.DeserializeObject<List<Command>>(json);
    }
    
    public Services ReadServices()
    {
        var json = File.ReadAllText("json/config/services.json");
        return JsonConvert.DeserializeObject<Services>(json);
    }
    
    /// <summary>
    /// Read by the bot at start, which posts each one on its own timer.
    /// </summary>
    public List<Notification> ReadNotifications()
    {
        var json = File.ReadAllText("json/config/notifications.json");
        return JsonConvert.DeserializeObject<List<Notification>>(json);
    }
}
