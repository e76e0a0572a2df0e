// Stand-in for PureMVC's Proxy (PureMVC.Patterns.Proxy): a named holder of data, registered with the
// facade under ProxyName and told of it through OnRegister/OnRemove.
namespace PureMVC.Patterns
{
    public class Proxy : Notifier
    {
        public const string NAME = "Proxy";

        public Proxy(string proxyName) : this(proxyName, null)
        {
        }

        public Proxy(string proxyName, object data)
        {
            ProxyName = proxyName ?? NAME;
            Data = data;
        }

        public string ProxyName { get; private set; }

        public object Data { get; set; }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
