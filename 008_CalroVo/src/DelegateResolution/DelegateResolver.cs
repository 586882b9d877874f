/*
 * Fills the static fields of a type resolved from this assembly's manifest module, giving each one
 * a delegate to a method resolved from that field's own metadata token.
 */
using System;
using System.Reflection;

namespace DelegateResolution
{
	internal class DelegateResolver
	{
		internal static Module ResolvedModule;

		internal delegate void ObjectHandler(object o);
        internal static void BindDelegates(int typeToken)
    {
        Type delegateType = ResolvedModule.ResolveType(33554432 + typeToken);
        FieldInfo[] fields = delegateType.GetFields();
        foreach (FieldInfo field in fields)
        {
            // Each field maps to one method, bound as a static delegate with no target.
            MethodInfo method = (MethodInfo)ResolvedModule.ResolveMethod(field.MetadataToken + 16777216 * 6);
            field.SetValue(null, Delegate.CreateDelegate(delegateType, method));
        }
    }
    static DelegateResolver()
    {
        ResolvedModule = typeof(DelegateResolver).Assembly.ManifestModule;
    }
    }
}
