/*
 * These xUnit tests check how RegistryProvider behaves against the real registry. Each test
 * instance makes a GUID-suffixed key under Software in the default root in its constructor, and
 * Dispose removes that key with its whole tree, so tests do not share a key. The tests expect
 * missing paths to be ignored on write and read back as null. Deleting an absent value, or
 * deleting a key that still has children, is expected to throw.
 */
using System;
using Solredex.CC.RegistryHelper;
using Xunit;

public class RegistryProviderTests : IDisposable
{
    private readonly RegistryProvider m_Registry = new RegistryProvider();
    /// <summary>
    /// The GUID in "N" format is 32 hex digits with no dashes, so each test instance gets its own
    /// key name.
    /// </summary>
    private readonly string m_Name = "RehTest" + Guid.NewGuid().ToString("N");
    private readonly string m_Path;

    public RegistryProviderTests()
    {
        m_Path = @"Software\" + m_Name;
        m_Registry.CreateRegEditItem("Software", m_Name);
    }

    public void Dispose()
    {
        // The check covers tests that already deleted the key themselves, as
        // DelRegSubKeyTreeDeletesKeyWithChildren does.
        if (m_Registry.IsRegeditExit(m_Path))
        {
            m_Registry.DelRegSubKeyTree(m_Path);
        }
    }

    [Fact]
    public void DefaultProviderWorksInCurrentUser()
    {
        Assert.Equal("HKEY_CURRENT_USER", m_Registry.GetRootKey().Name);
        // A provider built with an explicit CURRENT_USER root sees the key that the default
        // provider created, which shows that both use the same hive.
        Assert.True(new RegistryProvider(RegistryRoot.CURRENT_USER).IsRegeditExit(m_Path));
    }

    [Theory]
    [InlineData(RegistryRoot.CLASSES_ROOT, "HKEY_CLASSES_ROOT")]
    [InlineData(RegistryRoot.CURRENT_USER, "HKEY_CURRENT_USER")]
    [InlineData(RegistryRoot.LOCAL_MACHINE, "HKEY_LOCAL_MACHINE")]
    [InlineData(RegistryRoot.USERS, "HKEY_USERS")]
    [InlineData(RegistryRoot.CURRENT_CONFIG, "HKEY_CURRENT_CONFIG")]
    [InlineData(RegistryRoot.PERFORMANCE_DATA, "HKEY_PERFORMANCE_DATA")]
    public void EachRootWorksInItsHive(RegistryRoot root, string hive)
    {
        RegistryProvider registry = new RegistryProvider(root);
        Assert.Equal(hive, registry.GetRootKey().Name);
        // An empty parent path places the key directly under the hive root, so the calls that
        // follow pass the bare name as their path.
        registry.CreateRegEditItem("", m_Name);
        registry.SetRegValue(m_Name, "v", "in " + hive);
        Assert.Equal("in " + hive, registry.GetRegValue(m_Name, "v"));
        registry.DelRegSubKeyTree(m_Name);
        Assert.False(registry.IsRegeditExit(m_Name));
    }

    [Fact]
    public void CreateRegEditItemMakesKeyUnderExistingPath()
    {
        m_Registry.CreateRegEditItem(m_Path, "child");
        Assert.True(m_Registry.IsRegeditExit(m_Path + @"\child"));
    }

    [Fact]
    public void SetRegValueWritesStringThatGetRegValueReads()
    {
        m_Registry.SetRegValue(m_Path, "name", "value");
        Assert.Equal("value", m_Registry.GetRegValue(m_Path, "name"));
    }

    [Fact]
    public void IsRegeditExitTellsWhetherKeyExists()
    {
        Assert.True(m_Registry.IsRegeditExit(m_Path));
        Assert.False(m_Registry.IsRegeditExit(m_Path + @"\missing"));
    }

    [Fact]
    public void MissingPathsAreSilentNoOps()
    {
        string missing = m_Path + @"\missing";
        // Neither call creates the missing key, as the next assertion confirms.
        m_Registry.CreateRegEditItem(missing, "child");
        m_Registry.SetRegValue(missing, "name", "value");
        Assert.False(m_Registry.IsRegeditExit(missing));
        Assert.Null(m_Registry.GetRegValue(missing, "name"));
        Assert.Null(m_Registry.GetRegValue(m_Path, "absent"));
    }

    [Fact]
    public void DeleteRegistryValueRemovesOnlyThatValue()
    {
        m_Registry.SetRegValue(m_Path, "a", "1");
        m_Registry.SetRegValue(m_Path, "b", "2");
        m_Registry.DeleteRegistryValue(m_Path, "a");
        Assert.Null(m_Registry.GetRegValue(m_Path, "a"));
        Assert.Equal("2", m_Registry.GetRegValue(m_Path, "b"));
        // A second delete of the same value is expected to throw ArgumentException rather than be
        // ignored.
        Assert.Throws<ArgumentException>(() => m_Registry.DeleteRegistryValue(m_Path, "a"));
    }

    [Fact]
    public void ClearRegistryItemRemovesAllValuesAndKeepsKey()
    {
        m_Registry.SetRegValue(m_Path, "a", "1");
        m_Registry.SetRegValue(m_Path, "b", "2");
        m_Registry.ClearRegistryItem(m_Path);
        Assert.Null(m_Registry.GetRegValue(m_Path, "a"));
        Assert.Null(m_Registry.GetRegValue(m_Path, "b"));
        Assert.True(m_Registry.IsRegeditExit(m_Path));
    }

    [Fact]
    public void DelRegSubKeyDeletesOnlyKeyWithoutChildren()
    {
        m_Registry.CreateRegEditItem(m_Path, "child");
        // The parent still holds child, so a non-recursive delete of it is expected to throw
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => m_Registry.DelRegSubKey(m_Path));
        m_Registry.DelRegSubKey(m_Path + @"\child");
        Assert.False(m_Registry.IsRegeditExit(m_Path + @"\child"));
        Assert.True(m_Registry.IsRegeditExit(m_Path));
    }

    [Fact]
    public void DelRegSubKeyTreeDeletesKeyWithChildren()
    {
        m_Registry.CreateRegEditItem(m_Path, "child");
        m_Registry.SetRegValue(m_Path + @"\child", "a", "1");
        m_Registry.DelRegSubKeyTree(m_Path);
        Assert.False(m_Registry.IsRegeditExit(m_Path));
    }
}
