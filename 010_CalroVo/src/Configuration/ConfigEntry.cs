/*
 * Pairs a label with an options value. The constructor keeps the label only when IsEnabled returns
 * true, which it always does here, and first calls ResetShared. Otherwise it stores a null label.
 */
namespace Configuration
{
    using System.Runtime.CompilerServices;

    internal struct ConfigEntry
    {
        public string Label;

        public b.ConfigOptions Options;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigEntry(string label, b.ConfigOptions options)
        {
            // Because IsEnabled returns a constant true, the else branch that nulls the label is
            // not reached.
            if (IsEnabled())
            {
                ResetShared();
                Label = label;
            }
            else
            {
                Label = null;
            }

            Options = options;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResetShared()
        {
            Bootstrapper.ao.TGfyW0EzNaKoB();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEnabled()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasPending()
        {
            // Always reports false.
            return false;
        }
    }
}
