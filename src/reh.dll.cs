/*
 * Wraps the Microsoft.Win32 registry API so callers can create, read, write, delete and test keys
 * and values under one base key chosen at construction, with the current user hive as the default.
 * Each public operation calls GetRootKey to turn the stored RegistryRoot choice into a base key,
 * then opens the given relative path beneath it and performs one action. On a normal return it
 * closes the keys it opened. Only the chosen root is kept between calls, so every call reopens its
 * path from scratch.
 */
using Microsoft.Win32;


namespace Solredex.CC.RegistryHelper
{
    public class RegistryProvider
    {


        public RegistryProvider()
            : this(RegistryRoot.CURRENT_USER)
        {
        }

        /// <summary>
        /// Set once by the constructor and only read afterwards, by GetRootKey.
        /// </summary>
        private RegistryRoot m_RootKey = RegistryRoot.CURRENT_USER;
        public RegistryProvider(RegistryRoot RootKey)
        {
            m_RootKey = RootKey;
        }

        /// <summary>
        /// Maps m_RootKey to the matching predefined base key, so callers never touch the Registry
        /// static properties directly.
        /// </summary>
        public RegistryKey GetRootKey()
        {
            RegistryKey root = null;
            switch (m_RootKey)
            {
                case RegistryRoot.CLASSES_ROOT:
                    root = Microsoft.Win32.Registry.ClassesRoot;
                    break;
                case RegistryRoot.CURRENT_USER:
                    root = Microsoft.Win32.Registry.CurrentUser;
                    break;
                case RegistryRoot.LOCAL_MACHINE:
                    root = Microsoft.Win32.Registry.LocalMachine;
                    break;
                case RegistryRoot.USERS:
                    root = Microsoft.Win32.Registry.Users;
                    break;
                case RegistryRoot.CURRENT_CONFIG:
                    root = Microsoft.Win32.Registry.CurrentConfig;
                    break;
                case RegistryRoot.PERFORMANCE_DATA:
                    root = Microsoft.Win32.Registry.PerformanceData;
                    break;
            }
            // An enum value outside the six named cases, such as one cast from an integer, matches
            // no case and leaves root null.
            return root;
        }

        /// <summary>
        /// 创建注册表项
        /// </summary>
        /// <param name="path">注册表路径</param>
        /// <param name="itemName">即将创建的注册表项的名字</param>
        public void CreateRegEditItem(string path, string itemName)
        {
            RegistryKey root = GetRootKey();
            // The path is opened writable because CreateSubKey needs write access on the parent; a
            // missing path returns null and the method then does nothing.
            RegistryKey subKey = root.OpenSubKey(path, true);
            if (subKey != null)
            {
                // CreateSubKey opens the item if it already exists, so a repeated call with the
                // same name succeeds. The returned handle is closed at once because only the key's
                // existence matters here.
                subKey.CreateSubKey(itemName).Close();
                subKey.Close();
            }
            root.Close();
        }


        /// <summary>
        /// 读出注册表某项值
        /// </summary>
        /// <param name="path">注册表路径</param>
        /// <param name="keyname">注册表项名</param>
        /// <returns>注册表项的值，如果不存在则返回null</returns>
        public string GetRegValue(string path, string keyname)
        {
            RegistryKey root = GetRootKey();
            string result = null;
            // Opened read-only because only GetValue is used inside this block.
            using (RegistryKey subKey = root.OpenSubKey(path))
            {
                // Both a missing path and a missing value name yield null. The value is read a
                // second time on the next line.
                if (subKey != null && subKey.GetValue(keyname) != null)
                {
                    // ToString turns non-string data into text, so a DWORD holding 1 comes back as
                    // "1".
                    result = subKey.GetValue(keyname).ToString();
                }
            }
            root.Close();
            return result;
        }

