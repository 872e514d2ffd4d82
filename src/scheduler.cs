/*
 * Runs one round of a balloon-tapping game. Start restores the music and effects toggles from
 * PlayerPrefs and picks the first wanted colour. Update then spawns balloons on several
 * independent timers, each a start time paired with a random interval. Tapping a balloon of the
 * wanted colour scores, a rainbow balloon clears every tagged balloon, and any other colour ends
 * the round. Ending sets perdi, which stops the timers, saves the score and hands over to
 * terminarPantalla, which shows a downloaded banner or an AdMob interstitial before the ranking
 * scene. spriteActual links the on-screen target set by cambiarGlobo to the sprite names that
 * cambiarColor gives balloons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scheduler : MonoBehaviour
{
	/// <summary>
	/// Bounds, in seconds, of the random gap between ordinary balloons, read by crearBallon.
	/// </summary>
	private float MINIMO = 0.2f;
	private float MAXIMO = 1;
	/// <summary>
	/// Each timer field holds the Time.time at which an interval started; Update compares Time.time
	/// minus it with the matching random length.
	/// </summary>
	private float timer;
	private float timerBallon;
	private float timerBallonArcoIris;
	private float timerArcoIris;
	private RaycastHit hit;
	private Ray ray;
	private int score=0;
	public int cantGlobos;
	public float timerNivel;
	public tk2dTextMesh scoreValue;
	private bool fxOn;
	public tk2dSprite fxSprite;
	private bool soundOn;
	public tk2dSprite soundSprite;
	public audioFx sonido;
	public audioSecondFx sonidoSecundario;
	/// <summary>
	/// Wanted sprite name without its ui_ prefix, so it equals the names cambiarColor gives
	/// balloons, for example globo_rojo.
	/// </summary>
	public string spriteActual;
	private float timerCambioGlobo;
	private float randomCambioGlobo;
	public tk2dSprite ballonWanted;
	/// <summary>
	/// Lets the warning animation and sound fire once per colour cycle; it is set back to true when
	/// the colour changes.
	/// </summary>
	private bool unaVezAnim=true;
	private float timerLiberacionGlobos;
	public Animation alertAnim;
	string URL_STRING_HTML = "https://games.example/adsInterstitial/adInterstitialballoons.html";
	string URL_BANNER_HTML = "https://games.example/adsInterstitial/bannerInterstitalballoons.png";
	string URL_STRING_HTML_WEB = "https://games.example/adsInterstitial/adInterstitial800x600balloons.html";
	string URL_BANNER_HTML_WEB = "https://games.example/adsInterstitial/bannerInterstital800x600balloons.png";
	private string stringURL;
	/// <summary>
	/// cargo is set once a banner is shown and bannerNulo when the banner download fails;
	/// terminarPantalla reads both.
	/// </summary>
	private bool cargo = false;
	private bool bannerNulo=false;

	private bool perdi = false;
	string test;
	public void Start ()
	{

		
		// A missing key means a first run, so music defaults to on; a stored 0 means off and any
		// other value means on.
		if(!PlayerPrefs.HasKey("sound"))
		{
			soundOn=true;
			soundSprite.SetSprite("sound_music_ON");
			audio.Play();
		}
		else{
			if(PlayerPrefs.GetInt("sound")==0){
				soundOn=false;
				soundSprite.SetSprite("sound_music_OFF");
				audio.Stop();
			}
			else{
				soundOn=true;
				soundSprite.SetSprite("sound_music_ON");
				audio.Play();
			}
		}
		
		if(!PlayerPrefs.HasKey("fx"))
		{
			fxOn=true;
			fxSprite.SetSprite("sound_fx_ON");
		}
		else{
			if(PlayerPrefs.GetInt("fx")==0){
				fxOn=false;
				fxSprite.SetSprite("sound_fx_OFF");
			}
			else{
				fxOn=true;
				fxSprite.SetSprite("sound_fx_ON");
			}
		}

		// Starting the colour clock before choosing the colour makes the first change come 5 to 9
		// seconds after load.
		randomCambioGloboMethod ();
		cambiarGlobo ();
		
		crearBallonArcoIris ();
	}
	public void Update ()
	{
		if (!perdi) {

				if (Application.platform == RuntimePlatform.Android) {
					if (Input.GetKeyDown (KeyCode.Escape)) {
					Application.Quit ();
				}	
				}

				// The warning fires 1.1 seconds before the change: with randomCambioGlobo at 7 it
				// plays once, 5.9 seconds into the cycle.
				if (Time.time - timerCambioGlobo > (randomCambioGlobo - 1.1f) &&  (unaVezAnim)) {
					Debug.Log ("ssssssssssss");
					alertAnim.Play ();
					unaVezAnim = false;
					sonidoSecundario.playAlerta ();
				}

				if (Time.time - timerCambioGlobo > randomCambioGlobo) {

					unaVezAnim = true;
					randomCambioGloboMethod ();
					cambiarGlobo ();
				}

				// Every half second a balloon in the wanted colour is released, so a correct
				// target keeps appearing besides the random ones.
				if (Time.time - timerLiberacionGlobos > 0.5f) {
					timerLiberacionGlobos = Time.time;
					var liberarBallon = (GameObject)Instantiate (Resources.Load ("ballon"));

					var spr=(tk2dSprite) liberarBallon.GetComponent (typeof(tk2dSprite));

					spr.SetSprite(spriteActual);
				}

				// crearBallonArcoIris restarts the clock and draws the next interval before the
				// balloon is spawned, so this fires once per interval.
				if (Time.time - timerArcoIris > timerBallonArcoIris) {
					crearBallonArcoIris ();
					instanciarBallonArcoIris ();
				}
				// timerBallon is 0 before its first draw, so the first Update spawns a random
				// balloon at once; later gaps are 0.2 to 1 second.
				if (Time.time - timer > timerBallon) {
					crearBallon ();
					instanciarBallon ();
				}
		}
				if (Input.GetMouseButtonDown (0)) {

				ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				// Only colliders within 100 units along the ray count.
				if (Physics.Raycast (ray, out hit, 100)) {
				
					if (hit.transform.gameObject != null) {
						string go = hit.transform.gameObject.name;

						// The rainbow test must come first, because a rainbow balloon's name also
						// contains ballon.
						if (!perdi && go.Contains ("ballonArcoIris")) {
							Instantiate (Resources.Load ("fireWorks"));
							StartCoroutine (explotarTodos ());
							Destroy (hit.transform.gameObject); 
						} else if (!perdi && go.Contains ("ballon")) {
							var spr = (tk2dSprite)hit.transform.gameObject.GetComponent (typeof(tk2dSprite));
							var sprite = spr.CurrentSprite.name;
							Debug.Log ("str " + sprite);
							if (sprite == spriteActual) {
								var explocionGlobo = (GameObject)Instantiate (Resources.Load ("explocionGlobo"));
								// The hit position is scaled into the explosion's space: a hit at
								// x 100, y 200 places it at 0.64, 1.34, keeping its own z.
								explocionGlobo.transform.position = new Vector3 (hit.transform.position.x*(0.0064f), explocionGlobo.transform.position.y,explocionGlobo.transform.position.z);
								explocionGlobo.transform.position = new Vector3 (explocionGlobo.transform.position.x, hit.transform.position.y*(0.0067f),explocionGlobo.transform.position.z);
								incrementarScore (1);
								Destroy (hit.transform.gameObject); 
							} else {
								// A wrong colour ends the round; the score is saved under puntos
								// before terminarPantalla takes over.
								Debug.Log ("perdiste!!!");

								PlayerPrefs.SetFloat("puntos",score);
								sonidoSecundario.playPerdi ();
								Instantiate (Resources.Load ("loading"));

								StartCoroutine (terminarPantalla ());
							}
						} else if (go == "bannerBlanco"){
							irALink();
						}

						
					}
				}
			
			}
	}
	/// <summary>
	/// Waits 0.3 seconds, adds the number of tagged balloons, then destroys them 0.1 seconds apart,
	/// adding 1 for each; with 4 balloons the score rises by 8. The fireworks clone spawned by the
	/// tap is removed at the end.
	/// </summary>
	public IEnumerator explotarTodos ()
	{
		yield return new WaitForSeconds (0.3f);
		var gos = GameObject.FindGameObjectsWithTag ("ballon");
		incrementarScore (gos.Length);

		foreach (var go in gos) {
			
			if(fxOn)
				sonido.playSonido ();
			incrementarScore(1);
			Destroy (go);
			
			yield return new WaitForSeconds (0.1f);
		}
		var fireWorks = GameObject.Find ("fireWorks(Clone)");
		Destroy (fireWorks);
	}
	public void randomCambioGloboMethod ()
	{
		// Both arguments are integers, so the cycle lasts a whole 5 to 9 seconds.
		randomCambioGlobo = Random.Range (5, 10);
		timerCambioGlobo = Time.time;
	
	}
	public void cambiarGlobo ()
	{
		// The integer Range gives 0 to 7, one value per case below.
		switch (Random.Range (0, 8)) {
		case 0:
			ballonWanted.SetSprite ("ui_globo_celeste");
			break;
		case 1:
			ballonWanted.SetSprite ("ui_globo_negro");
			break;
		case 2:
			ballonWanted.SetSprite ("ui_globo_rojo");
			break;
		case 3:
			ballonWanted.SetSprite ("ui_globo_amarillo");
			break;
		case 4:
			ballonWanted.SetSprite ("ui_globo_naranja");
			break;
		case 5:
			ballonWanted.SetSprite ("ui_globo_rosa");
			break;
		case 6:
			ballonWanted.SetSprite ("ui_globo_transparente");
			break;
		case 7:
			ballonWanted.SetSprite ("ui_globo_verde");
			break;
		}

		// Splitting on ui_ turns ui_globo_rojo into an empty string and globo_rojo, and index 1
		// keeps globo_rojo.
		spriteActual = ballonWanted.CurrentSprite.name;
			spriteActual = spriteActual.Split (new string[] {"ui_"}, System.StringSplitOptions.None) [1];
		Debug.Log ("spriteActual " + spriteActual );
	}
	public IEnumerator terminarPantalla(){
		// Setting this stops Update's timers, the back key and balloon taps while the advert and
		// ranking load; a tap on the banner still opens its link.
		perdi = true;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			timer = Time.time;
			StartCoroutine (cargarBanner ());
			// Polls once a second for up to 5 seconds, or until the banner download reports
			// failure. It reuses timer, which is safe only because Update no longer spawns balloons.
			while (!bannerNulo && Time.time - timer < 5)
				yield return new WaitForSeconds (1);
			// A shown banner skips this branch and leaves the scene change to the banner's cross
			// button, which cargarBanner points at this object. Otherwise the AdMob interstitial
			// gets 4 seconds before the ranking loads.
			if (bannerNulo || !cargo) {
				Debug.Log ("cargando admob.....");
				var admobInerstitial = (GameObject)Instantiate (Resources.Load ("adMobInterstitial"));
				var newIntertitialObject = (AdMobControllerInterstitial)admobInerstitial.GetComponent (typeof(AdMobControllerInterstitial));

				newIntertitialObject.showAdd ();

				yield return new WaitForSeconds (4);

			Application.LoadLevel ("ranking");
				
			}
		} else {
			// Without a connection the ranking loads at once.
			Application.LoadLevel ("ranking");
		}
		

	}
	public void crearBallonArcoIris ()
	{
		// Integer range, so a rainbow balloon comes every 20 to 59 seconds.
		timerBallonArcoIris = Random.Range (20, 60);
		timerArcoIris = Time.time;
	}
	public void instanciarBallonArcoIris ()
	{
		Instantiate (Resources.Load ("ballonArcoIris"));
	}
	public void crearBallon ()
	{
		// Float range, so the gap can be any value from 0.2 to 1 second inclusive.
		timerBallon = Random.Range (MINIMO, MAXIMO);
		timer = Time.time;
	}
	public void instanciarBallon ()
	{
		var ballonOBJ = (GameObject)Instantiate (Resources.Load ("ballon"));
		// Integer Range gives 0 to 7, one per case in cambiarColor; the colour is drawn
		// independently of the wanted one.
		cambiarColor (Random.Range (0, 8), ballonOBJ);
	}
	
	/// <summary>
	/// A value outside 0 to 7 leaves the prefab's sprite unchanged.
	/// </summary>
	public void cambiarColor (int colorGlobo, GameObject ballonOBJ)
	{
		var spr = (tk2dSprite)ballonOBJ.GetComponent (typeof(tk2dSprite));
		switch (colorGlobo) {
		case 0:
			spr.SetSprite ("globo_celeste");
			break;
		case 1:
			spr.SetSprite ("globo_negro");
			break;
		case 2:
			spr.SetSprite ("globo_rojo");
			break;
		case 3:
			spr.SetSprite ("globo_amarillo");
			break;
		case 4:
			spr.SetSprite ("globo_naranja");
			break;
		case 5:
			spr.SetSprite ("globo_rosa");
			break;
		case 6:
			spr.SetSprite ("globo_transparente");
			break;
		case 7:
			spr.SetSprite ("globo_verde");
			break;
		}
	}
	
	/// <summary>
	/// Each call also plays the effect sound when effects are on, so explotarTodos plays it twice
	/// per balloon. Commit pushes the new text to the mesh.
	/// </summary>
	public void incrementarScore (int valor)
	{
		if(fxOn)
			sonido.playSonido ();
		score += valor;
		scoreValue.text = score.ToString ();
		scoreValue.Commit ();
	}
	/// <summary>
	/// Toggles the effects flag and stores 1 or 0 under fx, the values Start reads back.
	/// </summary>
	public void onFx(){
		if(fxOn){
			fxOn=false;
			fxSprite.SetSprite("sound_fx_OFF");
			
			PlayerPrefs.SetInt("fx",0);
		}
		else{
			fxOn=true;
			fxSprite.SetSprite("sound_fx_ON");
			PlayerPrefs.SetInt("fx",1);
		}
	}
	/// <summary>
	/// Toggles the music, stores 1 or 0 under sound for Start, and stops or plays the attached
	/// audio.
	/// </summary>
	public void onSound(){
		if(soundOn){
			soundOn=false;
			soundSprite.SetSprite("sound_music_OFF");
			PlayerPrefs.SetInt("sound",0);
			audio.Stop();
		}
		else{
			soundOn=true;
			soundSprite.SetSprite("sound_music_ON");
			PlayerPrefs.SetInt("sound",1);
			audio.Play();
		}
	}
	/// <summary>
	/// Uses the same key and float type as the loss path in Update.
	/// </summary>
	public void guardarPuntuacion(){
		PlayerPrefs.SetFloat("puntos",score);
	}
	public void onReset ()
	{
		PlayerPrefs.SetInt ("nivel", 1);
		PlayerPrefs.SetInt ("puntos", 0);
		PlayerPrefs.DeleteKey ("MAXIMO");
	}
	/// <summary>
	/// Counterpart of cargarBanner for an 800x600 layout: the same two downloads, but a failure
	/// loads rankingWeb directly instead of setting a flag.
	/// </summary>
	public IEnumerator cargarBannerWeb(){
		WWW www = new WWW (URL_STRING_HTML_WEB);
		yield return www;
		test="tratando de cargar...........";
		Texture2D miTexture = null;
		
		
		if (www.isDone) {
			stringURL = www.text;
			Debug.Log ("STR: " + stringURL);
			test="cargando URL text";
		}
		if (stringURL != string.Empty) {
			www = new WWW (URL_BANNER_HTML_WEB);
			yield return www;
			if (www.isDone) {
				if (string.IsNullOrEmpty (www.error)) {
					Debug.Log ("cargandoIMG");
					test="cargando cargandoIMG";
					miTexture = new Texture2D (800, 600);
					www.LoadImageIntoTexture (miTexture);
					Rect region = new Rect (0, 0, 800,600);
					var size = tk2dSpriteCollectionSize.ForTk2dCamera ();
					var spriteGO = tk2dSprite.CreateFromTexture (miTexture, size, region, new Vector2 (0, 0));
					
					spriteGO.transform.position = new Vector3(-393, spriteGO.transform.position.y, spriteGO.transform.position.z);
					spriteGO.transform.position = new Vector3(spriteGO.transform.position.x, 298, spriteGO.transform.position.z);
					
					spriteGO.transform.position = new Vector3(spriteGO.transform.position.x, spriteGO.transform.position.y, -7f);
					
					spriteGO.name = "banner";
					
					var interstitial = (GameObject)Instantiate (Resources.Load ("bannerInterstitialWeb"));
					
					GameObject.Find("cross").GetComponent<tk2dButton>().targetObject=this.gameObject;
					
					spriteGO.transform.parent = interstitial.transform;
					cargo = true;
					test="termino deIMG";
				}
				else {
					Application.LoadLevel ("rankingWeb");
				}
			}	
		}	
		else {
			Application.LoadLevel ("rankingWeb");

		}
	}	
	/// <summary>
	/// Downloads the text that irALink later opens, then the image, which becomes a 480x800 sprite
	/// at z -7 on layer 9, parented to a bannerInterstitial instance. A failed image download sets
	/// bannerNulo, which ends the polling in terminarPantalla early.
	/// </summary>
	public IEnumerator cargarBanner(){
		WWW www = new WWW (URL_STRING_HTML);
		yield return www;
		Texture2D miTexture = null;


		if (www.isDone) {
			stringURL = www.text;
			Debug.Log ("STR: " + stringURL);
		}
		if (stringURL != string.Empty) {
				www = new WWW (URL_BANNER_HTML);
				yield return www;
				if (www.isDone) {
				if (string.IsNullOrEmpty (www.error)) {
				miTexture = new Texture2D (480, 800);
				www.LoadImageIntoTexture (miTexture);
					Rect region = new Rect (0, 0, 480,800);
				var size = tk2dSpriteCollectionSize.ForTk2dCamera ();
				var spriteGO = tk2dSprite.CreateFromTexture (miTexture, size, region, new Vector2 (0, 0));

				spriteGO.transform.position = new Vector3(-231, spriteGO.transform.position.y, spriteGO.transform.position.z);
				spriteGO.transform.position = new Vector3(spriteGO.transform.position.x, 397, spriteGO.transform.position.z);
				
					spriteGO.transform.position = new Vector3(spriteGO.transform.position.x, spriteGO.transform.position.y, -7f);

					spriteGO.layer = 9;
					
			spriteGO.name = "banner";
				
			var interstitial = (GameObject)Instantiate (Resources.Load ("bannerInterstitial"));
			
			// The cross button, found by name, sends its event to this object.
			GameObject.Find("cross").GetComponent<tk2dButton>().targetObject=this.gameObject;
				
			spriteGO.transform.parent = interstitial.transform;
					cargo = true;

				}
				else {
					bannerNulo=true;
				}
			}	
		}	
		else {
			bannerNulo=true;
		}
	}	
	
	/// <summary>
	/// Removes the mobile interstitial clone by its instance name, then loads the ranking.
	/// </summary>
	public void onCerrarRanking(){
		GameObject interstitial = GameObject.Find ("bannerInterstitial(Clone)");
		Destroy (interstitial);
		Application.LoadLevel("ranking");
	}
	/// <summary>
	/// stringURL holds the text downloaded by cargarBanner.
	/// </summary>
	public void irALink(){
		Debug.Log ("clickeando en link");
		Application.OpenURL (stringURL);
	}
}
