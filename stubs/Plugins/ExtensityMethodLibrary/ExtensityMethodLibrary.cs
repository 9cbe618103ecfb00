// Stand-in for the Extensity Method Library plug-in: src only imports its namespace.
namespace ExtensityMethodLibrary
{
    internal static class Namespace { }
}