        /// <summary>
        /// 设置某项注册表
        /// </summary>
        /// <param name="path">注册表路径</param>
        /// <param name="keyname">注册表项名</param>
        /// <param name="keyvalue">注册表项的值</param>
        public void SetRegValue(string path, string keyname, string keyvalue)
        {
            RegistryKey root = GetRootKey();
            // Write access is needed for SetValue; a missing path returns null, and the value is
            // then silently not written.
            RegistryKey subKey = root.OpenSubKey(path, true);
            if (subKey != null)
            {
                // Because the argument is a string, the value is stored as a plain string type,
                // and any existing value under that name is replaced.
                subKey.SetValue(keyname, keyvalue);
                subKey.Close();
            }
            root.Close();
        }

        /// <summary>
        /// 删除注册表子项
        /// </summary>
        /// <param name="path">注册表路径</param>
        public void DelRegSubKey(string path)
        {
            RegistryKey root = GetRootKey();
            // DeleteSubKey throws if the key has child keys, so nested keys need DelRegSubKeyTree
            // instead.
            root.DeleteSubKey(path);
            root.Close();
        }

        /// <summary>
        /// 删除注册表子项及其所有子项
        /// </summary>
        /// <param name="path">path</param>
        public void DelRegSubKeyTree(string path)
        {
            RegistryKey root = GetRootKey();
            // Removes the key together with everything beneath it, at any depth.
            root.DeleteSubKeyTree(path);
            root.Close();
        }

        /// <summary>
        /// 清空该子项中的所有注册表值
        /// </summary>
        /// <param name="path">注册表路径</param>
        public void ClearRegistryItem(string path)
        {
            RegistryKey root = GetRootKey();
            using (RegistryKey subKey = root.OpenSubKey(path, true))
            {
                // A missing path leaves subKey null, so this line throws instead of treating an
                // absent key as already empty.
                string[] keyNames = subKey.GetValueNames();
                // Only values are removed; the key itself and any child keys stay in place.
                foreach (string keyName in keyNames)
                {
                    subKey.DeleteValue(keyName);
                }
            }
            root.Close();
        }

        /// <summary>
        /// 删除某项键值
        /// </summary>
        /// <param name="path">注册表路径</param>
        /// <param name="keyName">注册表键名</param>
        public void DeleteRegistryValue(string path, string keyName)
        {
            RegistryKey root = GetRootKey();
            using (RegistryKey subKey = root.OpenSubKey(path, true))
            {
                // The key is opened writable because DeleteValue needs write access to remove the
                // named value.
                subKey.DeleteValue(keyName);
            }
            root.Close();
        }


        /// <summary>
        /// 判断注册表中是否存在某项
        /// </summary>
        /// <param name="path">注册表路径</param>
        /// <returns>true存在false不存在</returns>
        public bool IsRegeditExit(string path)
        {
            bool exists = false;
            RegistryKey root = GetRootKey();
            // Opened read-only because only the key's presence is tested here, not its contents.
            RegistryKey subKey = root.OpenSubKey(path, false);
            if (subKey == null)
            {
                exists = false;
            }
            else
            {
                exists = true;
                subKey.Close();
            }
            root.Close();
            return exists;
        }
    }

    /// <summary>
    /// 注册表中的根键
    /// </summary>
    public enum RegistryRoot
    {
        /// <summary>
        /// 包含文件类型的信息、文件类型与应用程序类型id对应的信息，以及文件类型元素
        /// </summary>
        CLASSES_ROOT,
        /// <summary>
        /// 正在登陆用户的偏好设置--颜色，背景，字体
        /// </summary>
        CURRENT_USER,
        /// <summary>
        /// 计算机系统的物理状态，比如说CPU,硬盘等-偏好-环境-系统文档
        /// </summary>
        LOCAL_MACHINE,
        /// <summary>
        /// 计算机上所有已加载用户的配置信息
        /// </summary>
        USERS,
        /// <summary>
        /// 存储用来描述计算机硬件如何配置的数据，这些数据在系统运行的时候需要。
        /// </summary>
        CURRENT_CONFIG,
        /// <summary>
        /// 包括本地计算机的性能计数器数据
        /// </summary>
        PERFORMANCE_DATA
    }

}
