// Test helper: writes the game's binary tables (the .bytes files its table loaders read first) from text sources.
// Each file Data/<path>/<Table>.json is a JSON array of rows, each an object of the table's field values by field
// name (fields left out are 0 or empty). It is written to src/Resources/<path>/<Table>.bytes in the layout that the
// table's LoadFromBinanry reads (the field order is taken from that method in src/Table/<Table>.cs), then read back
// with LoadFromBinanry and compared. A table under Data/Localization/TableBin_<n>/ is written, from the same data,
// to the file that its LoadBinFromResources reads for each language the game offers: TableBin/<Table>.bytes for the
// region its condition names, Localization/TableBin_<region>/<Table>.bytes for the others.
//   dotnet run --project tests/TableWriter
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

public static class Program
{
    public static int Main(string[] args)
    {
        string root = FindRoot();
        string data = Path.Combine(root, "tests", "TableWriter", "Data");
        int failures = 0;
        foreach (string source in Directory.GetFiles(data, "*.json", SearchOption.AllDirectories))
        {
            string relative = Path.GetRelativePath(data, source);
            string table = Path.GetFileNameWithoutExtension(source);
            try
            {
                List<string> outputs = Regex.IsMatch(Path.GetDirectoryName(relative).Replace('\\', '/'), @"^Localization/TableBin_\d+$")
                    ? Languages(root, table)
                    : new List<string> { Path.ChangeExtension(relative, ".bytes") };
                foreach (string output in outputs)
                {
                    Write(root, table, File.ReadAllText(source), Path.Combine(root, "src", "Resources", output));
                    Console.WriteLine("wrote src/Resources/" + output);
                }
            }
            catch (Exception e)
            {
                failures++;
                Console.WriteLine("FAILED " + relative + ": " + e.Message);
            }
        }
        return failures == 0 ? 0 : 1;
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj")))
            dir = Path.GetDirectoryName(dir);
        if (dir == null)
            throw new InvalidOperationException("run from inside the repository");
        return dir;
    }

    static void Write(string root, string table, string json, string output)
    {
        Type type = typeof(Table.Tank).Assembly.GetType("Table." + table, true);
        List<KeyValuePair<FieldInfo, string>> layout = Layout(root, table, type);
        JsonElement[] rows = JsonSerializer.Deserialize<JsonElement[]>(json, new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });

        MemoryStream ms = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(ms, new UTF8Encoding(false));
        writer.Write(0);
        writer.Write(rows.Length);
        foreach (JsonElement row in rows)
        {
            foreach (JsonProperty p in row.EnumerateObject())
            {
                if (!layout.Exists(f => f.Key.Name == p.Name))
                    throw new InvalidOperationException("the table reads no field " + p.Name);
            }
            foreach (KeyValuePair<FieldInfo, string> f in layout)
            {
                JsonElement value;
                WriteValue(writer, f.Value, row.TryGetProperty(f.Key.Name, out value) ? value : default(JsonElement));
            }
        }
        writer.Flush();
        byte[] bytes = ms.ToArray();

        IDictionary loaded = (IDictionary)type.GetField("_datas", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        loaded.Clear();
        type.GetMethod("LoadFromBinanry", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { bytes });
        if (loaded.Count != rows.Length)
            throw new InvalidOperationException("read back " + loaded.Count + " rows of " + rows.Length);
        loaded.Clear();
        Directory.CreateDirectory(Path.GetDirectoryName(output));
        File.WriteAllBytes(output, bytes);
    }

    /// <summary>
    /// The languages the game offers (SysEnv.InitLanguage and the settings screen, UIBattleSetting), by region.
    /// </summary>
    static readonly int[] Regions = { 1, 6, 10, 22, 30, 41 };

