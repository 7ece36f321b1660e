/*
 * Animates a pulsing glow. It spins 2 degrees per frame around z and scales between 0.5 and 1.0 on
 * a one-second cycle. Its alpha fades between 0.3 and 0.7 on a 0.8-second cycle.
 */
using UnityEngine;

public class GlowEffect : MonoBehaviour {
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		gameObject.transform.Rotate(new Vector3(0,0,2));
		
		Vector3 temporaryScale = new Vector3(Mathf.PingPong(Time.time, 0.5f), Mathf.PingPong(Time.time, 0.5f), 1.0f);	
		temporaryScale.x += 0.5f;
		temporaryScale.y += 0.5f;
		transform.localScale = temporaryScale;
		
		//this one lerps opacity values
		
		float tempAlpha = Mathf.PingPong(Time.time, 0.4f);
		tempAlpha += 0.3f;
		Color tempColor = transform.GetComponent<SpriteRenderer>().color;
		tempColor.a = tempAlpha;
		transform.GetComponent<SpriteRenderer>().color = tempColor;
	}
}
