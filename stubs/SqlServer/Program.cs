// Stand-in for SQL Server, which can't be had here: a small TDS listener on 127.0.0.1 that takes
// System.Data.SqlClient's connection and its stored-procedure calls, runs each on MariaDB as
// CALL name(), and sends every result set back with its rows, column names, types and NULLs.
// Only what HomeRepository uses: RPC without parameters, no SQL batches, no TLS. The MariaDB
// database is the one that the connection string names (Initial Catalog).
// Usage: SqlServer PORT "MARIADB-CONNECTION-STRING"
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

int port = int.Parse(args[0]);
string mariaDb = args[1];
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

async Task Serve(TcpClient client)
{
    using (client)
    {
        var stream = client.GetStream();
        string database = "";
        try
        {
            while (true)
            {
                var (type, body) = await ReadMessage(stream);
                var reply = new MemoryStream();
                var w = new BinaryWriter(reply);
                switch (type)
                {
                    case 0x12: PreLogin(w); break;
                    case 0x10:
                        database = Encoding.Unicode.GetString(body, BitConverter.ToUInt16(body, 68), BitConverter.ToUInt16(body, 70) * 2);
                        LoginAck(w);
                        break;
                    case 0x03:
                        try { await Call(body, database, w); }
                        catch (Exception ex)
                        {
                            reply.SetLength(0);
                            Error(w, ex is MySqlException my ? my.Number : 50000, ex.Message);
                            Done(w, 0xFE, 0x02, 0, 0);
                        }
                        break;
                    default:
                        Error(w, 50000, $"The SQL Server stand-in serves only stored-procedure calls, not message type {type}.");
                        Done(w, 0xFD, 0x02, 0, 0);
                        break;
                }
                w.Flush();
                await Send(stream, reply.ToArray());
            }
        }
        catch (Exception ex) when (ex is EndOfStreamException or IOException) { }
    }
}

// One message, put together from its packets: 8-byte header, status bit 0x01 on the last one.
static async Task<(int, byte[])> ReadMessage(Stream stream)
{
    var body = new MemoryStream();
    var header = new byte[8];
    do
    {
        await stream.ReadExactlyAsync(header);
        var part = new byte[(header[2] << 8 | header[3]) - 8];
        await stream.ReadExactlyAsync(part);
        body.Write(part);
    } while ((header[1] & 0x01) == 0);
    return (header[0], body.ToArray());
}

// A tabular response (type 0x04) in packets of at most 4096 bytes, the size every client takes.
static async Task Send(Stream stream, byte[] data)
{
    const int room = 4096 - 8;
    byte id = 1;
    for (int at = 0; ; at += room)
    {
        int n = Math.Min(room, data.Length - at);
        bool last = at + n == data.Length;
        var packet = new byte[n + 8];
        packet[0] = 0x04;
        packet[1] = (byte)(last ? 0x01 : 0x00);
        packet[2] = (byte)((n + 8) >> 8);
        packet[3] = (byte)(n + 8);
        packet[5] = 0x34;
        packet[6] = id++;
        Array.Copy(data, at, packet, 8, n);
        await stream.WriteAsync(packet);
        if (last) return;
    }
}

// Options VERSION, ENCRYPTION (2: not supported, so the client stays in clear) and MARS (off).
static void PreLogin(BinaryWriter w)
{
    w.Write(new byte[] { 0x00, 0, 16, 0, 6, 0x01, 0, 22, 0, 1, 0x04, 0, 23, 0, 1, 0xFF });
    w.Write(new byte[] { 15, 0, 0x07, 0xD0, 0, 0, 2, 0 });
}

static void LoginAck(BinaryWriter w)
{
    const string name = "SqlServer stand-in";
    w.Write((byte)0xAD);
    w.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
    w.Write((byte)1);
    w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4, big-endian
    BVarChar(w, name);
    w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
    Done(w, 0xFD, 0, 0, 0);
}

