namespace MiniShark_v1._0._0.entity;

/// <summary>
/// Readonly fields, so Newtonsoft can fill them only through its private member handling.
/// </summary>
public class Notification
{
    public readonly string Message;
    public readonly int Timeout;
}
