// Stands in for the platform's account interface.
namespace ZENSANIA.Explorer
{
    public interface IAccount
    {
        string LoginID { get; }
        string Name { get; }
    }
}
