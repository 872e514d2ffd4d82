/*
 * While parar is false the object turns -1 degree about z every frame. Once parar is true it runs
 * a one-time settling sequence: 9 frames at -0.5°, 9 frames still, 11 frames at +1°, then 11
 * frames at -1°. After that termine is set and it never moves again. Steps count frames, so speed
 * depends on frame rate.
 */
using UnityEngine;

public class ruedaBonsai : MonoBehaviour {

	public bool parar=true;
	private readonly int CANT = 10;
	private bool termine=false;
	private int cantidad=0;
	private int estado = 0;

	
	void Start () {
	
	}
	
	void Update () {
		if(!termine)
		{
			Quaternion quat = transform.rotation;
			if(!parar)
			{
				transform.rotation = quat*Quaternion.Euler(0,0,-1);
				// Resetting estado means that clearing parar makes the settling sequence start
				// over from state 0.
				estado=0;
			}
			else
			{
				if(estado==0)
				{
					transform.rotation = quat*Quaternion.Euler(0,0,-0.5F);
					if(cantidad<(CANT-2))
						cantidad++;
					else
					{
						estado=1;
						cantidad=0;
					}
				}
				else if(estado==1)
				{
					transform.rotation = quat*Quaternion.Euler(0,0,0);
					if(cantidad<(CANT-2))
						cantidad++;
					else
					{
						estado = 2;
						cantidad=0;
					}
				}
				else if(estado==2)
				{
					transform.rotation = quat*Quaternion.Euler(0,0,1);
					if(cantidad<CANT)
						cantidad++;
					else
					{
						estado = 3;
						cantidad=0;
					}
				}
				else if(estado==3)
				{
					transform.rotation = quat*Quaternion.Euler(0,0,-1);
					if(cantidad<CANT)
						cantidad++;
					else
						termine = true;
				}
			}
		}
	}
}
