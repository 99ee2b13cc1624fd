// Stand-in for third-party namespaces that src only imports (UTools.Plugins, workspace.data.local).
namespace UTools.Plugins
{
    internal class UToolsNamespace
    {
    }
}

namespace workspace.data.local
{
    internal class LocalDataNamespace
    {
    }
}
