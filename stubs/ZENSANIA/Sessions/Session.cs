// Stands in for the platform's session: the logged-in client (an IAccount) and the resource accessor.
using ZENSANIA.Explorer;

namespace ZENSANIA.Sessions
{
    public interface ISession
    {
        /// <summary>The logged-in account (an IAccount).</summary>
        object Client { get; }
    }

    public class Session : ISession
    {
        public Session(IAccount client)
        {
            Client = client;
        }

        public object Client { get; private set; }
    }

    /// <summary>The platform's resource set, as handed out by ResourceManager.Resource.</summary>
    public interface IResource
    {
    }

    public static class ResourceManager
    {
        /// <summary>The resource set the host installs; null when none.</summary>
        public static object Resource { get; set; }
    }
}
