// The project imports these framework namespaces without using a type from them; each needs one
// type to exist.

namespace TelriNia.Framework.AppBlock
{
    internal static class NamespaceDoc
    {
    }
}

namespace TelriNia.Framework.Data
{
    internal static class NamespaceDoc
    {
    }
}

namespace TelriNia.Framework.Data.Ole
{
    internal static class NamespaceDoc
    {
    }
}
