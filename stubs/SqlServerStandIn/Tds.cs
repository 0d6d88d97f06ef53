// Part of the SQL Server stand-in (see Program.cs): the TDS 7.4 protocol of one client
// connection, written from the public TDS specification. Plain TCP, no TLS.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

public abstract record Result;
public record ResultSet(List<(string Name, SqlType Type)> Columns, List<object?[]> Rows) : Result;
public record Done(long? Count) : Result;
public record DatabaseChanged(string Old, string New) : Result;

public class SqlError(int number, string message) : Exception(message)
{
    public int Number { get; } = number;
}

public class Session(Dictionary<string, Database> databases)
{
    public Dictionary<string, Database> Databases { get; } = databases;
    public Database Current { get; set; } = databases["master"];
    public Database Login { get; set; } = databases["master"];
}

public class TdsConnection(TcpClient client, Dictionary<string, Database> databases)
{
    private const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
    private readonly NetworkStream _stream = client.GetStream();
    private readonly Session _session = new(databases);
    private int _packetSize = 4096;
    private long _transaction;

    public async Task Run()
    {
        using var _ = client;
        try
        {
            while (await ReadMessage() is { } message)
            {
                var (type, status, payload) = message;
                // A reset flag only restores the login database here; SQL Server's session reset
                // also clears other state, such as temporary tables and SET options.
                if ((status & 0x18) != 0) _session.Current = _session.Login;
                var response = new TdsWriter();
                try
                {
                    switch (type)
                    {
                        case PreLogin: PreLoginResponse(response); break;
                        case Login7: LoginResponse(payload, response); break;
                        case SqlBatch: BatchResponse(payload, response); break;
                        case Rpc: RpcResponse(payload, response); break;
                        case TransactionManager: TransactionResponse(payload, response); break;
                        case Attention: response.Done(0xFD, 0x0020, null); break;
                        default: throw new SqlError(0, $"Packet type {type} is not supported by the stand-in");
                    }
                }
                catch (SqlError e)
                {
                    response = new TdsWriter();
                    response.Error(e.Number, e.Message);
                    response.Done(type == Rpc ? (byte)0xFE : (byte)0xFD, 0x0002, null);
                }
                await Send(response.ToArray());
            }
        }
        catch (Exception e) when (e is IOException or SocketException or EndOfStreamException) { }
    }

    private async Task<(byte, byte, byte[])?> ReadMessage()
    {
        var header = new byte[8];
        using var payload = new MemoryStream();
        byte type = 0, status = 0, first = 0;
        var isFirst = true;
        do
        {
            if (!await ReadExactly(header)) return null;
            type = header[0];
            status = header[1];
            if (isFirst) { first = status; isFirst = false; }
            var body = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
            if (!await ReadExactly(body)) return null;
            payload.Write(body);
        } while ((status & 0x01) == 0);
        return (type, first, payload.ToArray());
    }

