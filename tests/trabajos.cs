/*
 * Each test drives the game through frames of escenas.paso, taps and the helpers of prueba,
 * starting in level "ballon" with no stored preferences and no network. It then checks what the
 * game leaves behind: sprite names, the score text, stored preferences, the loaded level and the
 * lines printed for sounds, animations, links and ads. A wait of S seconds runs Math.Round(S × 60)
 * frames, so time bounds such as 1.08 to 1.12 s leave a frame or two of slack on either side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// One test a job of the game, run through the frames, taps and buttons as the program runs them.
public class trabajos : prueba
{
	[Fact]
	public void preload_opens_the_game_after_two_seconds ()
	{
		cargar ("preload");
		escenas.esperar (1.9f);
		Assert.Equal ("preload", Application.loadedLevelName);
		// After 1.9 s the level is still preload, and after 2.1 s it is ballon, so the switch
		// comes at two seconds, give or take 0.1 s.
		escenas.esperar (0.2f);
		Assert.Equal ("ballon", Application.loadedLevelName);
	}

	[Fact]
	public void start_follows_the_stored_sound_and_picks_a_wanted_colour ()
	{
		// Behaviours get Start only on their first frame, so the music line and the ON sprites are
		// checked after one more frame, while no preference is stored yet.
		frame ();
		Assert.Contains ("music playing", leer ());
		Assert.Equal ("sound_music_ON", sprite (GameObject.Find ("soundButton")));
		Assert.Equal ("sound_fx_ON", sprite (GameObject.Find ("fxButton")));
		Assert.Matches ("^globo_", juego.spriteActual);
		Assert.Equal ("ui_" + juego.spriteActual, sprite (GameObject.Find ("ballonWanted")));
		PlayerPrefs.SetInt ("sound", 0);
		PlayerPrefs.SetInt ("fx", 0);
		// Reloading rebuilds the scene from escenas at the end of this frame, and the extra frame
		// runs Start with sound and fx now stored as 0.
		cargar ("ballon");
		frame ();
		Assert.Contains ("music stopped", leer ());
		Assert.Equal ("sound_music_OFF", sprite (GameObject.Find ("soundButton")));
		Assert.Equal ("sound_fx_OFF", sprite (GameObject.Find ("fxButton")));
	}

	[Fact]
	public void balloons_are_released_on_their_timers ()
	{
		// Where(vistos.Add) passes each balloon only once, on the frame it first shows up.
		var vistos = new HashSet<GameObject> ();
		// arcoIris stays 0 until the first rainbow clone is seen, and then holds its delay in
		// seconds since the start.
		float inicio = Time.time, ultimoDeseado = inicio, arcoIris = 0;
		var globos = 0;
		while (Time.time - inicio < 60) {
			frame ();
			foreach (var globo in GameObject.FindGameObjectsWithTag ("ballon").Where (vistos.Add))
				if (globo.name == "ballonArcoIris(Clone)")
					arcoIris = arcoIris > 0 ? arcoIris : Time.time - inicio;
				else if (Time.time - inicio < 10) {
					globos++;
					Assert.Matches ("^globo_", sprite (globo));
					if (sprite (globo) == juego.spriteActual) {
						// Each wanted-colour balloon must come within 0.55 s (33 frames) of the
						// previous one, or of the start.
						Assert.InRange (Time.time - ultimoDeseado, 0, 0.55f);
						ultimoDeseado = Time.time;
					}
				}
		}
		// Over the first 10 s, 29 to 71 ordinary balloons means an average gap of about 0.14 to
		// 0.34 s.
		Assert.InRange (globos, 29, 71);
		// A value of 0 would mean no rainbow balloon appeared, and it falls outside this range.
		Assert.InRange (arcoIris, 20, 60);
	}

	[Fact]
	public void alert_comes_before_each_change_of_the_wanted_colour ()
	{
		frame ();
		leer ();
		float cambio = Time.time, alerta = 0;
		for (var cambios = 0; cambios < 5;) {
			frame ();
			// No interval between changes may exceed 9 s plus about one frame, which is 1/60 ≈
			// 0.017 s.
			Assert.True (Time.time - cambio <= 9.02f);
			var lineas = leer ();
			// The alert animation and the alert sound come in the same frame, and at most once
			// between two changes.
			if (lineas.Contains ("animation played: alert")) {
				Assert.Contains ("sound: alertaClip", lineas);
				Assert.Equal (0, alerta);
				alerta = Time.time;
			}
			// A printed line naming spriteActual marks a change. It must come at least 5 s after
			// the previous change and 65 to 67 frames (1.08 to 1.12 s) after the alert.
			if (lineas.Contains ("spriteActual")) {
				Assert.True (Time.time - cambio >= 5);
				Assert.InRange (Time.time - alerta, 1.08f, 1.12f);
				Assert.Equal ("ui_" + juego.spriteActual, sprite (GameObject.Find ("ballonWanted")));
				cambio = Time.time;
				alerta = 0;
				cambios++;
			}
		}
	}

	[Fact]
	public void balloons_enter_climb_sway_and_leave ()
	{
		// Instantiate sends Awake at once because the clones are in the scene, and Start follows
		// on the next frame.
		var arcoIris = (GameObject)Object.Instantiate (Resources.Load ("ballonArcoIris"));
		var globo = (GameObject)Object.Instantiate (Resources.Load ("ballon"));
		frame ();
		var a = arcoIris.transform.position;
		var g = globo.transform.position;
		Assert.InRange (a.x, -1, 1);
		// One frame from y = -1100 at 500 units a second gives -1100 + 500/60 ≈ -1091.67.
		Assert.Equal (-1100 + 500 * escenas.paso, a.y, 2);
		// The ordinary balloon either sits within a unit of x = ±646, or has risen 2.5 units (150
		// × 1/60) from y = -1100.
		Assert.True (Math.Abs (Math.Abs (g.x) - 646) < 1 || g.y == -1100 + 150 * escenas.paso);
		escenas.esperar (1);
		Assert.InRange (globo.transform.position.y - g.y, 149.9f, 150.1f);
		Assert.NotEqual (g.x, globo.transform.position.x);
		Assert.False (arcoIris.transform.rotation.Equals (Quaternion.identity) && globo.transform.rotation.Equals (Quaternion.identity));
		escenas.esperar (3.7f);
		// About 4.72 s in (283 frames) the rainbow balloon is still present, and by about 4.92 s
		// it is gone.
		Assert.True (enEscena (arcoIris));
		escenas.esperar (0.2f);
		Assert.False (enEscena (arcoIris));
		escenas.esperar (12);
		Assert.False (enEscena (globo));
	}

	[Fact]
	public void popping_a_wanted_balloon_scores ()
	{
		// elegir has put the balloon at z -1, so the ray from the camera at z -10 hits it before
		// any other collider that holds that point.
		var globo = elegir (true);
		leer ();
		tocar (globo);
		Assert.Equal (1, puntos);
		Assert.NotNull (GameObject.Find ("explocionGlobo(Clone)"));
		Assert.Matches ("sound: clip[0-9]+ on audioFx", leer ());
		Assert.False (enEscena (globo));
	}

	[Fact]
	public void a_rainbow_balloon_pops_every_balloon ()
	{
		var arcoIris = (GameObject)Object.Instantiate (Resources.Load ("ballonArcoIris"));
		frame ();
		// The balloon is moved in front before the tap, as elegir does for ordinary balloons.
		arcoIris.transform.position = new Vector3 (0, 0, -1);
		tocar (arcoIris);
		Assert.NotNull (GameObject.Find ("fireWorks(Clone)"));
		var inicio = Time.time;
		for (var i = 0; i < 30 && puntos == 0; i++)
			frame ();
		// The first point arrives 18 or 19 frames after the tap.
		Assert.InRange (Time.time - inicio, 0.29f, 0.32f);
		// All are counted at once, then one more as the first pops.
		var globos = puntos - 1;
		// For example, a first score of 5 gives 4 balloons, so the test waits 0.45 s (27 frames)
		// and then expects 8.
		escenas.esperar (globos * 0.1f + 0.05f);
		Assert.Equal (2 * globos, puntos);
		Assert.Null (GameObject.Find ("fireWorks(Clone)"));
	}

	[Fact]
	public void a_wrong_balloon_offline_ends_in_the_ranking ()
	{
		// One wanted balloon is popped first, so the lost round has a score of 1 to save.
		tocar (elegir (true));
		var globo = elegir (false);
		leer ();
		tocar (globo);
		var lineas = leer ();
		Assert.Contains ("sound: perdiClip", lineas);
		Assert.Equal (1, PlayerPrefs.GetFloat ("puntos"));
		// With UNITY_NETWORK unset there is no reachable network, and ranking is loaded by the end
		// of the frame of the tap.
		Assert.Equal ("ranking", Application.loadedLevelName);
	}

	[Fact]
	public void a_served_banner_waits_for_its_cross ()
	{
		red ("adInterstitialballoons.html", "bannerInterstitalballoons.png");
		tocar (elegir (false));
		escenas.esperar (0.1f);
		// After 6 frames the loading clone is present, and the banner sprite hangs under the
		// bannerInterstitial clone.
		Assert.NotNull (GameObject.Find ("loading(Clone)"));
		Assert.Equal ("bannerInterstitial(Clone)", GameObject.Find ("banner").transform.parent.gameObject.name);
		var cruz = GameObject.Find ("cross");
		Assert.Same (GameObject.Find ("sceneScheduler"), cruz.GetComponent<tk2dButton> ().targetObject);
		var globos = GameObject.FindGameObjectsWithTag ("ballon").Length;
		escenas.esperar (6);
		Assert.Equal ("ballon", Application.loadedLevelName);
		// While the banner waits, the number of balloons never grows.
		Assert.True (GameObject.FindGameObjectsWithTag ("ballon").Length <= globos);
		tocar (cruz);
		Assert.Equal ("ranking", Application.loadedLevelName);
	}

	[Fact]
	public void no_banner_falls_back_to_admob ()
	{
		// The folder exists, so the network is reachable, but every URL under it gives 404.
		red ();
		tocar (elegir (false));
		escenas.esperar (1.1f);
		Assert.Contains ("interstitial shown: YOUR_ADMOB_AD_UNIT_ID", leer ());
		Assert.NotNull (GameObject.Find ("adMobInterstitial(Clone)"));
		escenas.esperar (3.8f);
		// Ranking follows between 4.9 and 5.2 s after the lost tap.
		Assert.Equal ("ballon", Application.loadedLevelName);
		escenas.esperar (0.3f);
		Assert.Equal ("ranking", Application.loadedLevelName);
	}

	[Fact]
	public void tapping_the_banner_opens_its_link ()
	{
		red ("adInterstitial800x600balloons.html", "bannerInterstital800x600balloons.png");
		juego.StartCoroutine (juego.cargarBannerWeb ());
		escenas.esperar (0.1f);
		leer ();
		// The new button at (0, 0, -8) has no target, so it does nothing by itself and only puts a
		// collider under the tap; the printed URL is the link that red wrote into each file.
		tocar (escenas.boton ("bannerBlanco", 0, 0, null, null));
		Assert.Contains ("URL opened: " + enlace, leer ());
		// The banner shown after a lost round opens its link too.
		cargar ("ballon");
		red ("adInterstitialballoons.html", "bannerInterstitalballoons.png");
		tocar (elegir (false));
		escenas.esperar (0.1f);
		tocar (escenas.boton ("bannerBlanco", 0, 0, null, null));
		Assert.Contains ("URL opened: " + enlace, leer ());
	}

	[Fact]
	public void the_web_banner_or_the_web_ranking ()
	{
		red ("adInterstitial800x600balloons.html", "bannerInterstital800x600balloons.png");
		juego.StartCoroutine (juego.cargarBannerWeb ());
		escenas.esperar (0.1f);
		Assert.Equal ("bannerInterstitialWeb(Clone)", GameObject.Find ("banner").transform.parent.gameObject.name);
		Assert.Same (GameObject.Find ("sceneScheduler"), GameObject.Find ("cross").GetComponent<tk2dButton> ().targetObject);
		// The network is given either no files, or the page without its image. In both cases the
		// web path loads rankingWeb within 0.1 s.
		foreach (var archivos in new[] { new string[0], new[] { "adInterstitial800x600balloons.html" } }) {
			cargar ("ballon");
			red (archivos);
			juego.StartCoroutine (juego.cargarBannerWeb ());
			escenas.esperar (0.1f);
			Assert.Equal ("rankingWeb", Application.loadedLevelName);
		}
	}

	[Fact]
	public void the_music_button_flips_music_and_keeps_the_choice ()
	{
		frame ();
		leer ();
		// The tap reaches soundButton's collider, and its tk2dButton sends onSound to
		// sceneScheduler.
		tocar (GameObject.Find ("soundButton"));
		Assert.Contains ("music stopped", leer ());
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		cargar ("ballon");
		frame ();
		Assert.Equal ("sound_music_OFF", sprite (GameObject.Find ("soundButton")));
		leer ();
		tocar (GameObject.Find ("soundButton"));
		Assert.Contains ("music playing", leer ());
		Assert.Equal ("sound_music_ON", sprite (GameObject.Find ("soundButton")));
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
	}

	[Fact]
	public void effects_off_still_scores_without_a_sound ()
	{
		frame ();
		tocar (GameObject.Find ("fxButton"));
		Assert.Equal ("sound_fx_OFF", sprite (GameObject.Find ("fxButton")));
		Assert.Equal (0, PlayerPrefs.GetInt ("fx"));
		var globo = elegir (true);
		leer ();
		tocar (globo);
		Assert.Equal (1, puntos);
		// With effects off the point still counts, but no clip line is printed.
		Assert.DoesNotContain ("sound: clip", leer ());
		tocar (GameObject.Find ("fxButton"));
		Assert.Equal ("sound_fx_ON", sprite (GameObject.Find ("fxButton")));
		Assert.Equal (1, PlayerPrefs.GetInt ("fx"));
	}

	[Fact]
	public void the_score_is_saved_and_reset ()
	{
		frame ();
		juego.incrementarScore (3);
		juego.guardarPuntuacion ();
		Assert.Equal (3, PlayerPrefs.GetFloat ("puntos"));
		PlayerPrefs.SetInt ("MAXIMO", 9);
		// onReset sets nivel to 1 and removes MAXIMO, while a puntos key remains.
		juego.onReset ();
		Assert.Equal (1, PlayerPrefs.GetInt ("nivel"));
		Assert.True (PlayerPrefs.HasKey ("puntos"));
		Assert.Equal (0, PlayerPrefs.GetInt ("puntos"));
		Assert.False (PlayerPrefs.HasKey ("MAXIMO"));
	}

	[Fact]
	public void the_back_key_quits_on_android_only ()
	{
		Application.platform = RuntimePlatform.WindowsEditor;
		// Input.key is cleared at the end of every frame, so it is set again before each frame.
		Input.key = KeyCode.Escape;
		frame ();
		Assert.False (PlayerLoop.quit);
		Application.platform = RuntimePlatform.Android;
		Input.key = KeyCode.Escape;
		frame ();
		Assert.True (PlayerLoop.quit);
	}

	[Fact]
	public void sound_effects_play_as_one_shots ()
	{
		var fx = (audioFx)GameObject.Find ("audioFx").GetComponent (typeof (audioFx));
		var segundo = (audioSecondFx)GameObject.Find ("audioSecondFx").GetComponent (typeof (audioSecondFx));
		// Three hundred calls give every clip from clip1 to clip10 a chance to play, and each one
		// must appear.
		for (var i = 0; i < 300; i++)
			fx.playSonido ();
		fx.pasoNivel ();
		segundo.playAlerta ();
		segundo.playPerdi ();
		var lineas = leer ();
		for (var i = 1; i <= 10; i++)
			Assert.Contains ($"sound: clip{i} on audioFx", lineas);
		Assert.Contains ("sound: pasoNivelClip on audioFx", lineas);
		Assert.Contains ("sound: alertaClip on audioSecondFx", lineas);
		Assert.Contains ("sound: perdiClip on audioSecondFx", lineas);
	}

	[Fact]
	public void the_rate_us_buttons_close_the_prompt ()
	{
		// Instantiate remaps fields that point inside the original, so the clone's buttons target
		// the clone rather than this prefab.
		var prefab = Resources.Add ("rateUsObj");
		prefab.AddComponent<rateUs> ();
		escenas.boton ("rateNow", -100, 0, "onRateNow", prefab).transform.parent = prefab.transform;
		escenas.boton ("rateAfter", 100, 0, "onRateAfter", prefab).transform.parent = prefab.transform;
		// rateAfter goes first, because the "rate" key that rateNow stores survives into later
		// rounds.
		foreach (var boton in new[] { "rateAfter", "rateNow" }) {
			var fondo = new GameObject ("fondoNegro");
			Object.Instantiate (prefab);
			leer ();
			tocar (GameObject.Find (boton));
			Assert.False (fondo.active);
			Assert.Null (GameObject.Find ("rateUsObj(Clone)"));
			Assert.Equal (boton == "rateNow", PlayerPrefs.GetInt ("rate") == 1);
			Assert.Equal (boton == "rateNow", leer ().Contains ("URL opened: https://play.google.com/store/apps/details?id=com.example.wantedBalloons"));
		}
	}

	[Fact]
	public void the_admob_interstitial_is_shown_through_the_bridge ()
	{
		// Awake runs on instantiation, so the ad shows at once through AndroidJavaClass. The
		// Interstitial class counts a shown ad as closed.
		var admob = (GameObject)Object.Instantiate (Resources.Load ("adMobInterstitial"));
		Assert.Contains ("interstitial shown: YOUR_ADMOB_AD_UNIT_ID", leer ());
		var control = admob.GetComponent<AdMobControllerInterstitial> ();
		Assert.True (control.cerroBannerMethod ());
		control.showAdd ();
		Assert.Contains ("interstitial shown", leer ());
	}

	[Fact]
	public void a_star_pulses ()
	{
		var estrella = new GameObject ("estrella").AddComponent<estrella> ();
		float mayor = 0, menor = 9;
		for (var i = 0; i < 200; i++) {
			frame ();
			mayor = Math.Max (mayor, estrella.transform.localScale.x);
			menor = Math.Min (menor, estrella.transform.localScale.x);
		}
		// Over 200 frames the scale x peaks between escalaMaxima and escalaMaxima + 0.005, and
		// bottoms out exactly at escalaMaxima - cantidadEscala.
		Assert.InRange (mayor, estrella.escalaMaxima, estrella.escalaMaxima + 0.005f);
		Assert.Equal (estrella.escalaMaxima - estrella.cantidadEscala, menor);
		Assert.True (estrella.transform.localScale.x > menor);
	}

	[Fact]
	public void a_combo_fades_in_and_out ()
	{
		var combo = new GameObject ("combo");
		var fade = combo.AddComponent<fadeCombo> ();
		fade.miSprite = combo.AddComponent<tk2dSprite> ();
		// The alpha is 0.85 to 0.95 at 1.3 s and full by 1.45 s. It is near 0 by 3.9 s, and the
		// object is removed by 4.0 s.
		escenas.esperar (1.3f);
		Assert.InRange (fade.miSprite.color.a, 0.85f, 0.95f);
		escenas.esperar (0.15f);
		Assert.True (fade.miSprite.color.a >= 1);
		escenas.esperar (2.45f);
		Assert.InRange (fade.miSprite.color.a, 0, 0.05f);
		Assert.True (enEscena (combo));
		escenas.esperar (0.1f);
		Assert.False (enEscena (combo));
	}

	[Fact]
	public void bonsai_wheels_stop_one_after_another ()
	{
		var ruedas = Enumerable.Range (1, 3).Select (i => new GameObject ("rueda" + i).AddComponent<ruedaBonsai> ()).ToArray ();
		foreach (var rueda in ruedas)
			rueda.parar = false;
		var arbol = new GameObject ("arbol").AddComponent<arbol> ();
		(arbol.rueda1, arbol.rueda2, arbol.rueda3) = (ruedas [0], ruedas [1], ruedas [2]);
		frame ();
		var antes = ruedas [2].transform.rotation;
		frame ();
		// One frame turns the third wheel by -1 degree about z, compared to five decimals.
		Assert.Equal ((antes * Quaternion.Euler (0, 0, -1)).z, ruedas [2].transform.rotation.z, 5);
		escenas.esperar (4);
		var quietas = ruedas.Select (r => r.transform.rotation).ToArray ();
		escenas.esperar (0.5f);
		// At about 4.5 s the first wheel is still while the third still turns. At about 10 s all
		// three are still.
		Assert.Equal (quietas [0], ruedas [0].transform.rotation);
		Assert.NotEqual (quietas [2], ruedas [2].transform.rotation);
		escenas.esperar (5);
		quietas = ruedas.Select (r => r.transform.rotation).ToArray ();
		escenas.esperar (0.5f);
		Assert.Equal (quietas, ruedas.Select (r => r.transform.rotation));
	}
}
