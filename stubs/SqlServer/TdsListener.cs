// Stand-in for the outside SQL Servers that admin-defined queries run on (no SQL Server can be had here).
// A small TDS 7.4 listener on 127.0.0.1 that System.Data.SqlClient logs in to with a SQL login (no
// encryption), and that hands each query on to SQLite:
//   - the database (Initial Catalog) X is the SQLite file X.db in the listener's data folder;
//   - a SQL batch runs as it is; a parameterised text command (sp_executesql) runs its statement with
//     the parameters bound by name (@name);
//   - a stored-procedure call runs the body stored for that name in the table
//     StoredProcedure(Name TEXT PRIMARY KEY, Body TEXT) of the same database, with the call's parameters
//     bound by name;
//   - rows come back with their column names, typed bigint, float, varbinary(max) or nvarchar(max) from
//     their values, and SQLite errors come back as SQL Server errors (number 50000, class 16).
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace Evmeto.Stubs.SqlServer;

public sealed class TdsListener : IDisposable
{
    private const int PacketSize = 4096;
    private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    private readonly TcpListener _listener;
    private readonly string _dataFolder;
    private readonly string _login;
    private readonly string _password;

    /// <summary>Listens on 127.0.0.1:port (0 picks a free port) for the given SQL login.</summary>
    public TdsListener(int port, string dataFolder, string login, string password)
    {
        _dataFolder = dataFolder;
        _login = login;
        _password = password;
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        _ = AcceptAsync();
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public void Dispose() => _listener.Stop();

    private async Task AcceptAsync()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync();
            }
            catch (Exception e) when (e is ObjectDisposedException or SocketException)
            {
                return;
            }
            _ = Task.Run(() => ServeAsync(client));
        }
    }

    private async Task ServeAsync(TcpClient client)
    {
        using var _ = client;
        var stream = client.GetStream();
        SqliteConnection database = null;
        try
        {
            while (await ReadMessageAsync(stream) is var (type, body) && body != null)
            {
                var response = new MemoryStream();
                switch (type)
                {
                    case 0x12: // pre-login: no encryption
                        WritePreLogin(response);
                        break;
                    case 0x10: // login
                        database = Login(body, response);
                        break;
                    case 0x01: // SQL batch
                        Run(database, Ucs2(body, AllHeadersLength(body), body.Length), new Dictionary<string, object>(), response, inProcedure: false);
                        break;
                    case 0x03: // RPC
                        Rpc(database, body, response);
                        break;
                    // Other message types get no reply and are dropped. This includes an attention
                    // (cancel) message, which SQL Server acknowledges with a DONE token; here the
                    // client's cancel is left unanswered.
                    default:
                        continue;
                }
                await WriteMessageAsync(stream, response.ToArray());
            }
        }
        catch (IOException)
        {
        }
        finally
        {
            database?.Dispose();
        }
    }

    private static async Task<(byte Type, byte[] Body)> ReadMessageAsync(NetworkStream stream)
    {
        var body = new MemoryStream();
        var header = new byte[8];
        while (true)
        {
            if (!await ReadExactlyAsync(stream, header))
            {
                return (0, null);
            }
            var data = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
            if (!await ReadExactlyAsync(stream, data))
            {
                return (0, null);
            }
            body.Write(data);
            if ((header[1] & 0x01) != 0)
            {
                return (header[0], body.ToArray());
            }
        }
    }

    private static async Task<bool> ReadExactlyAsync(NetworkStream stream, byte[] buffer)
    {
        try
        {
            await stream.ReadExactlyAsync(buffer);
            return true;
        }
        catch (EndOfStreamException)
        {
            return false;
        }
    }

    private static async Task WriteMessageAsync(NetworkStream stream, byte[] data)
    {
        byte packetId = 1;
        for (var offset = 0; offset == 0 || offset < data.Length; offset += PacketSize - 8)
        {
            var length = Math.Min(PacketSize - 8, data.Length - offset);
            var packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(offset + length >= data.Length ? 0x01 : 0x00);
            BinaryPrimitives.WriteUInt16BigEndian(packet.AsSpan(2), (ushort)packet.Length);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, length);
            await stream.WriteAsync(packet);
        }
    }

    private static void WritePreLogin(MemoryStream response)
    {
        // Options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; then their data.
        var options = new (byte Token, byte[] Data)[]
        {
            (0x00, new byte[] { 16, 0, 0x10, 0x00, 0, 0 }), (0x01, new byte[] { 0x02 }), (0x02, new byte[] { 0 }), (0x03, new byte[0]), (0x04, new byte[] { 0 }),
        };
        var offset = options.Length * 5 + 1;
        foreach (var (token, data) in options)
        {
            response.WriteByte(token);
            WriteUInt16BigEndian(response, offset);
            WriteUInt16BigEndian(response, data.Length);
            offset += data.Length;
        }
        response.WriteByte(0xFF);
        foreach (var (_, data) in options)
        {
            response.Write(data);
        }
    }

    private SqliteConnection Login(byte[] body, MemoryStream response)
    {
        string Field(int at)
        {
            int offset = BinaryPrimitives.ReadUInt16LittleEndian(body.AsSpan(at)), length = BinaryPrimitives.ReadUInt16LittleEndian(body.AsSpan(at + 2));
            return Ucs2(body, offset, offset + length * 2);
        }
        var user = Field(40);
        // The password is sent with each byte's nibbles swapped and XOR-ed with 0xA5.
        int passwordOffset = BinaryPrimitives.ReadUInt16LittleEndian(body.AsSpan(44)), passwordLength = BinaryPrimitives.ReadUInt16LittleEndian(body.AsSpan(46));
        var passwordBytes = body.Skip(passwordOffset).Take(passwordLength * 2).Select(b => (byte)(((b ^ 0xA5) << 4 | (b ^ 0xA5) >> 4) & 0xFF)).ToArray();
        var password = Encoding.Unicode.GetString(passwordBytes);
        var catalog = Field(68);
        var file = Path.Combine(_dataFolder, catalog + ".db");

        // The login name is compared ordinally, so its case must match, unlike SQL Server under
        // its usual case-insensitive collation. A catalog that is not an existing file in the data
        // folder also fails here as this same login error, not as a database that cannot be
        // opened.
        if (user != _login || password != _password || catalog.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || !File.Exists(file))
        {
            WriteError(response, 18456, 14, $"Login failed for user '{user}'.");
            WriteDone(response, 0xFD, 0x02, 0);
            return null;
        }

        var database = new SqliteConnection($"Data Source={file}");
        database.Open();
        WriteEnvChange(response, 1, Encoding.Unicode.GetBytes(catalog), (byte)catalog.Length);
        WriteEnvChange(response, 7, Collation, Collation.Length);
        // LOGINACK: SQL_TSQL, TDS 7.4, program name, server version.
        var program = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        var ack = new MemoryStream();
        ack.WriteByte(1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.WriteByte((byte)(program.Length / 2));
        ack.Write(program);
        ack.Write(new byte[] { 16, 0, 0x10, 0x00 });
        WriteToken(response, 0xAD, ack.ToArray());
        WriteDone(response, 0xFD, 0, 0);
        return database;
    }

    private void Rpc(SqliteConnection database, byte[] body, MemoryStream response)
    {
        var reader = new BinaryReader(new MemoryStream(body, AllHeadersLength(body), body.Length - AllHeadersLength(body)));
        var nameLength = reader.ReadUInt16();
        // Only the well-known procedure ID for sp_executesql is recognised. Any other ID, such as
        // sp_prepare or sp_execute, becomes a null name and fails below as a missing stored
        // procedure.
        string procedure = nameLength == 0xFFFF ? (reader.ReadUInt16() == 10 ? "sp_executesql" : null) : Encoding.Unicode.GetString(reader.ReadBytes(nameLength * 2));
        reader.ReadUInt16();

        var parameters = new List<(string Name, object Value)>();
        while (reader.BaseStream.Position < reader.BaseStream.Length)
        {
            var name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
            // The parameter status flags are skipped, so an output parameter is bound as an input
            // and its value is never sent back, unlike SQL Server, which returns it after the
            // call.
            reader.ReadByte();
            parameters.Add((name, ReadValue(reader)));
        }

        string sql;
        if (procedure == "sp_executesql")
        {
            sql = parameters[0].Value as string;
            parameters = parameters.Skip(2).ToList();
        }
        else
        {
            using var lookup = new SqliteCommand("SELECT Body FROM StoredProcedure WHERE Name = @name", database);
            // Schema and bracket quoting are dropped, so dbo.Report, [dbo].[Report] and Report all
            // run the same stored body, where SQL Server would resolve the schema.
            lookup.Parameters.AddWithValue("@name", procedure?.Split('.').Last().Trim('[', ']') ?? "");
            sql = lookup.ExecuteScalar() as string;
            if (sql == null)
            {
                WriteError(response, 2812, 16, $"Could not find stored procedure '{procedure}'.");
                WriteDone(response, 0xFE, 0x02, 0);
                return;
            }
        }
        Run(database, sql, parameters.ToDictionary(p => p.Name.TrimStart('@'), p => p.Value), response, inProcedure: true);
    }

    /// <summary>Reads one RPC parameter value after its TYPE_INFO.</summary>
    private static object ReadValue(BinaryReader reader)
    {
        var type = reader.ReadByte();
        switch (type)
        {
            case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                var maxLength = reader.ReadUInt16();
                var text = type is 0xE7 or 0xA7 or 0xEF or 0xAF;
                if (text)
                {
                    reader.ReadBytes(5);
                }
                byte[] bytes;
                if (maxLength == 0xFFFF)
                {
                    if (reader.ReadUInt64() == ulong.MaxValue)
                    {
                        return null;
                    }
                    var plp = new MemoryStream();
                    for (var chunk = reader.ReadUInt32(); chunk > 0; chunk = reader.ReadUInt32())
                    {
                        plp.Write(reader.ReadBytes((int)chunk));
                    }
                    bytes = plp.ToArray();
                }
                else
                {
                    var length = reader.ReadUInt16();
                    if (length == 0xFFFF)
                    {
                        return null;
                    }
                    bytes = reader.ReadBytes(length);
                }
                return !text ? bytes : type is 0xE7 or 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
            case 0x26: case 0x68: case 0x6D:
                reader.ReadByte();
                var size = reader.ReadByte();
                var value = reader.ReadBytes(size);
                return size switch
                {
                    0 => null,
                    1 => value[0],
                    2 => BinaryPrimitives.ReadInt16LittleEndian(value),
                    4 when type == 0x6D => BinaryPrimitives.ReadSingleLittleEndian(value),
                    4 => BinaryPrimitives.ReadInt32LittleEndian(value),
                    _ when type == 0x6D => BinaryPrimitives.ReadDoubleLittleEndian(value),
                    _ => BinaryPrimitives.ReadInt64LittleEndian(value),
                };
            default:
                // Other parameter types, such as decimal, datetime2 or uniqueidentifier, are not
                // read. The exception escapes Rpc and ServeAsync, so the connection is closed
                // instead of getting an error token as SQL Server would send.
                throw new NotSupportedException($"TDS type 0x{type:X2} is not supported by the stand-in.");
        }
    }

    private static void Run(SqliteConnection database, string sql, Dictionary<string, object> parameters, MemoryStream response, bool inProcedure)
    {
        var done = inProcedure ? (byte)0xFF : (byte)0xFD;
        try
        {
            using var command = new SqliteCommand(sql, database);
            foreach (var (name, value) in parameters)
            {
                command.Parameters.AddWithValue("@" + name, value ?? DBNull.Value);
            }
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount == 0)
                {
                    continue;
                }
                var rows = new List<object[]>();
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
                WriteResult(response, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToArray(), rows);
                WriteDone(response, done, 0x10 | 0x01, rows.Count);
            }
            while (reader.NextResult());
            WriteDone(response, done, 0x10, Math.Max(reader.RecordsAffected, 0));
        }
        catch (Exception e)
        {
            WriteError(response, 50000, 16, e.Message);
            WriteDone(response, done, 0x02, 0);
        }
        if (inProcedure)
        {
            // The return status is always 0 whatever the stored body does, where SQL Server
            // reports the procedure's RETURN value.
            WriteToken(response, 0x79, new byte[4], withLength: false);
            WriteDone(response, 0xFE, 0, 0);
        }
    }

    private static void WriteResult(MemoryStream response, string[] names, List<object[]> rows)
    {
        // A column is bigint or float when all its values are, varbinary for blobs, else text.
        var types = names.Select((_, i) =>
        {
            var values = rows.Select(r => r[i]).Where(v => v is not DBNull).ToList();
            // Types come only from this result's own values. SQLite integers kept for bit or date
            // columns arrive as bigint, text dates arrive as nvarchar, and a column with only
            // nulls or no rows is nvarchar(max), where SQL Server would report the declared column
            // type.
            return values.Count > 0 && values.All(v => v is long) ? 0x26
                : values.Count > 0 && values.All(v => v is long or double) ? 0x6D
                : values.Count > 0 && values.All(v => v is byte[]) ? 0xA5 : 0xE7;
        }).ToArray();

        response.WriteByte(0x81);
        WriteUInt16(response, names.Length);
        for (var i = 0; i < names.Length; i++)
        {
            response.Write(new byte[] { 0, 0, 0, 0, 0x01, 0x00, (byte)types[i] });
            if (types[i] is 0x26 or 0x6D)
            {
                response.WriteByte(8);
            }
            else
            {
                WriteUInt16(response, 0xFFFF);
                if (types[i] == 0xE7)
                {
                    response.Write(Collation);
                }
            }
            response.WriteByte((byte)names[i].Length);
            response.Write(Encoding.Unicode.GetBytes(names[i]));
        }

        foreach (var row in rows)
        {
            response.WriteByte(0xD1);
            for (var i = 0; i < names.Length; i++)
            {
                var value = row[i];
                if (types[i] is 0x26 or 0x6D)
                {
                    response.WriteByte((byte)(value is DBNull ? 0 : 8));
                    if (value is not DBNull)
                    {
                        var bytes = new byte[8];
                        if (types[i] == 0x26) BinaryPrimitives.WriteInt64LittleEndian(bytes, (long)value);
                        else BinaryPrimitives.WriteDoubleLittleEndian(bytes, Convert.ToDouble(value));
                        response.Write(bytes);
                    }
                    continue;
                }
                if (value is DBNull)
                {
                    response.Write(BitConverter.GetBytes(ulong.MaxValue));
                    continue;
                }
                var data = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                response.Write(BitConverter.GetBytes((ulong)data.Length));
                if (data.Length > 0)
                {
                    response.Write(BitConverter.GetBytes((uint)data.Length));
                    response.Write(data);
                }
                response.Write(new byte[4]);
            }
        }
    }

    private static void WriteError(MemoryStream response, int number, byte severity, string message)
    {
        var error = new MemoryStream();
        error.Write(BitConverter.GetBytes(number));
        error.WriteByte(1);
        error.WriteByte(severity);
        WriteUInt16(error, message.Length);
        error.Write(Encoding.Unicode.GetBytes(message));
        var server = Encoding.Unicode.GetBytes("stand-in");
        error.WriteByte((byte)(server.Length / 2));
        error.Write(server);
        error.WriteByte(0);
        error.Write(BitConverter.GetBytes(1));
        WriteToken(response, 0xAA, error.ToArray());
    }

    private static void WriteEnvChange(MemoryStream response, byte type, byte[] value, int lengthPrefix)
    {
        var change = new MemoryStream();
        change.WriteByte(type);
        change.WriteByte((byte)lengthPrefix);
        change.Write(value);
        change.WriteByte(0);
        WriteToken(response, 0xE3, change.ToArray());
    }

    private static void WriteDone(MemoryStream response, byte token, int status, long rowCount)
    {
        response.WriteByte(token);
        WriteUInt16(response, status);
        WriteUInt16(response, 0xC1);
        response.Write(BitConverter.GetBytes(rowCount));
    }

    private static void WriteToken(MemoryStream response, byte token, byte[] data, bool withLength = true)
    {
        response.WriteByte(token);
        if (withLength)
        {
            WriteUInt16(response, data.Length);
        }
        response.Write(data);
    }

    private static void WriteUInt16(MemoryStream stream, int value) => stream.Write(BitConverter.GetBytes((ushort)value));

    private static void WriteUInt16BigEndian(MemoryStream stream, int value)
    {
        stream.WriteByte((byte)(value >> 8));
        stream.WriteByte((byte)value);
    }

    private static int AllHeadersLength(byte[] body) => BinaryPrimitives.ReadInt32LittleEndian(body);

    private static string Ucs2(byte[] body, int from, int to) => Encoding.Unicode.GetString(body, from, to - from);
}
