/*
 * Fades miSprite in at 0.7 alpha per second, about 1.4 s, then out at 0.4 per second, about 2.5 s,
 * and destroys its GameObject once alpha reaches zero.
 */
using UnityEngine;

public class fadeCombo : MonoBehaviour {

	private float fade;
	private int tipo;
	public tk2dSprite miSprite;

	
	void Start () {
		tipo = 1;
	
	}
	
	void Update () {
	
		if(tipo==1)
		{
			if(fade<1)
			{
				fade+=Time.deltaTime*0.7f;
				miSprite.color = new Color(miSprite.color.r,miSprite.color.g,miSprite.color.b,fade);
			}
			else
				tipo=2;
		}
		else
		{
			if(fade>0)
			{
				fade-=Time.deltaTime*0.4f;
				miSprite.color = new Color(miSprite.color.r,miSprite.color.g,miSprite.color.b,fade);
			}
			else
				Destroy(gameObject);
		}
	}
}
