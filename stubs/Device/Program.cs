// The phone: starts the app at its launcher activity and reads one command a line from standard input,
// printing after each what changed on screen (see Phone for the commands).
using System;
using Stubs.Device;

var phone = new Phone(Environment.GetEnvironmentVariable("HEALTHBOOKING_DATA") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "healthbooking-data")) { Strict = false };
Console.WriteLine(phone.Start());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "quit") break;
    if (line.Trim() == "") continue;
    Console.WriteLine("> " + line);
    try { Console.WriteLine(phone.Run(line)); }
    catch (Exception e) { Console.WriteLine("error: " + e.Message); }
}
