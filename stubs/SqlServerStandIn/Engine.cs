// Part of the SQL Server stand-in (see Program.cs). It is no SQL engine: it recognises the
// statements the service sends (and plain INSERT, UPDATE, DELETE and SELECT with literal values,
// as a person types them in tsql) and computes each answer from the data. Any other statement
// fails with an error that names it.
using System.Globalization;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public static partial class Engine
{
    /// <summary>
    /// Every batch and procedure call runs under this one process-wide lock, so statements from
    /// different sessions never interleave. SQL Server runs sessions concurrently under its own
    /// locking.
    /// </summary>
    private static readonly object Lock = new();

    public static List<Result> Execute(Session s, string sql, Dictionary<string, object?> parameters)
    {
        lock (Lock) return new Batch(s, sql, parameters).Run();
    }

    public static List<Result> ExecuteProcedure(Session s, string name, Dictionary<string, object?> parameters)
    {
        lock (Lock) return new Batch(s, "", parameters).Procedure(Names.Plain(name));
    }

    private static readonly string[] BusyCommands = ["Alter Index", "Alter Table", "RESTORE DATABASE"];
    private static readonly string[] IgnoredReferences = ["MemberTable", "TerminalTable", "VenueTable"];

    private class Batch(Session s, string sql, Dictionary<string, object?> parameters)
    {
        private Database Db => s.Current;
        private long _rowCount;

        private object? Param(string name) => parameters.TryGetValue(name, out var v) ? v
            : throw new SqlError(137, $"Must declare the scalar variable \"{name}\".");

        private Table TableOf(string name) => Db.Find(name) ?? throw new SqlError(208, $"Invalid object name '{Names.Plain(name)}'.");

        private static ResultSet Scalar(string name, SqlType type, object? value) => new([(name, type)], [[value]]);

        private static ResultSet List(string name, SqlType type, IEnumerable<object?> values) => new([(name, type)], values.Select(v => new[] { v }).ToList());

        public List<Result> Run()
        {
            var text = sql.Trim();
            if (ProcedureText().Match(text) is { Success: true } proc) return [CreateProcedure(proc.Groups[1].Value.ToUpperInvariant(), Names.Plain(proc.Groups[2].Value), text)];
            if (Has("sys.change_tracking_databases"))
            {
                Db.ChangeTracking = true;
                // Only the retention number is stored, and no tracked change is ever purged. SQL
                // Server's automatic cleanup removes tracking older than the retention period.
                Db.RetentionDays = int.Parse(Retention().Match(text).Groups[1].Value);
                return [new Done(null)];
            }
            if (Has("sys.dm_exec_requests"))
                return [Scalar("", SqlType.Int, s.Databases.Values.SelectMany(d => d.Requests)
                    .Count(c => BusyCommands.Contains(c, StringComparer.OrdinalIgnoreCase) || c.StartsWith("DBCC", StringComparison.OrdinalIgnoreCase)))];
            if (Has("sys.change_tracking_tables"))
                return [List("TableName", SqlType.NVarChar, Db.Tables.Values.Where(t => t.Tracked).Select(t => t.Name))];
            if (Has("sys.foreign_keys"))
                return [new ResultSet([("Name", SqlType.NVarChar), ("DependsOn", SqlType.NVarChar)], Db.ForeignKeys
                    .Where(fk => !IgnoredReferences.Contains(fk.References, StringComparer.OrdinalIgnoreCase))
                    .DistinctBy(fk => (fk.Table.ToUpperInvariant(), fk.References.ToUpperInvariant()))
                    .OrderBy(fk => fk.Table, StringComparer.OrdinalIgnoreCase).ThenBy(fk => fk.References, StringComparer.OrdinalIgnoreCase)
                    .Select(fk => new object?[] { fk.Table, fk.References }).ToList())];
            if (Has("sys.columns"))
                return [new ResultSet([("Name", SqlType.NVarChar), ("IsPrimaryKey", SqlType.Int)],
                    (Db.Find((string)Param("@TableName")!)?.Columns ?? []).Select(c => new object?[] { c.Name, c.IsKey ? 1 : 0 }).ToList())];
            if (Has("sys.allocation_units"))
                return [AverageRowSize(Db.Find((string)Param("@TableName")!))];
            if (Has("sys.procedures"))
                return [Scalar("", SqlType.Int, Db.Procedures.ContainsKey((string)Param("@ProcedureName")!) ? 1 : 0)];
            if (Has("sys.master_files"))
                return [new ResultSet([("PrimaryFileName", SqlType.NVarChar)], Db.DataFile == "" ? [] : [[Db.DataFile]])];
            if (Has("CHANGE_TRACKING_CURRENT_VERSION()"))
                return [Scalar("", SqlType.BigInt, Db.ChangeTracking ? Db.Version : null)];

            var results = new List<Result>();
            foreach (var statement in Parser.Statements(text))
                if (Statement(statement) is { } result) results.Add(result);
            return results;
        }

        private bool Has(string fragment) => sql.Contains(fragment, StringComparison.OrdinalIgnoreCase);

        private Result? Statement(Parser p)
        {
            var keyword = p.Word();
            switch (keyword)
            {
                case "SET":
                    // SET NOCOUNT, whether ON or OFF, returns nothing and changes nothing, and
                    // later Done results still carry their row counts. After SET NOCOUNT ON, SQL
                    // Server stops sending rows-affected counts. Any other SET option falls
                    // through to the unrecognised-statement error.
                    if (p.Word() == "NOCOUNT") return null;
                    break;
                case "USE":
                {
                    var name = Names.Plain(p.Name());
                    if (!s.Databases.TryGetValue(name, out var db)) throw new SqlError(911, $"Database '{name}' does not exist. Make sure that the name is entered correctly.");
                    var old = Db.Name;
                    s.Current = db;
                    return new DatabaseChanged(old, db.Name);
                }
                case "IF":
                    // The only IF understood is IF @@ROWCOUNT compared with a literal, guarding
                    // one statement; any other IF ends in error 50000.
                    if (p.Take("@@ROWCOUNT"))
                    {
                        var op = p.Operator();
                        var right = p.Literal();
                        return Condition.Test(Value.Compare(_rowCount, right!), op) ? Statement(p) : null;
                    }
                    break;
                case "ALTER":
                    if (p.Take("TABLE")) return AlterTable(p);
                    break;
                case "SELECT": return Select(p);
                case "INSERT": return Insert(p);
                case "UPDATE": return Update(p);
                case "DELETE": return Delete(p);
            }
            throw new SqlError(50000, $"The SQL Server stand-in does not recognise this statement: {p.Text}");
        }

        private Result AlterTable(Parser p)
        {
            var name = Names.Plain(p.Name());
            var enable = p.Word() == "ENABLE";
            if (!p.Take("CHANGE_TRACKING")) throw new SqlError(50000, $"The SQL Server stand-in does not recognise this statement: {p.Text}");
            var table = Db.Find(name) ?? throw new SqlError(4902, $"Cannot find the object \"{name}\" because it does not exist or you do not have permissions.");
            if (table.Tracked == enable)
                throw new SqlError(1022, $"Change tracking is already {(enable ? "enabled" : "disabled")} for table '{name}'.");
            if (enable && !table.Columns.Any(c => c.IsKey))
                throw new SqlError(4997, $"Cannot enable change tracking on table '{name}'. Change tracking requires a primary key on the table.");
            table.Tracked = enable;
            table.Changes.Clear();
            return new Done(null);
        }

        private Result CreateProcedure(string verb, string name, string text)
        {
            var exists = Db.Procedures.ContainsKey(name);
            if (verb == "CREATE" && exists) throw new SqlError(2714, $"There is already an object named '{name}' in the database.");
            if (verb == "ALTER" && !exists) throw new SqlError(208, $"Invalid object name '{name}'.");
            Procedure procedure;
            // The procedure body is never executed. Only two shapes of text are accepted, and each
            // is replaced by a template that computes its result from the data. SQL Server would
            // store and run any valid body.
            if (text.Contains("ValidProducts") && text.Contains("StockMovementsTable"))
                procedure = new Procedure { Name = name, Template = "LocationStk", Table = "LocationStkTable" };
            else if (ChangesTemplate().Match(text) is { Success: true } m)
                procedure = new Procedure
                {
                    Name = name, Template = "Changes", Table = Names.Plain(m.Groups["table"].Value),
                    DeleteFilter = m.Groups["delete"].Success, WhereClause = m.Groups["where"].Value.Trim()
                };
            else throw new SqlError(50000, $"The SQL Server stand-in does not recognise this procedure: {name}");
            Db.Procedures[name] = procedure;
            return new Done(null);
        }

        public List<Result> Procedure(string name)
        {
            if (name.Equals("sqlshield_reg_info2", StringComparison.OrdinalIgnoreCase) && Db.Registration.Count > 0)
                return [new ResultSet(Db.Registration[0].Keys.Select(k => (k, SqlType.NVarChar)).ToList(),
                    Db.Registration.Select(r => r.Values.ToArray()).ToList())];
            if (!Db.Procedures.TryGetValue(name, out var procedure))
                throw new SqlError(2812, $"Could not find stored procedure '{name}'.");
            var table = TableOf(procedure.Table);
            var offset = Convert.ToInt32(Param("@Offset"));
            var chunk = Convert.ToInt32(Param("@ChunkSize"));
            return [procedure.Template == "LocationStk" ? LocationStkChanges(table, offset, chunk) : Changes(procedure, table, offset, chunk)];
        }

        private static readonly (string, SqlType)[] ChangeColumns =
            [("ChangeVersion", SqlType.BigInt), ("CreateVersion", SqlType.BigInt), ("Operation", SqlType.NVarChar), ("ChangeColumns", SqlType.VarBinary), ("ChangeContext", SqlType.VarBinary)];

        /// <summary>CHANGETABLE(CHANGES table, @LastSyncVersion) joined back to the table.</summary>
        private ResultSet Changes(Procedure procedure, Table table, int offset, int chunk)
        {
            if (!table.Tracked) throw new SqlError(22105, $"Change tracking is not enabled on table '{table.Name}'.");
            var last = Convert.ToInt64(Param("@LastSyncVersion") ?? 0L);
            var newVersion = Convert.ToInt64(Param("@NewSyncVersion"));
            var where = procedure.WhereClause == "" ? null : Condition.Parse(new Parser(procedure.WhereClause));
            var keys = table.KeyIndexes.ToList();
            var rowsByKey = table.Rows.ToDictionary(table.KeyOf);
            var rows = new List<object?[]>();
            foreach (var (key, change) in table.Changes.Where(c => c.Value.Version > last && c.Value.Version <= newVersion).OrderBy(c => c.Value.Version))
            {
                var operation = change.Deleted ? "D" : change.CreationVersion > last ? "I" : "U";
                if (procedure.DeleteFilter && operation == "D" && change.CreationVersion > last) continue;
                var row = change.Deleted ? null : rowsByKey.GetValueOrDefault(key);
                object? Column(string? qualifier, string column)
                {
                    if ("CT".Equals(qualifier, StringComparison.OrdinalIgnoreCase))
                        return change.Key[keys.IndexOf(table.Index(column))];
                    var i = table.Index(column);
                    return i < 0 ? throw new SqlError(207, $"Invalid column name '{column}'.") : row?[i];
                }
                if (where != null && !where.Eval(Column, Param)) continue;
                // The last two columns, SYS_CHANGE_COLUMNS and SYS_CHANGE_CONTEXT, are always NULL
                // here. SQL Server fills the column mask for updates when TRACK_COLUMNS_UPDATED is
                // on, and fills the context when a statement sets one WITH
                // CHANGE_TRACKING_CONTEXT.
                rows.Add([.. change.Key, .. row ?? new object?[table.Columns.Count], change.Version, change.CreationVersion, operation, null, null]);
            }
            var columns = keys.Select(i => (table.Columns[i].Name, table.Columns[i].Type)).Concat(table.Columns.Select(c => (c.Name, c.Type))).Concat(ChangeColumns).ToList();
            return new ResultSet(columns, rows.Skip(offset).Take(chunk).ToList());
        }

        /// <summary>Location stock of sellable products sold, or moved, at or after @LastSync.</summary>
        private ResultSet LocationStkChanges(Table table, int offset, int chunk)
        {
            var lastSync = (DateTime)Value.Convert(Param("@LastSync"), SqlType.DateTime)!;
            var newVersion = Convert.ToInt64(Param("@NewSyncVersion"));
            var products = TableOf("ProductTable");
            var (type, productCode) = (products.Index("Product_Type"), products.Index("Inventory_Code"));
            var valid = products.Rows.Where(r => r[type] is not null && Value.Number(r[type]!) is not (0 or 5))
                .Select(r => Value.Text(r[productCode]).ToUpperInvariant()).ToHashSet();
            var movements = TableOf("StockMovementsTable");
            var (posted, movedCode, location) = (movements.Index("SQLPostDate"), movements.Index("MovementsInventory_Code"), movements.Index("Location"));
            var moved = movements.Rows.Where(r => r[posted] is DateTime d && d >= lastSync)
                .Select(r => (Value.Text(r[movedCode]).ToUpperInvariant(), Value.Text(r[location]))).ToHashSet();
            var (code, number, sold) = (table.Index("Inventory_Code"), table.Index("Location_Number"), table.Index("Last_Sold"));
            var rows = table.Rows
                .Where(r => valid.Contains(Value.Text(r[code]).ToUpperInvariant()))
                .Where(r => r[sold] is DateTime d && d >= lastSync || moved.Contains((Value.Text(r[code]).ToUpperInvariant(), Value.Text(r[number]))))
                .OrderBy(r => Value.Number(r[number]!)).ThenBy(r => Value.Text(r[code]), StringComparer.OrdinalIgnoreCase)
                .Skip(offset).Take(chunk)
                .Select(r => (object?[])[.. r, newVersion, 0L, "U", null, null]).ToList();
            return new ResultSet(table.Columns.Select(c => (c.Name, c.Type)).Concat(ChangeColumns).ToList(), rows);
        }

        /// <summary>Used pages from the rows' sizes, then the service's formula; NULL for an empty table.</summary>
        private static ResultSet AverageRowSize(Table? table)
        {
            if (table is null) return new ResultSet([("", SqlType.Decimal)], []);
            if (table.Rows.Count == 0) return Scalar("", SqlType.Decimal, null);
            // The page count is estimated from the values rather than read from allocation units
            // as SQL Server reports them. For example, 1,000 rows totalling 131,000 bytes give
            // ceiling(131000 / 8060) = 17 pages. That is round(17 / 128, 2) = 0.13 MB, which gives
            // 0.13 × 1,000,000 / 1000 = 130.
            var bytes = table.Rows.Sum(r => 11L + r.Select((v, i) => Size(v, table.Columns[i].Type)).Sum());
            var pages = (decimal)Math.Ceiling(bytes / 8060.0);
            var megabytes = Math.Round(pages / 128.00m, 2, MidpointRounding.AwayFromZero);
            return Scalar("", SqlType.Decimal, Math.Round(megabytes * 1_000_000m / table.Rows.Count, 0, MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// Decimal always counts 17 bytes, whereas SQL Server stores 5, 9, 13 or 17 bytes depending
        /// on the precision.
        /// </summary>
        private static long Size(object? v, SqlType type) => v switch
        {
            null => 0,
            string text => 2L * text.Length,
            byte[] bytes => bytes.Length,
            _ => type switch { SqlType.TinyInt or SqlType.Bit => 1, SqlType.SmallInt => 2, SqlType.Int or SqlType.Real => 4, SqlType.Decimal => 17, SqlType.UniqueIdentifier => 16, _ => 8 }
        };

        private ResultSet Select(Parser p)
        {
            if (p.Take("COALESCE")) return Coalesce(p);
            long? top = null;
            if (p.Take("TOP"))
            {
                var parens = p.Take("(");
                top = Convert.ToInt64(p.Value(Param));
                if (parens) p.Expect(")");
            }
            var items = new List<(string Kind, string Column, string Alias, SqlType? Cast)>();
            do
            {
                if (p.Take("*")) { items.Add(("*", "", "", null)); continue; }
                if (p.Take("COUNT")) { p.Expect("("); p.Expect("*"); p.Expect(")"); items.Add(("COUNT", "", "", null)); }
                else if (p.Take("CAST"))
                {
                    p.Expect("(");
                    var column = Names.Plain(p.Name());
                    p.Expect("AS");
                    var type = Enum.Parse<SqlType>(p.Word(), true);
                    // The length is read and then discarded, so CAST(x AS NVARCHAR(3)) does not
                    // truncate a longer string as SQL Server would.
                    if (p.Take("(")) { p.Value(Param); p.Expect(")"); }
                    p.Expect(")");
                    items.Add(("CAST", column, column, type));
                }
                else
                {
                    var column = Names.Plain(p.Name());
                    items.Add(("COLUMN", column, column, null));
                }
                if (p.Take("AS") || p.PeekName())
                    items[^1] = items[^1] with { Alias = Names.Plain(p.Name()) };
            } while (p.Take(","));
            p.Expect("FROM");
            var table = TableOf(p.Name());
            if (p.Take("WITH")) { p.Expect("("); p.Word(); p.Expect(")"); }
            var rows = Where(p, table).ToList();
            if (items.Any(i => i.Kind == "COUNT"))
                return Scalar("", SqlType.Int, rows.Count);
            if (p.Take("ORDER"))
            {
                p.Expect("BY");
                if (p.Take("(")) { p.Expect("SELECT"); p.Expect("NULL"); p.Expect(")"); }
                else
                {
                    var order = new List<(int Index, bool Descending)>();
                    do { var at = Index(table, p.Name()); var descending = p.Take("DESC"); if (!descending) p.Take("ASC"); order.Add((at, descending)); } while (p.Take(","));
                    rows.Sort((a, b) => order.Select(o => (o.Descending ? -1 : 1) * CompareNullable(a[o.Index], b[o.Index])).FirstOrDefault(c => c != 0));
                }
            }
            if (p.Take("OFFSET"))
            {
                var offset = Convert.ToInt32(p.Value(Param));
                p.Expect("ROWS");
                rows = rows.Skip(offset).ToList();
                if (p.Take("FETCH"))
                {
                    p.Word();
                    rows = rows.Take(Convert.ToInt32(p.Value(Param))).ToList();
                    p.Expect("ROWS"); p.Expect("ONLY");
                }
            }
            if (top.HasValue) rows = rows.Take((int)top.Value).ToList();
            p.End();

            var columns = new List<(string, SqlType)>();
            var picks = new List<Func<object?[], object?>>();
            foreach (var item in items)
            {
                if (item.Kind == "*")
                {
                    for (var i = 0; i < table.Columns.Count; i++)
                    {
                        var index = i;
                        columns.Add((table.Columns[i].Name, table.Columns[i].Type));
                        picks.Add(r => r[index]);
                    }
                    continue;
                }
                var at = Index(table, item.Column);
                var type = item.Cast ?? table.Columns[at].Type;
                columns.Add((item.Alias, type));
                picks.Add(r => Value.Convert(r[at], type));
            }
            return new ResultSet(columns, rows.Select(r => picks.Select(pick => pick(r)).ToArray()).ToList());
        }

        private static int CompareNullable(object? a, object? b) => a is null ? (b is null ? 0 : -1) : b is null ? 1 : Value.Compare(a, b);

        private static int Index(Table table, string column) =>
            table.Index(Names.Plain(column)) is var i and >= 0 ? i : throw new SqlError(207, $"Invalid column name '{Names.Plain(column)}'.");

        private IEnumerable<object?[]> Where(Parser p, Table table)
        {
            if (!p.Take("WHERE")) return table.Rows;
            var condition = Condition.Parse(p);
            return table.Rows.Where(r => condition.Eval((_, c) => r[Index(table, c)], Param));
        }

        /// <summary>COALESCE over scalar MIN/MAX subqueries (one INNER JOIN at most) and literals.</summary>
        private ResultSet Coalesce(Parser p)
        {
            p.Expect("(");
            object? result = null;
            var type = SqlType.BigInt;
            do
            {
                object? value;
                if (p.Take("("))
                {
                    p.Expect("SELECT");
                    var aggregate = p.Word();
                    p.Expect("(");
                    var column = p.Name();
                    p.Expect(")");
                    p.Expect("FROM");
                    var tables = new List<Table> { TableOf(p.Name()) };
                    Condition? on = null, where = null;
                    if (p.Take("INNER")) { p.Expect("JOIN"); tables.Add(TableOf(p.Name())); p.Expect("ON"); on = Condition.Parse(p); }
                    if (p.Take("WHERE")) where = Condition.Parse(p);
                    p.Expect(")");
                    var joined = tables.Count == 1 ? tables[0].Rows.Select(r => new[] { r })
                        : tables[0].Rows.SelectMany(a => tables[1].Rows.Select(b => new[] { a, b }));
                    object? Resolve(object?[][] rows, string? qualifier, string name)
                    {
                        for (var t = 0; t < tables.Count; t++)
                            if ((qualifier == null || Names.Plain(qualifier).Equals(tables[t].Name, StringComparison.OrdinalIgnoreCase)) && tables[t].Index(name) is var i and >= 0)
                                return rows[t][i];
                        throw new SqlError(207, $"Invalid column name '{name}'.");
                    }
                    var values = joined.Where(r => (on?.Eval((q, c) => Resolve(r, q, c), Param) ?? true) && (where?.Eval((q, c) => Resolve(r, q, c), Param) ?? true))
                        .Select(r => Resolve(r, Parser.Qualifier(column), Names.Plain(column))).Where(v => v != null).ToList();
                    values.Sort((a, b) => Value.Compare(a!, b!));
                    // Any aggregate word other than MIN is treated as MAX, so COUNT or SUM here
                    // yields the largest value, not SQL Server's result.
                    value = values.Count == 0 ? null : aggregate == "MIN" ? values[0] : values[^1];
                }
                else value = p.Value(Param);
                result ??= value;
            } while (p.Take(","));
            p.Expect(")");
            // The result is always converted to BIGINT, whatever the argument types, so a date or
            // text result fails here. SQL Server instead types COALESCE by its highest-precedence
            // argument.
            return Scalar("", type, Value.Convert(result, type));
        }

        private Result Insert(Parser p)
        {
            p.Take("INTO");
            var table = TableOf(p.Name());
            var columns = new List<int>();
            if (p.Take("(")) { do columns.Add(Index(table, p.Name())); while (p.Take(",")); p.Expect(")"); }
            else columns.AddRange(Enumerable.Range(0, table.Columns.Count));
            p.Expect("VALUES");
            var inserted = new List<object?[]>();
            do
            {
                p.Expect("(");
                // Columns missing from the list stay NULL, key columns included. No NOT NULL,
                // default or identity rule applies, whereas SQL Server rejects NULL in a primary
                // key column.
                var row = new object?[table.Columns.Count];
                foreach (var c in columns.Select((column, n) => (column, n)))
                {
                    if (c.n > 0) p.Expect(",");
                    row[c.column] = ConvertTo(p.Value(Param), table.Columns[c.column]);
                }
                p.Expect(")");
                inserted.Add(row);
            } while (p.Take(","));
            p.End();
            var keys = table.Rows.Select(table.KeyOf).ToHashSet();
            foreach (var row in inserted)
                if (table.Columns.Any(c => c.IsKey) && !keys.Add(table.KeyOf(row)))
                    throw new SqlError(2627, $"Violation of PRIMARY KEY constraint 'PK_{table.Name}'. Cannot insert duplicate key in object 'dbo.{table.Name}'.");
            table.Rows.AddRange(inserted);
            return Changed(table, inserted.Select(r => (r, "I")).ToList());
        }

        private Result Update(Parser p)
        {
            var table = TableOf(p.Name());
            p.Expect("SET");
            var sets = new List<(int Column, object? Value)>();
            do
            {
                var column = Index(table, p.Name());
                p.Expect("=");
                sets.Add((column, ConvertTo(p.Value(Param), table.Columns[column])));
            } while (p.Take(","));
            var rows = Where(p, table).ToList();
            p.End();
            var changed = new List<(object?[], string)>();
            foreach (var row in rows)
            {
                // The new key is not checked against other rows, so an UPDATE can leave two rows
                // with the same key. SQL Server would reject that with error 2627.
                var oldKey = table.KeyOf(row);
                var before = (object?[])row.Clone();
                foreach (var (column, value) in sets) row[column] = value;
                if (table.KeyOf(row) != oldKey) { changed.Add((before, "D")); changed.Add((row, "I")); }
                else changed.Add((row, "U"));
            }
            return Changed(table, changed, rows.Count);
        }

        private Result Delete(Parser p)
        {
            p.Take("FROM");
            var table = TableOf(p.Name());
            var rows = Where(p, table).ToList();
            p.End();
            table.Rows.RemoveAll(rows.Contains);
            return Changed(table, rows.Select(r => (r, "D")).ToList());
        }

        private static object? ConvertTo(object? value, Column column)
        {
            try { return Value.Convert(value, column.Type); }
            catch (Exception e) when (e is FormatException or OverflowException or InvalidCastException)
            {
                throw new SqlError(245, $"Conversion failed when converting the value '{value}' to the type of column '{column.Name}'.");
            }
        }

        /// <summary>Each statement raises the database's version by one; tracked tables record the change per key.</summary>
        private Done Changed(Table table, List<(object?[] Row, string Operation)> changes, int? count = null)
        {
            // The version rises on every INSERT, UPDATE or DELETE, even on an untracked table or
            // when no row changed. SQL Server advances the current version only when a committed
            // transaction changes a tracked table.
            var version = ++Db.Version;
            if (table.Tracked)
                foreach (var (row, operation) in changes)
                {
                    var key = table.KeyOf(row);
                    if (!table.Changes.TryGetValue(key, out var change))
                        table.Changes[key] = change = new Change { Key = table.KeyIndexes.Select(i => row[i]).ToArray() };
                    change.Version = version;
                    change.Deleted = operation == "D";
                    if (operation == "I") change.CreationVersion = version;
                }
            _rowCount = count ?? changes.Count;
            return new Done(_rowCount);
        }
    }

    [GeneratedRegex(@"^(CREATE|ALTER)\s+PROCEDURE\s+(\S+)", RegexOptions.IgnoreCase)]
    private static partial Regex ProcedureText();

    [GeneratedRegex(@"CHANGE_RETENTION\s*=\s*(\d+)", RegexOptions.IgnoreCase)]
    private static partial Regex Retention();

    [GeneratedRegex(@"CHANGETABLE\(CHANGES\s+(?<table>[^,\s]+)\s*,.*?@NewSyncVersion\s*(?<delete>AND\s*\(CT\.SYS_CHANGE_OPERATION[^)]*\))?\s*(?:AND\s+(?<where>.*?))?\s*ORDER\s+BY", RegexOptions.IgnoreCase | RegexOptions.Singleline)]
    private static partial Regex ChangesTemplate();
}

/// <summary>Conditions joined by AND: comparisons of columns, literals and parameters, and IS [NOT] NULL.</summary>
public class Condition
{
    private readonly List<(Operand Left, string Op, Operand? Right)> _terms = [];

    private record Operand(string? Qualifier, string? Column, object? Literal, string? Parameter);

    public static Condition Parse(Parser p)
    {
        var c = new Condition();
        do
        {
            var parens = p.Take("(");
            var left = Read(p);
            if (p.Take("IS"))
            {
                var op = p.Take("NOT") ? "IS NOT NULL" : "IS NULL";
                p.Expect("NULL");
                c._terms.Add((left, op, null));
            }
            else
                c._terms.Add((left, p.Operator(), Read(p)));
            if (parens) p.Expect(")");
        } while (p.Take("AND"));
        return c;
    }

    private static Operand Read(Parser p)
    {
        if (p.PeekVariable()) return new Operand(null, null, null, p.Word());
        if (p.PeekName()) { var name = p.Name(); return new Operand(Parser.Qualifier(name), Names.Plain(name), null, null); }
        return new Operand(null, null, p.Literal(), null);
    }

    public bool Eval(Func<string?, string, object?> column, Func<string, object?> parameter)
    {
        object? Get(Operand o) => o.Column != null ? column(o.Qualifier, o.Column) : o.Parameter != null ? parameter(o.Parameter) : o.Literal;
        foreach (var (left, op, right) in _terms)
        {
            var l = Get(left);
            if (op == "IS NULL") { if (l != null) return false; continue; }
            if (op == "IS NOT NULL") { if (l == null) return false; continue; }
            var r = Get(right!);
            if (l == null || r == null || !Test(Value.Compare(l, r), op)) return false;
        }
        return true;
    }

    public static bool Test(int comparison, string op) => op switch
    {
        "=" => comparison == 0,
        "<>" or "!=" => comparison != 0,
        "<" => comparison < 0,
        "<=" => comparison <= 0,
        ">" => comparison > 0,
        ">=" => comparison >= 0,
        _ => throw new SqlError(102, $"Incorrect syntax near '{op}'.")
    };
}

/// <summary>Tokens of one statement: names, literals, variables and symbols.</summary>
public partial class Parser
{
    private readonly List<string> _tokens;
    private int _pos;
    public string Text { get; }

    public Parser(string text) : this(text, Tokenize(text)) { }

    private Parser(string text, List<string> tokens) { Text = text.Trim(); _tokens = tokens; }

    private static readonly HashSet<string> Starts = ["SELECT", "INSERT", "UPDATE", "DELETE", "IF", "USE", "ALTER", "SET"];

    /// <summary>Splits a batch at the keywords that start a statement; IF keeps the statement it guards.</summary>
    public static IEnumerable<Parser> Statements(string batch)
    {
        var tokens = Tokenize(batch);
        var current = new List<string>();
        var depth = 0;
        var list = new List<List<string>>();
        foreach (var token in tokens)
        {
            var upper = token.ToUpperInvariant();
            if (token == "(") depth++;
            if (token == ")") depth--;
            var guarded = current.Count > 0 && current[0].Equals("IF", StringComparison.OrdinalIgnoreCase) && !current.Skip(1).Any(t => Starts.Contains(t.ToUpperInvariant()));
            var inUpdate = current.Count > 0 && current[0].Equals("UPDATE", StringComparison.OrdinalIgnoreCase);
            if (depth == 0 && (token == ";" || Starts.Contains(upper) && !(upper == "SET" && inUpdate) && !guarded))
            {
                if (current.Count > 0) list.Add(current);
                current = [];
                if (token == ";") continue;
            }
            current.Add(token);
        }
        if (current.Count > 0) list.Add(current);
        return list.Select(t => new Parser(string.Join(" ", t), t));
    }

    private static List<string> Tokenize(string text) =>
        TokenPattern().Matches(text).Select(m => m.Value).Where(t => !t.StartsWith("--")).ToList();

    [GeneratedRegex(@"--[^\n]*|N?'(?:[^']|'')*'|\[[^\]]*\](?:\.\[[^\]]*\]|\.\w+)*|@@?\w+|0x[0-9A-Fa-f]*|-?\d+(?:\.\d+)?(?:[eE][-+]?\d+)?|\w+(?:\.\w+|\.\[[^\]]*\])*|<=|>=|<>|!=|[(),=<>*;]")]
    private static partial Regex TokenPattern();

    private string? Peek => _pos < _tokens.Count ? _tokens[_pos] : null;

    public bool Take(string token)
    {
        if (Peek is { } t && t.Equals(token, StringComparison.OrdinalIgnoreCase)) { _pos++; return true; }
        return false;
    }

    public void Expect(string token)
    {
        if (!Take(token)) throw new SqlError(102, $"Incorrect syntax near '{Peek ?? "end of statement"}' (expected {token}) in: {Text}");
    }

    public void End()
    {
        if (Peek != null) throw new SqlError(102, $"Incorrect syntax near '{Peek}' in: {Text}");
    }

    public string Word()
    {
        var word = Peek ?? throw new SqlError(102, $"Incorrect syntax near the end of: {Text}");
        _pos++;
        return word.ToUpperInvariant();
    }

    public bool PeekName() => Peek is { } t && (t.StartsWith('[') || char.IsLetter(t[0]) || t[0] == '_') && !IsKeyword(t) && !(t.StartsWith("N'") || t.Equals("NULL", StringComparison.OrdinalIgnoreCase));

    public bool PeekVariable() => Peek is { } t && t.StartsWith('@');

    private static bool IsKeyword(string t) => t.ToUpperInvariant() is "FROM" or "WHERE" or "ORDER" or "WITH" or "AND" or "OFFSET" or "FETCH" or "AS" or "IS";

    public string Name() => PeekName() ? _tokens[_pos++] : throw new SqlError(102, $"Incorrect syntax near '{Peek}' (expected a name) in: {Text}");

    public static string? Qualifier(string name) => name.Contains('.') ? Names.Plain(name[..name.LastIndexOf('.')]) : null;

    public string Operator() => Peek is "=" or "<>" or "!=" or "<" or "<=" or ">" or ">=" ? _tokens[_pos++] : throw new SqlError(102, $"Incorrect syntax near '{Peek}' in: {Text}");

    public object? Value(Func<string, object?> parameter) => PeekVariable() ? parameter(_tokens[_pos++]) : Literal();

    public object? Literal()
    {
        var t = Peek ?? throw new SqlError(102, $"Incorrect syntax near the end of: {Text}");
        _pos++;
        if (t.Equals("NULL", StringComparison.OrdinalIgnoreCase)) return null;
        if (t.StartsWith("N'") || t.StartsWith('\'')) return t[(t.IndexOf('\'') + 1)..^1].Replace("''", "'");
        if (t.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return Convert.FromHexString(t[2..]);
        // An integer literal becomes a long. SQL Server types an integer literal as int when it
        // fits and as numeric when it is larger.
        if (decimal.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            return number == Math.Truncate(number) && Math.Abs(number) <= long.MaxValue && !t.Contains('.') ? (object)(long)number : number;
        throw new SqlError(102, $"Incorrect syntax near '{t}' in: {Text}");
    }
}
