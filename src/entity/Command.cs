/*
 * A command the handler matches against the whole chat text, posting Message in reply.
 */
namespace MiniShark_v1._0._0.entity; 

public class Command
{
    public string Сommand;
    public string Message;
}
