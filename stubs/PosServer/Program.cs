// Stand-in for the POS loyalty server that the client library calls.
// Arguments: [--urls URL[;URL]] [path of the data file, data.json beside the program by default].
var urls = "http://127.0.0.1:7001";
var dataPath = Path.Combine(AppContext.BaseDirectory, "data.json");
for (var i = 0; i < args.Length; i++)
{
    if (args[i] == "--urls" && i + 1 < args.Length)
    {
        urls = args[++i];
    }
    else
    {
        dataPath = args[i];
    }
}

var app = await Stubs.PosServer.StartAsync(dataPath, urls.Split(';'));
await app.WaitForShutdownAsync();
