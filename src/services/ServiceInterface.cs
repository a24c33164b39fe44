/*
 * Contract for a service started by a single parameterless Run call.
 */
using TwitchLib.Client;

namespace MiniShark_v1._0._0.services;

public interface ServiceInterface
{
    void Run();
}
