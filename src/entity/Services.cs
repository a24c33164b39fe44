/*
 * Holds service switches from config; Run prints their states and starts the translation service
 * when Translation is true.
 */
using System;
using MiniShark_v1._0._0.services;
using TwitchLib.Client;

namespace MiniShark_v1._0._0.entity; 

public class Services
{
    public bool Translation;
    public void Run(TwitchClient client, Profile profile)
    {
        Console.WriteLine($"MiniShark: Список запущенных сервисов: " +
                          $"Translation-{Translation}");
        
        // Each run adds another chat handler, so calling Run twice doubles translation replies.
        if(Translation)
            new TranslationService().Run();
    }
}
