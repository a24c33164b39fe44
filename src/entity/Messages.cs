/*
 * Format templates used by the join, ban and timeout actions.
 */
namespace MiniShark_v1._0._0.entity; 

public class Messages
{
    public string JoinChannel;
    public string UserBanned;
    public string UserTimedout;
}
