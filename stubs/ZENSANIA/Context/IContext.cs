// Stands in for the platform's application context interface (only named by callers).
namespace ZENSANIA.Context
{
    public interface IContext
    {
    }
}
