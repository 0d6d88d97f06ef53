// SQL Server stand-in. SQL Server can't be had on these machines, so this small server speaks
// TDS 7.4 on a loopback port to the real Microsoft.Data.SqlClient the service uses, and answers
// the statements the service sends from the tenant databases described in the data files
// (data/*.json, read at start; changes live in memory until it stops). It is no SQL engine.
//
//   dotnet run --project stubs/SqlServerStandIn -- [port] [data folder]     (default 14330, data/)
using System.Net;
using System.Net.Sockets;
using SqlServerStandIn;

var port = args.Length > 0 ? int.Parse(args[0]) : 14330;
var folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
var databases = Database.LoadAll(folder);
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port} with {string.Join(", ", databases.Keys)}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    client.NoDelay = true;
    _ = Task.Run(() => new TdsConnection(client, databases).Run());
}
