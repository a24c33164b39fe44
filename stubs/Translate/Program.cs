// A stand-in for the translate endpoint, which these machines can't reach. It can translate nothing: to
// a request for "t" it answers a JSON array holding the text of q spelled in Latin letters. It listens on
// http://127.0.0.1:<port>/ (port from the first argument, 8080 by default).
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

const string russian = "абвгдеёжзийклмнопрстуфхцчшщъыьэюя";
string[] latin =
[
    "a", "b", "v", "g", "d", "e", "yo", "zh", "z", "i", "y", "k", "l", "m", "n", "o", "p", "r", "s", "t", "u",
    "f", "kh", "ts", "ch", "sh", "shch", "", "y", "", "e", "yu", "ya"
];
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{(args.Length > 0 ? args[0] : "8080")}/");
listener.Start();
while (true)
{
    var context = listener.GetContext();
    var text = string.Concat((context.Request.QueryString["q"] ?? "").Select(letter =>
    {
        var index = russian.IndexOf(char.ToLower(letter));
        if (index < 0) return letter.ToString();
        return char.IsUpper(letter) ? latin[index].ToUpper() : latin[index];
    }));
    using var response = context.Response;
    response.OutputStream.Write(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new[] { text })));
}
