using System.Collections;

namespace Utility
{
    /// <summary>
    /// A table keyed by file path, as ZipUtil.ZipFiles walks it.
    /// </summary>
    public class HashtableEx : Hashtable
    {
    }
}
