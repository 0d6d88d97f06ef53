// Part of the SQL Server stand-in (see Program.cs): the tenant databases it serves, read from
// the data files beside it. A table's schema comes from the entity class of the same name in
// Cloud.Sync.Contracts (a property is a column, [Key] marks the primary key), or from the data
// file for the tables no entity describes.
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Cloud.Sync.Contracts.Interfaces;

namespace SqlServerStandIn;

public enum SqlType { TinyInt, SmallInt, Int, BigInt, Bit, Real, Float, Decimal, DateTime, Time, NVarChar, VarBinary, UniqueIdentifier }

public record Column(string Name, SqlType Type, bool IsKey);

public class Change
{
    public required object?[] Key { get; init; }
    public long Version { get; set; }
    public long? CreationVersion { get; set; }
    public bool Deleted { get; set; }
}

public class Procedure
{
    public required string Name { get; init; }
    /// <summary>"Changes" (the entity template) or "LocationStk" (the location-stock template).</summary>
    public required string Template { get; init; }
    public required string Table { get; init; }
    public bool DeleteFilter { get; init; }
    public string WhereClause { get; init; } = "";
}

public class Table
{
    public required string Name { get; init; }
    public required List<Column> Columns { get; init; }
    public List<object?[]> Rows { get; } = [];
    public bool Tracked { get; set; }
    /// <summary>Latest tracked change per primary key.</summary>
    public Dictionary<string, Change> Changes { get; } = [];

    public int Index(string column) => Columns.FindIndex(c => c.Name.Equals(column, StringComparison.OrdinalIgnoreCase));

    public IEnumerable<int> KeyIndexes => Columns.Select((c, i) => (c, i)).Where(p => p.c.IsKey).Select(p => p.i);

    /// <summary>
    /// Key parts are upper-cased, so 'a' and 'A' collide, as they do under a case-insensitive
    /// collation. However, 'a ' and 'a' stay distinct here, whereas SQL Server ignores trailing
    /// spaces when it compares key values.
    /// </summary>
    public string KeyOf(object?[] row) => string.Join("\u0001", KeyIndexes.Select(i => Value.Text(row[i]).ToUpperInvariant()));
}

public class Database
{
    public required string Name { get; init; }
    public string Type { get; init; } = "";
    public string DataFile { get; set; } = "";
    public Dictionary<string, Table> Tables { get; } = new(StringComparer.OrdinalIgnoreCase);
    public List<(string Table, string References)> ForeignKeys { get; } = [];
    public Dictionary<string, Procedure> Procedures { get; } = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>Commands listed as running in sys.dm_exec_requests.</summary>
    public List<string> Requests { get; } = [];
    public bool ChangeTracking { get; set; }
    public int RetentionDays { get; set; }
    public long Version { get; set; }
    /// <summary>Rows the registration procedure returns (master only).</summary>
    public List<Dictionary<string, object?>> Registration { get; } = [];

    public Table? Find(string name) => Tables.GetValueOrDefault(Names.Plain(name));

    public static Dictionary<string, Database> LoadAll(string folder)
    {
        var databases = new Dictionary<string, Database>(StringComparer.OrdinalIgnoreCase);
        foreach (var file in Directory.GetFiles(folder, "*.json").Order())
        {
            var db = Load(JsonDocument.Parse(File.ReadAllText(file)).RootElement);
            databases[db.Name] = db;
        }
        if (databases.TryGetValue("master", out var master))
            foreach (var db in databases.Values.Where(d => master.Files.TryGetValue(d.Name, out _)))
                db.DataFile = master.Files[db.Name];
        return databases;
    }

    private Dictionary<string, string> Files { get; } = new(StringComparer.OrdinalIgnoreCase);

    private static Database Load(JsonElement json)
    {
        var db = new Database { Name = json.GetProperty("name").GetString()!, Type = json.Str("type") };
        if (db.Type != "")
        {
            var ns = "Cloud.Sync.Contracts.Entities." + db.Type;
            foreach (var type in typeof(ICloudEntity).Assembly.GetTypes().Where(t => t.Namespace == ns && typeof(ICloudEntity).IsAssignableFrom(t)))
                db.Tables[type.Name] = FromEntity(type);
        }
        if (json.TryGetProperty("tables", out var tables))
            foreach (var t in tables.EnumerateObject())
            {
                var keys = t.Value.GetProperty("key").EnumerateArray().Select(k => k.GetString()!).ToHashSet(StringComparer.OrdinalIgnoreCase);
                db.Tables[t.Name] = new Table
                {
                    Name = t.Name,
                    Columns = t.Value.GetProperty("columns").EnumerateObject()
                        .Select(c => new Column(c.Name, Enum.Parse<SqlType>(c.Value.GetString()!, true), keys.Contains(c.Name))).ToList()
                };
            }
        if (json.TryGetProperty("rows", out var rows))
            foreach (var t in rows.EnumerateObject())
            {
                var table = db.Tables[t.Name];
                foreach (var r in t.Value.EnumerateArray())
                {
                    var row = new object?[table.Columns.Count];
                    foreach (var p in r.EnumerateObject())
                    {
                        var i = table.Index(p.Name);
                        if (i < 0) throw new InvalidDataException($"{db.Name}: {t.Name} has no column {p.Name}");
                        row[i] = Value.Convert(p.Value.ValueKind switch
                        {
                            JsonValueKind.Null => null,
                            JsonValueKind.String => p.Value.GetString(),
                            JsonValueKind.True => true,
                            JsonValueKind.False => false,
                            _ => p.Value.GetDecimal()
                        }, table.Columns[i].Type);
                    }
                    table.Rows.Add(row);
                }
            }
        if (json.TryGetProperty("foreignKeys", out var fks))
            foreach (var fk in fks.EnumerateArray())
                db.ForeignKeys.Add((fk.Str("table"), fk.Str("references")));
        if (json.TryGetProperty("requests", out var requests))
            db.Requests.AddRange(requests.EnumerateArray().Select(r => r.GetString()!));
        if (json.TryGetProperty("registration", out var registration))
            db.Registration.Add(registration.EnumerateObject().ToDictionary(p => p.Name, p => (object?)p.Value.GetString()));
        if (json.TryGetProperty("files", out var files))
            foreach (var f in files.EnumerateObject())
                db.Files[f.Name] = f.Value.GetString()!;
        return db;
    }

