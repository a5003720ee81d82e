using System;
using Microsoft.Win32;
using System.Linq;

namespace CME
{
    /// <summary>
    /// Same helpers as registryIOLM, but rooted at HKEY_CLASSES_ROOT.
    /// </summary>
    class registryIO
    {

        public static RegistryKey registry_key_writer(string registryPath)
        {

            try
            {
                // Failure returns null instead of throwing.
                return Registry.ClassesRoot.CreateSubKey(registryPath);
            }

            catch (UnauthorizedAccessException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            
        }

        /// <summary> 
        /// Write a value to registry
        /// </summary>
        /// <param name="registryPath">path where you want to write the key part of registry</param>
        /// <param name="value">value you want to be written to registry</param>
        /// <param name="valueToSet">It states under what value name you would like to write value under path, if you leave this null it writes under Default name which is blank.</param>
        public static void registry_value_writer(string registryPath, string value, string valueToSet = null)
        {

            using (RegistryKey registryKey = Registry.ClassesRoot.CreateSubKey(registryPath))
                registryKey.SetValue(valueToSet, value);
        }
        /// <summary>
        /// Reads value of specific name from its specified registry
        /// </summary>
        /// <param name="registryPath">path in which that specific name:value pair exist. You must specify subkey path</param>
        /// <param name="valueToRead">name of value you want to read from specified registry path.for default value leave it empty.</param>
        /// <returns>value you want to read from specfied registry value</returns>
        public static object read_registry_value(string registryPath, string valueToRead = "")
        {
            if (registry_value_exist(registryPath, valueToRead))
            {
                try
                {
                    RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(registryPath);
                    object registryValue = registryKey.GetValue(valueToRead);
                    registryKey.Close();
                    return registryValue;

                }
                catch
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Give all values that resides under specified registry path or key.
        /// </summary>
        /// <param name="registryPath">path in whuch you want to read values</param>
        public static string[] get_values(string registryPath)
        {
            string[] values = new string[0];
            if (registry_exist_check(registryPath))
            {
                try
                {
                    using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(registryPath))
                        values = registryKey.GetValueNames();
                    return values;

                }
                catch
                {
                    return values;
                }


            }
            else
            {
                return values;
            }

        }
        /// <summary>
        /// Helper method for getting subkeys of a specific registry path
        /// </summary>
        /// <param name="registryPath">path in which you want to see all subkeys</param>
        public static string[] get_subkeys(string registryPath)
        {
            if (registry_exist_check(registryPath))
            {
                // A missing key gives null rather than an empty array.
                using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(registryPath))
                {
                    return registryKey.GetSubKeyNames();
                }
            }
            else
            {
                return null;
            }


        }

        /// <summary>
        /// Check if registry exist or not
        /// </summary>
        /// <param name="registryPath">The path you want to check existense of</param>
        public static bool registry_exist_check(string registryPath)
        {
            // The opened key is used only to test whether the key exists, so it is closed at once.
            RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(registryPath);
            if (registryKey != null)
            {
                registryKey.Close();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// check if a value with specified registry path and name exist
        /// </summary>
        /// <param name="registryPath">path in which registkry value resides</param>
        /// <param name="valueToCheck">value of name you want to check existense of</param>
        public static bool registry_value_exist(string registryPath, string valueToCheck)
        {
            if (get_values(registryPath).Contains(valueToCheck))
            {
                return true;
            }

            else
            {
                return false;
            }

        }
        /// <summary>
        /// Count of subkeys under a specified registry path
        /// </summary>
        /// <param name="registryPath">Path you want to check subkey count of</param>
        public static int subkey_count(string registryPath)
        {
            int subkeyCount = 0;
            if (registry_exist_check(registryPath))
            {
                try
                {
                    using (RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(registryPath))
                        subkeyCount = registryKey.SubKeyCount;
                    return subkeyCount;
                }
                catch
                {
                    return subkeyCount;
                }

            }
            else
            {
                return subkeyCount;
            }

        }

        /// <summary>
        /// Method for deleting a key or subkey with their values
        /// </summary>
        /// <param name="registryPath">the path of subkey or key that you want to delete</param>
        public static bool registry_key_delete(string registryPath)
        {
            if (registry_exist_check(registryPath))
            {
                Registry.ClassesRoot.DeleteSubKeyTree(registryPath);
                return true;
            }
            else
            {
                return false;
            }

        }
        
    }
}
