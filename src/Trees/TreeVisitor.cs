/*
 * Declares a callback taking one node's data, visible only inside this assembly.
 */
namespace Trees
{
    internal delegate void TreeVisitor<T>(T nodeData);
}