    private static Table FromEntity(Type type) => new()
    {
        Name = type.Name,
        Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Select(p => new Column(p.Name, TypeOf(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType), p.GetCustomAttribute<KeyAttribute>() != null))
            .ToList()
    };

    private static SqlType TypeOf(Type t) =>
        t == typeof(byte) ? SqlType.TinyInt :
        t == typeof(short) ? SqlType.SmallInt :
        t == typeof(int) ? SqlType.Int :
        t == typeof(long) ? SqlType.BigInt :
        t == typeof(bool) ? SqlType.Bit :
        t == typeof(float) ? SqlType.Real :
        t == typeof(double) ? SqlType.Float :
        t == typeof(decimal) ? SqlType.Decimal :
        t == typeof(DateTime) ? SqlType.DateTime :
        t == typeof(TimeSpan) ? SqlType.Time :
        t == typeof(byte[]) ? SqlType.VarBinary :
        t == typeof(Guid) ? SqlType.UniqueIdentifier :
        SqlType.NVarChar;
}

static class JsonExtensions
{
    public static string Str(this JsonElement e, string name) => e.TryGetProperty(name, out var v) ? v.GetString() ?? "" : "";
}

public static class Names
{
    /// <summary>Drops brackets, a schema prefix and an alias dot: [dbo].[X] and dbo.X give X.</summary>
    public static string Plain(string name)
    {
        var last = name.Split('.').Last();
        return last.Trim().TrimStart('[').TrimEnd(']');
    }
}

/// <summary>Conversions and comparisons of column values as SQL Server makes them.</summary>
public static class Value
{
    public static object? Convert(object? v, SqlType type)
    {
        if (v is null) return null;
        var inv = CultureInfo.InvariantCulture;
        // Integer types go through System.Convert, which rounds a fraction to the nearest even
        // number (2.5 gives 2, 2.7 gives 3). SQL Server instead truncates when it converts a
        // decimal to an integer type (2.7 gives 2). DateTime values also keep full tick precision,
        // rather than the 1/300-second steps of SQL Server's datetime.
        return type switch
        {
            SqlType.TinyInt => System.Convert.ToByte(Number(v)),
            SqlType.SmallInt => System.Convert.ToInt16(Number(v)),
            SqlType.Int => System.Convert.ToInt32(Number(v)),
            SqlType.BigInt => System.Convert.ToInt64(Number(v)),
            SqlType.Bit => v is bool b ? b : Number(v) != 0,
            SqlType.Real => System.Convert.ToSingle(Number(v)),
            SqlType.Float => System.Convert.ToDouble(Number(v)),
            SqlType.Decimal => Number(v),
            SqlType.DateTime => v is DateTime d ? d : DateTime.Parse(v.ToString()!, inv),
            SqlType.Time => v is TimeSpan ts ? ts : TimeSpan.Parse(v.ToString()!, inv),
            SqlType.VarBinary => v is byte[] bytes ? bytes : v is string s && s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? System.Convert.FromHexString(s[2..]) : System.Convert.FromBase64String(v.ToString()!),
            SqlType.UniqueIdentifier => v is Guid g ? g : Guid.Parse(v.ToString()!),
            _ => Text(v)
        };
    }

    public static decimal Number(object v) => v switch
    {
        bool b => b ? 1 : 0,
        string s => decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture),
        float f => (decimal)f,
        double d => (decimal)d,
        _ => System.Convert.ToDecimal(v, CultureInfo.InvariantCulture)
    };

    public static string Text(object? v) => v switch
    {
        null => "",
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        bool b => b ? "1" : "0",
        double d => d.ToString("G15", CultureInfo.InvariantCulture),
        float f => f.ToString("G7", CultureInfo.InvariantCulture),
        byte[] bytes => "0x" + System.Convert.ToHexString(bytes),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => v.ToString()!
    };

    /// <summary>Compares two non-null values; strings compare case-insensitively.</summary>
    public static int Compare(object a, object b)
    {
        if (a is DateTime || b is DateTime)
            return Convert(a, SqlType.DateTime) is DateTime x && Convert(b, SqlType.DateTime) is DateTime y ? x.CompareTo(y) : 0;
        // The comparison is ordinal and ignores case, so 'a ' differs from 'a' and order follows
        // code points. SQL Server instead pads trailing spaces before it compares and orders
        // strings by the collation.
        if (a is string sa && b is string sb)
            return string.Compare(sa, sb, StringComparison.OrdinalIgnoreCase);
        if (IsNumber(a) || IsNumber(b))
            return Number(a).CompareTo(Number(b));
        return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsNumber(object v) => v is byte or short or int or long or float or double or decimal or bool;
}