    /// <summary>
    /// The files LoadBinFromResources in src/Table/<Table>.cs reads for each language: its base file
    /// for the region that its "SysEnv.region == ..." names (a number or a constant), its region's folder else.
    /// </summary>
    static List<string> Languages(string root, string table)
    {
        string source = File.ReadAllText(Path.Combine(root, "src", "Table", table + ".cs"));
        int start = source.IndexOf("void LoadBinFromResources(", StringComparison.Ordinal);
        int end = source.IndexOf("public static", start, StringComparison.Ordinal);
        string body = source.Substring(start, (end < 0 ? source.Length : end) - start);
        Match m = Regex.Match(body, @"SysEnv\.region\s*==\s*(?:\(int\))?\s*([\w.]+)\s*\)");
        if (!m.Success || !body.Contains("\"TableBin/") || !body.Contains("\"Localization/TableBin_\""))
            throw new InvalidOperationException("no language folders found in LoadBinFromResources");
        int baseRegion = Constant(table, m.Groups[1].Value);
        List<string> files = new List<string>();
        foreach (int region in Regions)
            files.Add((region == baseRegion ? "TableBin" : "Localization/TableBin_" + region) + "/" + table + ".bytes");
        return files;
    }

    /// <summary>
    /// A number, or a constant of the game (Type.Name, Outer.Inner.Name, or a Name of the table's class).
    /// </summary>
    static int Constant(string table, string name)
    {
        int value;
        if (int.TryParse(name, out value))
            return value;
        Assembly game = typeof(Table.Tank).Assembly;
        int dot = name.LastIndexOf('.');
        Type type = dot < 0 ? game.GetType("Table." + table, true) : null;
        for (string owner = dot < 0 ? null : name.Substring(0, dot); type == null; )
        {
            type = game.GetType(owner) ?? game.GetType("Table." + owner);
            int inner = owner.LastIndexOf('.');
            if (type == null && inner < 0)
                throw new InvalidOperationException("no type " + name.Substring(0, dot));
            if (type == null)
                owner = owner.Substring(0, inner) + "+" + owner.Substring(inner + 1);
        }
        FieldInfo field = type.GetField(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
        if (field == null)
            throw new InvalidOperationException("no constant " + name);
        return Convert.ToInt32(field.GetValue(null));
    }

    /// <summary>
    /// The fields LoadFromBinanry assigns, in order, with the BinaryReader method that reads each.
    /// </summary>
    static List<KeyValuePair<FieldInfo, string>> Layout(string root, string table, Type type)
    {
        string source = File.ReadAllText(Path.Combine(root, "src", "Table", table + ".cs"));
        Match method = Regex.Match(source, @"LoadFromBinanry\s*\(\s*byte\[\]");
        int start = method.Success ? method.Index : -1;
        int end = source.IndexOf(".Close", start, StringComparison.Ordinal);
        List<KeyValuePair<FieldInfo, string>> layout = new List<KeyValuePair<FieldInfo, string>>();
        foreach (Match m in Regex.Matches(source.Substring(start, end - start), @"\w+\.(\w+)\s*=\s*\w+\s*\.\s*(Read\w+)\s*\(\s*\)"))
        {
            FieldInfo f = type.GetField(m.Groups[1].Value, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (f == null)
                throw new InvalidOperationException("no field " + m.Groups[1].Value);
            layout.Add(new KeyValuePair<FieldInfo, string>(f, m.Groups[2].Value));
        }
        if (layout.Count == 0)
            throw new InvalidOperationException("no fields found in LoadFromBinanry");
        return layout;
    }

    static void WriteValue(BinaryWriter w, string read, JsonElement v)
    {
        bool none = v.ValueKind == JsonValueKind.Undefined;
        switch (read)
        {
            case "ReadUInt32": w.Write(none ? 0u : v.GetUInt32()); break;
            case "ReadInt32": w.Write(none ? 0 : v.GetInt32()); break;
            case "ReadUInt16": w.Write(none ? (ushort)0 : v.GetUInt16()); break;
            case "ReadInt16": w.Write(none ? (short)0 : v.GetInt16()); break;
            case "ReadByte": w.Write(none ? (byte)0 : v.GetByte()); break;
            case "ReadBoolean": w.Write(!none && v.GetBoolean()); break;
            case "ReadSingle": w.Write(none ? 0f : v.GetSingle()); break;
            case "ReadString": w.Write(none ? string.Empty : v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText()); break;
            default: throw new InvalidOperationException("cannot write " + read);
        }
    }
}
