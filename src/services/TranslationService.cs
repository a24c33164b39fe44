/*
 * Subscribes to the shared client's chat messages. For messages from others that start with a
 * marker letter, it sends the rest of the text to a translation endpoint and posts the first
 * string of the JSON reply back to the same channel.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using TwitchLib.Client;
using TwitchLib.Client.Events;

namespace MiniShark_v1._0._0.services;

public class TranslationService : ServiceInterface
{
    public void Run()
    {
        // One HttpClient is shared by every translation this handler makes.
        var httpClient = new HttpClient();
        MiniSharkBot.Client.OnMessageReceived += async (sender, args) =>
        {
            // Any failure in the request or parsing is caught and ignored, so nothing is posted
            // for that message.
            try
            {
                if (args.ChatMessage.Username != args.ChatMessage.BotUsername &&
                    args.ChatMessage.Message.StartsWith("й"))
                {
                    // The base address comes from the TRANSLATE_API variable when set, otherwise
                    // from the built-in default. sl=ru and tl=en fix the direction to
                    // Russian-to-English, and Substring(1) drops the marker letter before
                    // escaping.
                    var response = await httpClient.GetAsync((Environment.GetEnvironmentVariable("TRANSLATE_API") ?? "https://translate.googleapis.com/translate_a/") +
                                                             $"t?client=gtx&sl=ru&tl=en&dt=t&q={Uri.EscapeDataString(args.ChatMessage.Message.Substring(1))}");
                    // The answer is a JSON array whose first string is the translated text.
                    MiniSharkBot.Client.SendMessage(args.ChatMessage.Channel, JsonConvert.DeserializeObject<string[]>(await response.Content.ReadAsStringAsync())[0]);
                }
            }
            catch(Exception)
            {
                
            }
        };
    }
}
