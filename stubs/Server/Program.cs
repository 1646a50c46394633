// Stand-in for the HealthBooking backend (the LocalServer http://localhost:51340 that BaseEntityBroker
// names) and for the third-party web services the app calls by address. Run with
// `dotnet run --project stubs/Server [-- URL [SEED.json]]`; point the app at it with
// HEALTHBOOKING_SERVER=http://localhost:51340/api/ and HEALTHBOOKING_WEB=http://localhost:51340/.
using HealthBooking.Server;

var app = ReplacementServer.Build(args.Length > 0 ? args[0] : ReplacementServer.DefaultUrl, args.Length > 1 ? args[1] : null);
Console.WriteLine("HealthBooking replacement server on " + string.Join(", ", app.Urls.DefaultIfEmpty(args.Length > 0 ? args[0] : ReplacementServer.DefaultUrl)));
app.Run();
