namespace Localization
{
    /// <summary>
    /// The product's hidden UI strings. No table is shipped: every string reads as its number,
    /// "s" followed by the number, which is a valid identifier, XML name and XPath.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string rMt7aO7dMR(int id)
        {
            return "s" + id;
        }

        internal static string GetString(int id)
        {
            return rMt7aO7dMR(id);
        }
    }
}
