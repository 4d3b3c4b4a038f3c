/*
 * Walks one key under the current user's Software key through its whole life with
 * RegistryProvider. It creates the key, writes two string values and deletes one of them. It then
 * clears the remaining values and removes the key tree, printing the key's existence or its values
 * after each step.
 */
using System;
using Solredex.CC.RegistryHelper;

class Program
{
    static void Main()
    {
        RegistryProvider registry = new RegistryProvider(RegistryRoot.CURRENT_USER);
        string path = @"Software\RegistryHelperExample";

        // The key is created from a parent path plus a child name, while every later call uses the
        // combined path held in path.
        registry.CreateRegEditItem("Software", "RegistryHelperExample");
        Console.WriteLine("created: " + registry.IsRegeditExit(path));

        registry.SetRegValue(path, "Color", "blue");
        registry.SetRegValue(path, "Size", "42");
        Print(registry, path);

        registry.DeleteRegistryValue(path, "Color");
        Console.WriteLine("after deleting Color:");
        Print(registry, path);

        registry.ClearRegistryItem(path);
        Console.WriteLine("after clearing:");
        Print(registry, path);

        registry.DelRegSubKeyTree(path);
        Console.WriteLine("after deleting the tree, exists: " + registry.IsRegeditExit(path));
    }

    static void Print(RegistryProvider registry, string path)
    {
        Console.WriteLine("  Color = " + (registry.GetRegValue(path, "Color") ?? "(none)"));
        Console.WriteLine("  Size = " + (registry.GetRegValue(path, "Size") ?? "(none)"));
    }
}
