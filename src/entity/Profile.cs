/*
 * Bot and Token form the login credentials; Channel is joined and posted to.
 */
namespace MiniShark_v1._0._0.entity; 

public class Profile
{
    public string Channel;
    public string Bot;
    public string Token;
}
