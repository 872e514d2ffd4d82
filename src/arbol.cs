/*
 * Stops three wheels one after another, at 3, 5 and 8 seconds after Start, by setting their parar
 * flags; each flag is set again every later frame.
 */
using UnityEngine;

public class arbol : MonoBehaviour {

	public ruedaBonsai rueda1;
	public ruedaBonsai rueda2;
	public ruedaBonsai rueda3;

	private float timer;
	
	void Start () {
        timer = Time.time;
    }
	
	void Update () {
        if(Time.time-timer>3)
            rueda1.parar = true;
        if(Time.time-timer>5)
            rueda2.parar = true;
        if(Time.time-timer>8)
            rueda3.parar = true;
        

	}
}
