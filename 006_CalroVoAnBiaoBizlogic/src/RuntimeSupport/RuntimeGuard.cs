/*
 * Runs two setup calls on another class once, the first time this class is touched.
 * EnsureInitialized repeats the second call, and each new instance runs it again through the
 * constructor. The class shares a static instance slot, which GetInstance casts on read.
 */
using System;
using System.Runtime.CompilerServices;

namespace RuntimeSupport
{
    internal class RuntimeGuard
    {
        private static bool initialized;

        internal static Object instance;

        /// <summary>
        /// The empty body is intended: a call still makes the static constructor run first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Noop()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RuntimeGuard()
        {
            EnsureInitialized();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RuntimeGuard()
        {
            // These two calls run in this fixed order, and only once per type initialization.
            BNBis9sXfGxaLRDT2k.eDkGI82jRQl3PAmJE5.pxM1xMn75F();
            BNBis9sXfGxaLRDT2k.eDkGI82jRQl3PAmJE5.OHF1RScywi();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureInitialized()
        {
            BNBis9sXfGxaLRDT2k.eDkGI82jRQl3PAmJE5.OHF1RScywi();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasNoInstance()
        {
            return instance == null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeGuard GetInstance()
        {
            return (RuntimeGuard)instance;
        }
    }
}
