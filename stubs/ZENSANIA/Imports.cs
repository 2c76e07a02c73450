// Stands in for platform namespaces the product only imports; one marker type each so the usings resolve.
namespace ZENSANIA.MicroKernel
{
    public static class MicroKernelNamespace { }
}

namespace ZENSANIA.Windows.Document
{
    public static class DocumentNamespace { }
}

namespace ZENSANIA.Windows.Document.Views
{
    public static class ViewsNamespace { }
}

namespace ZENSANIA.Explorer.BLL.Contracts
{
    public static class ContractsNamespace { }
}
