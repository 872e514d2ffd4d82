using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene is static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts level "ballon" as the program does: no preferences, no network, printed lines caught.
public abstract class prueba
{
	protected const string enlace = "https://link.example/";
	readonly StringWriter salida = new StringWriter ();

	protected prueba ()
	{
		Console.SetOut (salida);
		PlayerPrefs.DeleteAll ();
		PlayerLoop.quit = false;
		Environment.SetEnvironmentVariable ("UNITY_NETWORK", null);
		escenas.registrar ();
		cargar ("ballon");
	}

	protected static scheduler juego => (scheduler)GameObject.Find ("sceneScheduler").GetComponent (typeof (scheduler));
	protected static int puntos => int.Parse (GameObject.Find ("score").GetComponent<tk2dTextMesh> ().text);
	protected static string sprite (GameObject objeto) => objeto.GetComponent<tk2dSprite> ().CurrentSprite.name;
	protected static bool enEscena (GameObject objeto) => PlayerLoop.Active ().Contains (objeto);

	protected static void frame () => PlayerLoop.Frame (escenas.paso);

	protected static void cargar (string nivel)
	{
		Application.LoadLevel (nivel);
		frame ();
	}

	protected static void tocar (GameObject objeto)
	{
		Input.tap = objeto.transform.position;
		frame ();
	}

	// The lines printed since the last call.
	protected string leer ()
	{
		var lineas = salida.ToString ();
		salida.GetStringBuilder ().Clear ();
		return lineas;
	}

	// A flying balloon of the wanted colour or of another, brought in front of the rest.
	protected static GameObject elegir (bool deseado)
	{
		GameObject globo;
		for (var i = 0; (globo = GameObject.FindGameObjectsWithTag ("ballon").FirstOrDefault (g => g.name == "ballon(Clone)" && sprite (g) == juego.spriteActual == deseado)) == null; i++) {
			Assert.True (i < 600, "no such balloon is released");
			frame ();
		}
		globo.transform.position = new Vector3 (0, 0, -1);
		frame ();
		return globo;
	}

	// The stand-in network serves these files of games.example/adsInterstitial, each holding the link.
	protected static void red (params string[] archivos)
	{
		var carpeta = Directory.CreateTempSubdirectory ().FullName;
		var anuncios = Directory.CreateDirectory (Path.Combine (carpeta, "games.example", "adsInterstitial")).FullName;
		foreach (var archivo in archivos)
			File.WriteAllText (Path.Combine (anuncios, archivo), enlace);
		Environment.SetEnvironmentVariable ("UNITY_NETWORK", carpeta);
	}
}
