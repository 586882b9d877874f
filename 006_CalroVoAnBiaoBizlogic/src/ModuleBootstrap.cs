/*
 * Runs one setup call before this class is first used.
 */
using System.Diagnostics.CodeAnalysis;
internal class ModuleBootstrap
{
    static ModuleBootstrap()
    {
        BNBis9sXfGxaLRDT2k.eDkGI82jRQl3PAmJE5.pxM1xMn75F();
    }
}
