// The start: plays the engine's part. It builds the levels, loads "preload" and runs frames at a fixed
// step, reading one command a line from standard input: wait SECONDS, tap X Y, key Escape, show.
using System;
using System.Globalization;
using UnityEngine;

escenas.registrar ();
Application.LoadLevel ("preload");
PlayerLoop.Frame (escenas.paso);
string linea;
while (!PlayerLoop.quit && (linea = Console.ReadLine ()) != null) {
	var palabras = linea.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	switch (palabras.Length > 0 ? palabras [0] : "") {
	case "wait":
		escenas.esperar (float.Parse (palabras [1], CultureInfo.InvariantCulture));
		break;
	case "tap":
		Input.tap = new Vector3 (float.Parse (palabras [1], CultureInfo.InvariantCulture), float.Parse (palabras [2], CultureInfo.InvariantCulture), 0);
		PlayerLoop.Frame (escenas.paso);
		break;
	case "key":
		Input.key = Enum.Parse<KeyCode> (palabras [1]);
		PlayerLoop.Frame (escenas.paso);
		break;
	case "show":
		escenas.mostrar ();
		break;
	default:
		Console.WriteLine ("commands: wait SECONDS, tap X Y, key Escape, show");
		break;
	}
}
