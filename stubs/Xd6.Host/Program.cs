// The start: the phone stand-in runs the app, one command a line from standard input.
using System;
using Xd6.Host;

var phone = new Phone();
Console.WriteLine(phone.Screen());
Console.WriteLine("Commands: tap N, type N TEXT, set N VALUE, back, yes, no, quit");
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    Console.WriteLine(phone.Execute(line));
}
