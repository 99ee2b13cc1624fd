// Stand-in for StrangeIoC's framework.api (IBinder, IBinding) and the namespaces src only imports.
namespace strange.framework.api
{
    public interface IBinder
    {
    }

    public interface IBinding
    {
    }
}

namespace strange.extensions.pool.api
{
    // src only imports this namespace.
    internal class PoolNamespace
    {
    }
}
