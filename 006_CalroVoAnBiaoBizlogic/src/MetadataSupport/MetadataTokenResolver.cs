/*
 * Resolves metadata tokens to runtime type and field handles within one module: the first module
 * of the assembly that declares this class. The static constructor caches that module's handle
 * before any static member runs, so each lookup reads the same module's metadata. HasNoInstance
 * and GetInstance share a static instance slot, and GetInstance casts it on every read.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime;

namespace MetadataSupport
{
    internal class MetadataTokenResolver
    {
        internal static ModuleHandle moduleHandle;

        internal static Object instance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            // The token is looked up only in the cached module, so a token taken from another
            // module's metadata does not resolve to that module's type.
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTokenResolver()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static MetadataTokenResolver()
        {
            // GetModules()[0] is the first module that the runtime reports for the assembly. For a
            // single-module assembly, that is its only module.
            moduleHandle = GetModuleHandle(TypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly.GetModules()[0]);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasNoInstance()
        {
            return instance == null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MetadataTokenResolver GetInstance()
        {
            // A null slot yields null. A slot that holds another type makes the cast throw
            // InvalidCastException.
            return (MetadataTokenResolver)instance;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type TypeFromHandle(RuntimeTypeHandle handle)
        {
            return System.Type.GetTypeFromHandle(handle);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ModuleHandle GetModuleHandle(object module)
        {
            return ((Module)module).ModuleHandle;
        }
    }
}
