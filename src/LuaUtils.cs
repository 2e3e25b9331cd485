/*
 * Turns a dotted module name into a resource path: a trailing ".lua", matched without regard to
 * case, is removed and the remaining dots become slashes. LoadLuaBytes reads "Lua/<path>.bytes"
 * through ResManager, and LoadLua reads "Lua/<path>.lua" from the file system.
 */
using UnityEngine;
using LuaInterface;

public class LuaUtils
{
    public static byte[] LoadLuaBytes(string fileName)
    {
        // A null or empty name throws. A valid name is added to the file list before the load.
        if (!string.IsNullOrEmpty(fileName))
            LuaScriptMgr.Instance.fileList.Add(fileName);
        else
            throw new System.NullReferenceException("fileName is null");

        string lower = fileName.ToLower();

        if (lower.EndsWith(".lua"))
        {
            int pos = fileName.LastIndexOf('.');

            fileName = fileName.Substring(0, pos);
        }

        // For example, "ui.Shop.lua" loses ".lua" and becomes "ui/Shop", which loads
        // "Lua/ui/Shop.bytes".
        fileName = fileName.Replace('.', '/');

        var file = ResManager.Load2("Lua/" + fileName + ".bytes") as TextAsset;
        return file.bytes;
    }

    public static string LoadLua(string fileName)
    {
        string rawName = fileName;

        string lower = rawName.ToLower();

        if (lower.EndsWith(".lua"))
        {
            int pos = rawName.LastIndexOf('.');

            rawName = rawName.Substring(0, pos);
        }

        rawName = rawName.Replace('.', '/');

        return FileUtils.LoadStringFromFileSystem("Lua/" + rawName + ".lua");
    }
}
