/*
 * Static shortcuts that read the current session, its client as an account, the context and the
 * resource from global singletons on every call.
 */
using ZENSANIA;
using ZENSANIA.Explorer;
using ZENSANIA.Sessions;

namespace SessionAccess
{
    internal class SessionAccessor
    {
        public static IAccount Account
        {
            get
            {
                // Yields null when the client is not an IAccount.
                return Application.Instance.Session.Client as IAccount;
            }
        }

        public static ISession GetSession()
        {
            return Application.Instance.Session;
        }

        public static ZENSANIA.Context.IContext GetContext()
        {
            return Application.Instance.Context;
        }

        public static IResource GetResource()
        {
            // Unlike the account getter, a resource that is not an IResource throws
            // InvalidCastException.
            return (IResource)ResourceManager.Resource;
        }
    }
}
