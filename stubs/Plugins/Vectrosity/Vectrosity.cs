// Stand-in for the Vectrosity plug-in: src only imports its namespace.
namespace Vectrosity
{
    internal class VectrosityNamespace
    {
    }
}
