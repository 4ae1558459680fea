// The host (see Handset.cs): starts the app, then shows the screen after each line the user types.
using System;
var handset = new Phone.Handset();
for (var screen = handset.Screen(); screen != null; screen = handset.Input(Console.ReadLine() ?? "quit"))
{
    Console.WriteLine(screen);
}
