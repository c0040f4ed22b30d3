using System.Collections.Generic;

namespace Utility
{
    /// <summary>
    /// The error strings that Util captures.
    /// </summary>
    public sealed class ErrorCollection : List<string>
    {
    }
}