    private async Task<bool> ReadExactly(byte[] buffer)
    {
        var read = 0;
        while (read < buffer.Length)
        {
            var n = await _stream.ReadAsync(buffer.AsMemory(read));
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    private async Task Send(byte[] message)
    {
        var max = _packetSize - 8;
        byte id = 1;
        for (var offset = 0; offset == 0 || offset < message.Length; offset += max)
        {
            var length = Math.Min(max, message.Length - offset);
            var packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + length >= message.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(4), 51);
            packet[6] = id++;
            message.AsSpan(offset, length).CopyTo(packet.AsSpan(8));
            await _stream.WriteAsync(packet);
            if (length == 0) break;
        }
    }

    private static void PreLoginResponse(TdsWriter w)
    {
        // Options: VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then terminator.
        byte[][] options = [[16, 0, 0x03, 0xE8, 0, 0], [0x02], [0x00], [], [0x00]];
        var offset = options.Length * 5 + 1;
        for (var i = 0; i < options.Length; i++)
        {
            w.Byte((byte)i);
            w.UShortBE((ushort)offset);
            w.UShortBE((ushort)options[i].Length);
            offset += options[i].Length;
        }
        w.Byte(0xFF);
        foreach (var o in options) w.Bytes(o);
    }

    private void LoginResponse(byte[] p, TdsWriter w)
    {
        var span = p.AsSpan();
        _packetSize = Math.Clamp((int)BinaryPrimitives.ReadUInt32LittleEndian(span[8..]), 512, 32767);
        // The login name and password are never read, so any credentials are accepted, unlike SQL
        // Server, which checks them and fails the login when they are wrong.
        var database = UnicodeAt(p, 68);
        var name = database == "" ? "master" : database;
        if (!_session.Databases.TryGetValue(name, out var db))
            throw new SqlError(4060, $"Cannot open database \"{name}\" requested by the login. The login failed.");
        _session.Login = _session.Current = db;

        w.EnvChange(1, db.Name, "master");
        w.EnvChangeBytes(7, [0x09, 0x04, 0xD0, 0x00, 0x34], []);
        w.EnvChange(2, "us_english", "");
        w.EnvChange(4, _packetSize.ToString(), "4096");
        // LOGINACK: SQL_TSQL interface, TDS 7.4, program name and version 16.0.1000.
        var ack = new TdsWriter();
        ack.Byte(1);
        ack.Bytes([0x74, 0x00, 0x00, 0x04]);
        ack.BVarChar("Microsoft SQL Server");
        ack.Bytes([16, 0, 0x03, 0xE8]);
        w.Byte(0xAD);
        w.UShort((ushort)ack.Length);
        w.Bytes(ack.ToArray());
        w.Done(0xFD, 0, null);
    }

    private static string UnicodeAt(byte[] p, int at)
    {
        var offset = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at));
        var chars = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(at + 2));
        return Encoding.Unicode.GetString(p, offset, chars * 2);
    }

    private static int SkipAllHeaders(byte[] p) => p.Length >= 4 && BinaryPrimitives.ReadUInt32LittleEndian(p) is var total && total >= 4 && total <= p.Length && total < 0x10000
        ? (int)total : 0;

    private void BatchResponse(byte[] p, TdsWriter w)
    {
        var sql = Encoding.Unicode.GetString(p, SkipAllHeaders(p), p.Length - SkipAllHeaders(p));
        Write(w, Engine.Execute(_session, sql, []), 0xFD);
    }

    private void RpcResponse(byte[] p, TdsWriter w)
    {
        var r = new TdsReader(p, SkipAllHeaders(p));
        var nameLength = r.UShort();
        // Only procedure id 10 is recognised. Other well-known ids that SQL Server accepts, such
        // as those of sp_prepare or sp_execute, become the name unknown here.
        var name = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "unknown") : r.Unicode(nameLength);
        r.UShort(); // option flags
        var parameters = new List<(string Name, object? Value)>();
        while (r.More && r.Peek() is not (0x80 or 0xFF or 0xFE))
        {
            var pname = r.Unicode(r.Byte());
            r.Byte(); // status flags
            parameters.Add((pname, r.TypedValue()));
        }

        List<Result> results;
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            results = Engine.Execute(_session, (string)parameters[0].Value!,
                parameters.Skip(2).ToDictionary(x => x.Name, x => x.Value, StringComparer.OrdinalIgnoreCase));
        else
            results = Engine.ExecuteProcedure(_session, name,
                parameters.ToDictionary(x => x.Name, x => x.Value, StringComparer.OrdinalIgnoreCase));
        Write(w, results, 0xFF);
        // The RETURNSTATUS token always carries 0, whereas SQL Server reports the procedure's
        // actual return value.
        w.Byte(0x79);
        w.Int(0);
        w.Done(0xFE, 0, null);
    }

    private void TransactionResponse(byte[] p, TdsWriter w)
    {
        var request = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(SkipAllHeaders(p)));
        var old = _transaction;
        switch (request)
        {
            case 5: // begin
                _transaction = Random.Shared.NextInt64(1, long.MaxValue);
                w.EnvChangeBytes(8, BitConverter.GetBytes(_transaction), []);
                break;
            case 7: // commit
            case 8: // rollback
                _transaction = 0;
                w.EnvChangeBytes(request == 7 ? (byte)9 : (byte)10, [], old == 0 ? [] : BitConverter.GetBytes(old));
                break;
            default:
                // Only begin, commit and rollback are handled. Requests that SQL Server also
                // accepts, such as saving a transaction, fail here.
                throw new SqlError(0, $"Transaction manager request {request} is not supported by the stand-in");
        }
        w.Done(0xFD, 0, null);
    }

    /// <summary>Writes each result; every statement ends with a DONE token, the last one final.</summary>
    private static void Write(TdsWriter w, List<Result> results, byte doneToken)
    {
        for (var i = 0; i < results.Count; i++)
        {
            var more = (ushort)(i < results.Count - 1 || doneToken != 0xFD ? 0x0001 : 0);
            switch (results[i])
            {
                case ResultSet rs:
                    w.ColumnMetadata(rs);
                    foreach (var row in rs.Rows) w.Row(rs, row);
                    w.Done(doneToken, (ushort)(more | 0x0010), rs.Rows.Count);
                    break;
                case DatabaseChanged dc:
                    w.EnvChange(1, dc.New, dc.Old);
                    w.Done(doneToken, more, null);
                    break;
                case Done d:
                    w.Done(doneToken, (ushort)(more | (d.Count.HasValue ? 0x0010 : 0)), d.Count ?? 0);
                    break;
            }
        }
        if (results.Count == 0) w.Done(doneToken, (ushort)(doneToken != 0xFD ? 1 : 0), null);
    }
}

