// The editor's part, played by the start: the levels "preload" and "ballon" and the prefabs that the
// game loads, built as plain objects, and the frames run at a fixed step. Art and sound are blank.
using System;
using System.Linq;
using UnityEngine;

public static class escenas
{
	public const float paso = 1 / 60f;

	// The game ships for Android.
	public static void registrar ()
	{
		Application.platform = RuntimePlatform.Android;
		PlayerLoop.levels ["preload"] = () => new GameObject ("preload").AddComponent<preload> ();
		PlayerLoop.levels ["ballon"] = nivelBallon;
		globo ("ballon", "globo_rojo");
		globo ("ballonArcoIris", "globo_arcoiris").GetComponent<ballon> ().esArcoIris = true;
		Resources.Add ("fireWorks").AddComponent<fireWorks> ();
		Resources.Add ("explocionGlobo");
		Resources.Add ("loading");
		Resources.Add ("adMobInterstitial").AddComponent<AdMobControllerInterstitial> ();
		interstitial ("bannerInterstitial");
		interstitial ("bannerInterstitialWeb");
	}

	static void nivelBallon ()
	{
		var camara = objeto ("Main Camera", 0, 0, -10);
		camara.tag = "MainCamera";
		camara.AddComponent<Camera> ();
		var juego = new GameObject ("sceneScheduler");
		juego.AddComponent<AudioSource> ();
		var planificador = juego.AddComponent<scheduler> ();
		planificador.sonido = sonidos (new GameObject ("audioFx").AddComponent<audioFx> ());
		planificador.sonidoSecundario = sonidos (new GameObject ("audioSecondFx").AddComponent<audioSecondFx> ());
		planificador.scoreValue = objeto ("score", 250, 1000, -5).AddComponent<tk2dTextMesh> ();
		planificador.scoreValue.text = "0";
		planificador.ballonWanted = objeto ("ballonWanted", 0, 1000, -5).AddComponent<tk2dSprite> ();
		planificador.alertAnim = objeto ("alert", 0, 900, -5).AddComponent<Animation> ();
		planificador.soundSprite = boton ("soundButton", -300, 1000, "onSound", juego).AddComponent<tk2dSprite> ();
		planificador.fxSprite = boton ("fxButton", -180, 1000, "onFx", juego).AddComponent<tk2dSprite> ();
	}

	static GameObject globo (string nombre, string sprite)
	{
		var globo = Resources.Add (nombre);
		globo.tag = "ballon";
		globo.AddComponent<ballon> ();
		globo.AddComponent<tk2dSprite> ().SetSprite (sprite);
		globo.AddComponent<BoxCollider> ().size = new Vector3 (120, 160, 1);
		return globo;
	}

	// A banner's frame; the sprite of the banner goes under it, and its cross closes it.
	static void interstitial (string nombre)
	{
		var prefab = Resources.Add (nombre);
		boton ("cross", 200, 350, "onCerrarRanking", null).transform.parent = prefab.transform;
	}

	public static GameObject boton (string nombre, float x, float y, string mensaje, GameObject destino)
	{
		var boton = objeto (nombre, x, y, -8);
		boton.AddComponent<BoxCollider> ().size = new Vector3 (100, 100, 1);
		var tk2d = boton.AddComponent<tk2dButton> ();
		tk2d.targetObject = destino;
		tk2d.messageName = mensaje;
		return boton;
	}

	static GameObject objeto (string nombre, float x, float y, float z)
	{
		var objeto = new GameObject (nombre);
		objeto.transform.position = new Vector3 (x, y, z);
		return objeto;
	}

	// Blank clips, named as the fields that hold them, on the object's AudioSource.
	static T sonidos<T> (T fuente) where T : Component
	{
		fuente.gameObject.AddComponent<AudioSource> ();
		foreach (var campo in typeof (T).GetFields ().Where (c => c.FieldType == typeof (AudioClip)))
			campo.SetValue (fuente, new AudioClip { name = campo.Name });
		return fuente;
	}

	public static void esperar (float segundos)
	{
		for (var i = 0; i < Math.Round (segundos / paso) && !PlayerLoop.quit; i++)
			PlayerLoop.Frame (paso);
	}

	// The screen's stand-in: each active object's name, sprite or text and position.
	public static void mostrar ()
	{
		Console.WriteLine ("level " + Application.loadedLevelName);
		foreach (var g in PlayerLoop.Active ()) {
			var p = g.transform.position;
			var padre = g.transform.parent != null ? " under " + g.transform.parent.gameObject.name : "";
			var dibujo = g.GetComponent<tk2dSprite> ()?.CurrentSprite.name ?? g.GetComponent<tk2dTextMesh> ()?.text;
			Console.WriteLine (FormattableString.Invariant ($"{g.name}{padre} {dibujo} ({p.x:0}, {p.y:0}, {p.z:0})"));
		}
	}
}
