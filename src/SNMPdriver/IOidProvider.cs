/*
 * Supplies a single integer through Get, taking no input.
 */
namespace SNMPdriver
{
    public interface IOidProvider
    {
        int Get();
    }
}