/// <summary>Builds token streams, little-endian unless named otherwise.</summary>
public class TdsWriter
{
    private static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    private readonly MemoryStream _ms = new();
    public int Length => (int)_ms.Length;
    public byte[] ToArray() => _ms.ToArray();
    public void Byte(byte b) => _ms.WriteByte(b);
    public void Bytes(ReadOnlySpan<byte> b) => _ms.Write(b);
    public void UShort(ushort v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(b, v); Bytes(b); }
    public void UShortBE(ushort v) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16BigEndian(b, v); Bytes(b); }
    public void Int(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); Bytes(b); }
    public void Long(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); Bytes(b); }
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVarChar(string s) { UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        Byte(0xE3);
        UShort((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
        Byte(type);
        BVarChar(newValue);
        BVarChar(oldValue);
    }

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        Byte(0xE3);
        UShort((ushort)(3 + newValue.Length + oldValue.Length));
        Byte(type);
        Byte((byte)newValue.Length); Bytes(newValue);
        Byte((byte)oldValue.Length); Bytes(oldValue);
    }

    public void Done(byte token, ushort status, long? count)
    {
        Byte(token);
        UShort(status);
        // Every DONE token carries the same current-command value, whereas SQL Server reports the
        // command of each statement.
        UShort(0xC1);
        Long(count ?? 0);
    }

    public void Error(int number, string message)
    {
        var body = new TdsWriter();
        body.Int(number);
        // The state, severity, server name, procedure and line number are fixed values here,
        // unlike SQL Server, which reports those of the actual error.
        body.Byte(1);
        body.Byte(16);
        body.USVarChar(message);
        body.BVarChar("StandIn");
        body.BVarChar("");
        body.Int(1);
        Byte(0xAA);
        UShort((ushort)body.Length);
        Bytes(body.ToArray());
    }

    private static bool IsMax(ResultSet rs, int i) => rs.Columns[i].Type == SqlType.VarBinary ||
        rs.Columns[i].Type == SqlType.NVarChar && rs.Rows.Any(r => r[i] is string s && s.Length > 4000);

    public void ColumnMetadata(ResultSet rs)
    {
        Byte(0x81);
        UShort((ushort)rs.Columns.Count);
        for (var i = 0; i < rs.Columns.Count; i++)
        {
            var (name, type) = rs.Columns[i];
            Int(0);
            UShort(0x0001 | 0x0008);
            switch (type)
            {
                case SqlType.TinyInt: Bytes([0x26, 1]); break;
                case SqlType.SmallInt: Bytes([0x26, 2]); break;
                case SqlType.Int: Bytes([0x26, 4]); break;
                case SqlType.BigInt: Bytes([0x26, 8]); break;
                case SqlType.Bit: Bytes([0x68, 1]); break;
                case SqlType.Real: Bytes([0x6D, 4]); break;
                case SqlType.Float: Bytes([0x6D, 8]); break;
                // Decimal columns are always described with precision 38 and scale 6, and row
                // values are rounded to six places. SQL Server uses each column's declared
                // precision and scale.
                case SqlType.Decimal: Bytes([0x6A, 17, 38, 6]); break;
                case SqlType.DateTime: Bytes([0x6F, 8]); break;
                case SqlType.Time: Bytes([0x29, 7]); break;
                case SqlType.UniqueIdentifier: Bytes([0x24, 16]); break;
                // String width follows the data, not a declared length. A column is max only when
                // some row exceeds 4000 characters, and is 8000 bytes otherwise.
                case SqlType.NVarChar: Byte(0xE7); UShort(IsMax(rs, i) ? (ushort)0xFFFF : (ushort)8000); Bytes(Collation); break;
                // VarBinary columns are always described as max, whatever length the column was
                // declared with.
                case SqlType.VarBinary: Byte(0xA5); UShort(0xFFFF); break;
            }
            BVarChar(name);
        }
    }

    public void Row(ResultSet rs, object?[] row)
    {
        Byte(0xD1);
        for (var i = 0; i < rs.Columns.Count; i++)
        {
            var type = rs.Columns[i].Type;
            var v = Value.Convert(row[i], type);
            if (type is SqlType.NVarChar or SqlType.VarBinary)
            {
                var bytes = v switch { null => null, string s => Encoding.Unicode.GetBytes(s), _ => (byte[])v };
                if (IsMax(rs, i)) Plp(bytes);
                else if (bytes is null) UShort(0xFFFF);
                else { UShort((ushort)bytes.Length); Bytes(bytes); }
                continue;
            }
            if (v is null) { Byte(0); continue; }
            switch (v)
            {
                case byte b: Byte(1); Byte(b); break;
                case short s: Byte(2); UShort((ushort)s); break;
                case int n: Byte(4); Int(n); break;
                case long l: Byte(8); Long(l); break;
                case bool b: Byte(1); Byte(b ? (byte)1 : (byte)0); break;
                case float f: Byte(4); Int(BitConverter.SingleToInt32Bits(f)); break;
                case double d: Byte(8); Long(BitConverter.DoubleToInt64Bits(d)); break;
                case decimal m:
                    Byte(17);
                    Byte(m >= 0 ? (byte)1 : (byte)0);
                    var magnitude = new BigInteger(Math.Round(Math.Abs(m) * 1_000_000m)).ToByteArray();
                    var sixteen = new byte[16];
                    magnitude.AsSpan(0, Math.Min(16, magnitude.Length)).CopyTo(sixteen);
                    Bytes(sixteen);
                    break;
                case DateTime dt:
                    Byte(8);
                    var ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                    var days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                    if (ticks >= 25_920_000) { ticks = 0; days++; }
                    Int(days);
                    Int((int)ticks);
                    break;
                case TimeSpan ts:
                    Byte(5);
                    Bytes(BitConverter.GetBytes(ts.Ticks).AsSpan(0, 5));
                    break;
                case Guid g: Byte(16); Bytes(g.ToByteArray()); break;
            }
        }
    }

    private void Plp(byte[]? bytes)
    {
        if (bytes is null) { Long(-1); return; }
        Long(bytes.Length);
        if (bytes.Length > 0) { Int(bytes.Length); Bytes(bytes); }
        Int(0);
    }
}

