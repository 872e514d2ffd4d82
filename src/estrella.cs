/*
 * Pulses the scale: x and y grow by 0.002·VELOCIDADCTTE per second (0.24 with 120) until x reaches
 * escalaMaxima, then shrink until below escalaMaxima-cantidadEscala, so the defaults cycle between
 * 0.9 and 1.2.
 */
using UnityEngine;

public class estrella : MonoBehaviour {

	private bool incrementar=true;
	public float VELOCIDADCTTE = 120;
	public float escalaMaxima = 1.2f;
	public float cantidadEscala = 0.3f;
	
	void Start () {
	
	}
	
	void Update () {
		if(incrementar)
		{
			if(transform.localScale.x<escalaMaxima)
		    transform.localScale = transform.localScale+new Vector3(0.002F*Time.deltaTime*VELOCIDADCTTE,0.002F*Time.deltaTime*VELOCIDADCTTE,0);
			else
				incrementar = false;
		}
		else
		{
			transform.localScale = transform.localScale-new Vector3(0.002F*Time.deltaTime*VELOCIDADCTTE,0.002F*Time.deltaTime*VELOCIDADCTTE,0);
	
			if(transform.localScale.x<escalaMaxima-cantidadEscala)
			{
				incrementar=true;
				// Snapping to the lower bound stops the overshoot of each shrink from adding up.
				transform.localScale = new Vector3(escalaMaxima-cantidadEscala,escalaMaxima-cantidadEscala,transform.localScale.z);
			}

		}

	}
}