// RPC: ALL_HEADERS, the procedure's name as written ("[dbo].[get_home_page_info]"), 2 option
// bytes; the call's parameters are not read.
async Task Call(byte[] body, string database, BinaryWriter w)
{
    int at = BitConverter.ToInt32(body, 0);
    string name = Encoding.Unicode.GetString(body, at + 2, BitConverter.ToUInt16(body, at) * 2);
    string procedure = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
    var settings = new MySqlConnectionStringBuilder(mariaDb) { Database = database };
    await using var connection = new MySqlConnection(settings.ConnectionString);
    await connection.OpenAsync();
    await using var command = new MySqlCommand($"CALL `{procedure.Replace("`", "``")}`()", connection);
    await using var reader = await command.ExecuteReaderAsync();
    do
    {
        // The status result that ends every CALL has no columns.
        if (reader.FieldCount == 0) continue;
        var plp = new bool[reader.FieldCount];
        w.Write((byte)0x81);
        w.Write((ushort)plp.Length);
        for (int i = 0; i < plp.Length; i++)
        {
            w.Write(0u);            // user type
            w.Write((ushort)0x01);  // nullable
            plp[i] = TypeInfo(w, reader.GetFieldType(i));
            BVarChar(w, reader.GetName(i));
        }
        ulong rows = 0;
        while (await reader.ReadAsync())
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < plp.Length; i++) Value(w, plp[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
            rows++;
        }
        Done(w, 0xFF, 0x11, 0xC1, rows);
    } while (await reader.NextResultAsync());
    w.Write((byte)0x79);
    w.Write(0);
    Done(w, 0xFE, 0, 0xE0, 0);
}

// int and bigint as INTN, tinyint(1) as BITN, DATETIME as DATETIMN, double as FLTN; anything
// else as NVARCHAR(MAX) with collation SQL_Latin1_General_CP1_CI_AS. Returns whether the column
// is NVARCHAR(MAX), whose values go in PLP form.
static bool TypeInfo(BinaryWriter w, Type type)
{
    if (type == typeof(int)) w.Write(new byte[] { 0x26, 4 });
    else if (type == typeof(long)) w.Write(new byte[] { 0x26, 8 });
    else if (type == typeof(bool)) w.Write(new byte[] { 0x68, 1 });
    else if (type == typeof(DateTime)) w.Write(new byte[] { 0x6F, 8 });
    else if (type == typeof(double)) w.Write(new byte[] { 0x6D, 8 });
    else { w.Write(new byte[] { 0xE7, 0xFF, 0xFF, 0x09, 0x04, 0xD0, 0x00, 0x34 }); return true; }
    return false;
}

static void Value(BinaryWriter w, bool plp, object value)
{
    if (value == null)
    {
        if (plp) w.Write(ulong.MaxValue);
        else w.Write((byte)0);
        return;
    }
    switch (plp ? null : value)
    {
        case int i: w.Write((byte)4); w.Write(i); break;
        case long l: w.Write((byte)8); w.Write(l); break;
        case bool b: w.Write((byte)1); w.Write(b); break;
        case double d: w.Write((byte)8); w.Write(d); break;
        case DateTime t:
            w.Write((byte)8);
            w.Write((t.Date - new DateTime(1900, 1, 1)).Days);
            w.Write((uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
            break;
        default:
            // PLP: the total length, one chunk, then a zero-length chunk that ends it.
            var bytes = Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
            w.Write((ulong)bytes.Length);
            if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
            w.Write(0);
            break;
    }
}

static void Error(BinaryWriter w, int number, string message)
{
    const string server = "SqlServer stand-in";
    w.Write((byte)0xAA);
    w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
    w.Write(number);
    w.Write((byte)1);   // state
    w.Write((byte)16);  // class: an error the caller gets as SqlException
    w.Write((ushort)message.Length);
    w.Write(Encoding.Unicode.GetBytes(message));
    BVarChar(w, server);
    BVarChar(w, "");
    w.Write(0);
}

static void Done(BinaryWriter w, byte token, ushort status, ushort command, ulong rows)
{
    w.Write(token);
    w.Write(status);
    w.Write(command);
    w.Write(rows);
}

static void BVarChar(BinaryWriter w, string text)
{
    w.Write((byte)text.Length);
    w.Write(Encoding.Unicode.GetBytes(text));
}