/// <summary>Reads RPC parameters as SqlClient sends them.</summary>
public class TdsReader(byte[] p, int position)
{
    private int _pos = position;
    public bool More => _pos < p.Length;
    public byte Peek() => p[_pos];
    public byte Byte() => p[_pos++];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(p.AsSpan(_pos)); _pos += 2; return v; }
    public string Unicode(int chars) { var s = Encoding.Unicode.GetString(p, _pos, chars * 2); _pos += chars * 2; return s; }
    private ReadOnlySpan<byte> Take(int n) { var s = p.AsSpan(_pos, n); _pos += n; return s; }

    public object? TypedValue()
    {
        var type = Byte();
        switch (type)
        {
            case 0x26 or 0x68 or 0x6D or 0x6F or 0x24 or 0x6E:
            {
                Byte();
                var len = Byte();
                if (len == 0) return null;
                var v = Take(len);
                return (type, len) switch
                {
                    (0x26, 1) => v[0],
                    (0x26, 2) => BinaryPrimitives.ReadInt16LittleEndian(v),
                    (0x26, 4) => BinaryPrimitives.ReadInt32LittleEndian(v),
                    (0x26, _) => BinaryPrimitives.ReadInt64LittleEndian(v),
                    (0x68, _) => v[0] != 0,
                    (0x6D, 4) => BinaryPrimitives.ReadSingleLittleEndian(v),
                    (0x6D, _) => BinaryPrimitives.ReadDoubleLittleEndian(v),
                    (0x24, _) => new Guid(v),
                    (0x6E, 4) => BinaryPrimitives.ReadInt32LittleEndian(v) / 10000m,
                    (0x6E, _) => ((long)BinaryPrimitives.ReadInt32LittleEndian(v) << 32 | BinaryPrimitives.ReadUInt32LittleEndian(v[4..])) / 10000m,
                    _ => new DateTime(1900, 1, 1).AddDays(BinaryPrimitives.ReadInt32LittleEndian(v))
                        .AddMilliseconds(BinaryPrimitives.ReadInt32LittleEndian(v[4..]) / 0.3)
                };
            }
            case 0x6A or 0x6C:
            {
                Byte();
                Byte();
                var scale = Byte();
                var len = Byte();
                if (len == 0) return null;
                var v = Take(len);
                var magnitude = (decimal)new BigInteger(v[1..], isUnsigned: true);
                var value = magnitude / (decimal)Math.Pow(10, scale);
                return v[0] == 1 ? value : -value;
            }
            case 0x28 or 0x29 or 0x2A or 0x2B:
            {
                var scale = type == 0x28 ? (byte)0 : Byte();
                var len = Byte();
                if (len == 0) return null;
                var v = Take(len);
                var timeLength = type == 0x28 ? 0 : scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                Span<byte> eight = stackalloc byte[8];
                eight.Clear();
                v[..timeLength].CopyTo(eight);
                var time = TimeSpan.FromTicks(BinaryPrimitives.ReadInt64LittleEndian(eight) * (long)Math.Pow(10, 7 - scale));
                if (type == 0x29) return time;
                eight.Clear();
                v.Slice(timeLength, 3).CopyTo(eight);
                return new DateTime(1, 1, 1).AddDays(BinaryPrimitives.ReadInt64LittleEndian(eight)).Add(time);
            }
            case 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD:
            {
                var max = UShort();
                var text = type is 0xE7 or 0xEF or 0xA7 or 0xAF;
                if (text) Take(5);
                byte[]? bytes;
                if (max == 0xFFFF)
                {
                    var total = BinaryPrimitives.ReadUInt64LittleEndian(Take(8));
                    if (total == ulong.MaxValue) return null;
                    using var ms = new MemoryStream();
                    while (BinaryPrimitives.ReadInt32LittleEndian(Take(4)) is var chunk and > 0)
                        ms.Write(Take(chunk));
                    bytes = ms.ToArray();
                }
                else
                {
                    var len = UShort();
                    if (len == 0xFFFF) return null;
                    bytes = Take(len).ToArray();
                }
                return type switch
                {
                    0xE7 or 0xEF => Encoding.Unicode.GetString(bytes),
                    0xA7 or 0xAF => Encoding.Latin1.GetString(bytes),
                    _ => bytes
                };
            }
            default:
                throw new SqlError(0, $"Parameter type 0x{type:X2} is not supported by the stand-in");
        }
    }
}
