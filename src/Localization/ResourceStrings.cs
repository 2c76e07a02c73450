namespace Localization
{
    /// <summary>
    /// The product's hidden UI strings. No table is shipped: every string reads as its number,
    /// "s" followed by the number, which is a valid identifier, XML name and XPath.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string GetString(int id)
        {
            return "s" + id;
        }
    }
}
