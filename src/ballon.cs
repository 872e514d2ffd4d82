/*
 * Places a balloon at a random side edge (x ±646, random y) or at the bottom (y -1100, random x).
 * Each frame it rises at VEL_CTTE_Y, spins by randomGiro degrees per second and sways sideways
 * through moverGlobo. It is destroyed above y 1300 or beyond ±1000 in x. esArcoIris balloons start
 * at the bottom centre with much higher speeds.
 */
using UnityEngine;

public class ballon : MonoBehaviour {
	private const int IZQUIERDA = 1;
	private const int DERECHA = 2;

	private int VEL_CTTE_Y = 150;
	private int VEL_CTTE_X = 150;
	private int VEL_CTTE_DETA_X = 600;

	private float positionX;
	private scheduler schedulerJS;

	private float radioIzq = 100;
	private float radioDer = 100;

	private float countRadio;
	private int direccion = DERECHA;
	private float velocidad;
	private float angulo;

	private float randomGiro;
	private float timerAumentoVelocidad;

	public bool esArcoIris = false;
	private float posMaximaY;
	private float posMaximaX;
	
	void Start () {
		schedulerJS = (scheduler)GameObject.Find("sceneScheduler").GetComponent(typeof(scheduler));
		float positionY = 0;
		// The integer range gives 0 or 1, so a side start and a bottom start have even odds.
		int random = Random.Range(0,2);
		if(random==0)
		{
		positionY = Random.Range(-1100,800);
		random = Random.Range(0,2);
		if(random==0)
		positionX = -646;
		else
		positionX = 646;
		}
		else
		{
		positionX = Random.Range(-540,540);
		positionY = -1100;
		}

		// This runs after the random placement, so its speeds and position override everything
		// chosen above.
		if(esArcoIris)
		{
			VEL_CTTE_Y = 500;
			VEL_CTTE_X = 500;
			VEL_CTTE_DETA_X = 1200;
			positionY = -1100;
			positionX = 0;
		}

		// hallarRadios reads positionX, so it must run after positionX has its final value.
		hallarRadios();
		randomGiro = Random.Range(-100,100);
		Vector3 posicion = transform.position;
		posicion.x = positionX;
		posicion.y = positionY;
		transform.position = posicion;
		timerAumentoVelocidad = Time.time;
		posMaximaY = 1300;
		posMaximaX = 1000;
	}
	
	void Update () {
		Vector3 posicion = transform.position;
		posicion.y = transform.position.y+Time.deltaTime*VEL_CTTE_Y;
		transform.position = posicion;
		angulo+=Time.deltaTime*randomGiro;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,angulo));

		moverGlobo();
		if(transform.position.y>posMaximaY)
            {
                Destroy (gameObject);
            }
		// posMaximaX is a symmetric bound, so a balloon past ±1000 on either side is removed.
		if(transform.position.x>posMaximaX || transform.position.x<-posMaximaX)
		{
                Destroy (gameObject);
		}

		// Every 20 seconds the speeds grow by 10, until VEL_CTTE_X reaches 300: from 150 that
		// takes 15 steps, about 300 seconds. esArcoIris balloons start at 500 and never grow.
		if(Time.time-timerAumentoVelocidad>20)
		{
			if(VEL_CTTE_X<300)
			{
				VEL_CTTE_Y+=10;
				VEL_CTTE_X+=10;
				VEL_CTTE_DETA_X+=440;
				timerAumentoVelocidad = Time.time;
			}
		}
	}

	/// <summary>
	/// In each direction velocidad rises by VEL_CTTE_DETA_X per second while countRadio is under
	/// 20, holds in the middle, and falls in the last 20 units of the radius; the direction flips
	/// when speed reaches zero or countRadio reaches the radius. With 150 and 600, full speed comes
	/// after 0.25 s and 18.75 units.
	/// </summary>
	public void moverGlobo()
	{
		if(direccion==IZQUIERDA)
		{
			if(countRadio<radioIzq)
			{
				if(countRadio<20 && velocidad<VEL_CTTE_X)
					velocidad +=Time.deltaTime*VEL_CTTE_DETA_X;
				else if(countRadio>radioIzq-20 && velocidad>0)
					velocidad -= Time.deltaTime*VEL_CTTE_DETA_X;
				else if(velocidad<=0)
				{
					direccion = DERECHA;
					countRadio = 0;
					velocidad = 0;
				}
			countRadio+=Time.deltaTime*velocidad;
			Vector3 posicion = transform.position;
			posicion.x = transform.position.x-Time.deltaTime*velocidad;
			transform.position = posicion;
			}
			else
			{
				direccion = DERECHA;
				countRadio = 0;
				velocidad = 0;
			}
		}
		else if(direccion==DERECHA)
		{
			if(countRadio<radioDer)
			{

				if(countRadio<20 && velocidad<VEL_CTTE_X)
					velocidad +=Time.deltaTime*VEL_CTTE_DETA_X;
				else if(countRadio>radioDer-20 && velocidad>0)
					velocidad -= Time.deltaTime*VEL_CTTE_DETA_X;
				else if(velocidad<=0)
				{
					direccion = IZQUIERDA;
					countRadio = 0;
					velocidad = 0;
				}
			
				countRadio+=Time.deltaTime*velocidad;
				Vector3 posicion = transform.position;
				posicion.x = transform.position.x+Time.deltaTime*velocidad;
				transform.position = posicion;
			}
			else
			{
				direccion = IZQUIERDA;
				countRadio = 0;
				velocidad = 0;
			}
		}
	}

	/// <summary>
	/// A balloon starting on the right gets a longer leftward sway, and one on the left a longer
	/// rightward sway. Mathf.Abs keeps the added amount non-negative when positionX is negative. At
	/// positionX 0 the radio is 0 and both radii stay 100.
	/// </summary>
	public void hallarRadios()
	{
		float radio = Random.Range(0,positionX*30);

		if(positionX>=0)
			radioIzq += Mathf.Abs(radio);
		else
			radioDer += Mathf.Abs(radio);
	}
}
