// Stand-in for the maker's com.seltenex.RabbitMQ.Common package, which no registry serves: called members only.
namespace com.seltenex.RabbitMQ.Common.Interfaces
{
    /// <summary>
    /// A consumer bound to an exchange by topic; the message bus hands it each event received on its queue.
    /// </summary>
    public interface IRMQListener
    {
        string TargetExchangeName { get; set; }
        string LocalQueueName { get; set; }
        string Topic { get; set; }
        Task<bool> OnMessageReceived(string EventName, string payload);
    }
}
