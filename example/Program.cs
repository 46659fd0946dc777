// The game's start: loads Splash and plays the player's actions from standard input.
using System;

Host.start ();
string line;
while ((line = Console.ReadLine ()) != null) {
	try {
		Host.act (line);
	} catch (Exception e) {
		Console.WriteLine ("cannot do \"" + line.Trim () + "\": " + e.Message);
	}
}
