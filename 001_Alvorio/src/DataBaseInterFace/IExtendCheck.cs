/*
 * Declares one member that hands back a reflected MethodInfo.
 */
using System.Reflection;

namespace DataBaseInterFace
{
    public interface IExtendCheck
    {
        MethodInfo GetMethod();
    }
}
