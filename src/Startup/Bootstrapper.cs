namespace Startup
{
    internal static class Bootstrapper
    {
        // The protector's start hook: nothing to do here.
        internal static void LtthT7AzZOmBo()
        {
        }
    }
}
