/*
 * Declares a getter-only string-to-string dictionary for models to expose.
 */
using System.Collections.Generic;

namespace DataBaseInterFace.Model
{
    public interface IDicData
    {
        Dictionary<string, string> DicData { get; }
    }
}
