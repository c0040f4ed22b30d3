using System;
using Microsoft.Win32;

namespace Utility
{
    /// <summary>
    /// Reads values of the registry; errors are captured in the Util it is given.
    /// </summary>
    public class ExRegistry
    {
        private readonly Util m_oUtil;

        public ExRegistry(Util oUtil)
        {
            m_oUtil = oUtil;
        }

        /// <summary>
        /// Reads a value under HKEY_LOCAL_MACHINE; false when the key or the value is absent.
        /// </summary>
        public bool GetHKLMValueString(string sPath, string sName, out string sValue)
        {
            sValue = null;
            try
            {
                using (RegistryKey oKey = Registry.LocalMachine.OpenSubKey(sPath.TrimEnd('\\')))
                {
                    object oValue = oKey == null ? null : oKey.GetValue(sName);
                    if (oValue == null) return false;
                    sValue = oValue.ToString();
                }
            }
            catch (Exception e)
            {
                if (m_oUtil != null) m_oUtil.CaptureException(e);
                return false;
            }
            return true;
        }
    }
}
