using System;
using Microsoft.Win32;

namespace SkReg
{
    /// <summary>
    /// Reads and writes string values under CURRENT_USER or LOCAL_MACHINE.
    /// </summary>
    public class RegistryKeys
    {
        RegistryKey rootKey;

        public RegistryKeys(string root)
        {
            rootKey = RegistryKey.OpenBaseKey(root == "LOCAL_MACHINE" ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, RegistryView.Default);
        }

        /// <summary>
        /// The value, or defaultValue when the key or the value is missing.
        /// </summary>
        public string GetRegVal(string keyPath, string name, string defaultValue)
        {
            using (RegistryKey key = rootKey.OpenSubKey(keyPath))
            {
                object value = key == null ? null : key.GetValue(name);
                return value == null ? defaultValue : value.ToString();
            }
        }

        public void CreateRegKey(string keyPath)
        {
            rootKey.CreateSubKey(keyPath).Close();
        }

        public void SetRegVal(string keyPath, string name, string value)
        {
            using (RegistryKey key = rootKey.CreateSubKey(keyPath))
            {
                key.SetValue(name, value);
            }
        }

        public void CloseRootKey()
        {
            rootKey.Close();
        }
    }
}
