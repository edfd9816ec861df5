// Stands in for the maker's Engine.SMTP: a task's mode.
namespace Engine.SMTP
{
    public enum TaskSendingMode
    {
        Direct,
        ProxyChain
    }
}
