/*
 * Blends the camera's background between entries of colorbank whenever playerScript.num sits
 * exactly on one of a fixed set of score milestones and the static shift flag is true. Each
 * milestone branch picks a fixed pair of colours and blends them with Color.Lerp, using a factor
 * measured from the time Start ran. For the first three milestones, flashParticle briefly shows
 * ColorChangeParticle and then clears shift, which stops the blend. colorbank must hold at least
 * eight colours, since indices 0 through 7 are read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class colorshifter : MonoBehaviour {
	/// <summary>
	/// Scales elapsed seconds into the blend factor. At 1, a blend reaches its end colour one
	/// second after Start; at 2, after half a second.
	/// </summary>
	public float speed = 1f;
	/// <summary>
	/// Overwritten in Start with this GameObject's Camera, so a value set in the Inspector does not
	/// survive.
	/// </summary>
	public Camera camera;
	public Color[] colorbank;
	/// <summary>
	/// Set once in Start and never reset, so every milestone measures t from scene start rather
	/// than from the moment the milestone was reached.
	/// </summary>
	float startTime;
	/// <summary>
	/// Toggled by flashParticle and kept active only for its 0.09 second wait.
	/// </summary>
	public GameObject ColorChangeParticle;
	/// <summary>
	/// While true, the blend for the current milestone runs; only flashParticle clears it in this class.
	/// </summary>
	public static bool shift;
	void Start () {
		startTime = Time.time;
		camera = GetComponent<Camera>();
	}
	void Update () {
		// The test is exact equality, so a score between milestones, or one that jumps past a
		// milestone, matches no branch and leaves the background as it is.
		if(playerScript.num == 5){
			if(shift){
				// Color.Lerp clamps t to 0..1. With speed 1 and 30 seconds since Start, t is 30,
				// which is clamped to 1, so the background is set straight to colorbank[1].
				float t= (Time.time - startTime) * speed;
				// Called every frame while shift holds, so several flashParticle runs overlap; the first to
				// finish clears shift and ends this blend after about 0.09 seconds.
				StartCoroutine(flashParticle());
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[0], colorbank[1], t);
			}
		}
		else if(playerScript.num == 10){
			if(shift){
				float t= (Time.time - startTime) * speed;
				StartCoroutine(flashParticle());
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[2], colorbank[3], t);
			}
		}
		else if(playerScript.num == 20){
			if(shift){
				float t= (Time.time - startTime) * speed;
				StartCoroutine(flashParticle());
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[3], colorbank[4], t);
			}
		}
		else if(playerScript.num == 35){
			// From here on no flashParticle runs, so the blend continues for as long as the score stays at
			// the milestone and shift stays true.
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[4], colorbank[5], t);
			}
		}
		else if(playerScript.num == 55){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[5], colorbank[6], t);
			}
		}
		else if(playerScript.num == 70){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[6], colorbank[7], t);
			}
		}
		else if(playerScript.num == 90){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[7], colorbank[0], t);
			}
		}
		else if(playerScript.num == 110){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[0], colorbank[4], t);
			}
		}
		else if(playerScript.num == 130){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[4], colorbank[5], t);
			}
		}
		else if(playerScript.num == 155){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[5], colorbank[2], t);
			}
		}
		else if(playerScript.num == 180){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[2], colorbank[7], t);
			}
		}
		else if(playerScript.num == 205){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[7], colorbank[0], t);
			}
		}
		else if(playerScript.num == 240){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[0], colorbank[6], t);
			}
		}
		else if(playerScript.num == 270){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[6], colorbank[5], t);
			}
		}
		else if(playerScript.num == 300){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[5], colorbank[6], t);
			}
		}
		else if(playerScript.num == 350){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[6], colorbank[7], t);
			}
		}
		else if(playerScript.num == 385){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[7], colorbank[0], t);
			}
		}
		else if(playerScript.num == 430){
			// The colour pairs for milestones 430 through 800 repeat those for 110 through 240 in
			// the same order.
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[0], colorbank[4], t);
			}
		}
		else if(playerScript.num == 480){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[4], colorbank[5], t);
			}
		}
		else if(playerScript.num == 540){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[5], colorbank[2], t);
			}
		}
		else if(playerScript.num == 600){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[2], colorbank[7], t);
			}
		}
		else if(playerScript.num == 675){
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[7], colorbank[0], t);
			}
		}
		else if(playerScript.num == 800){
			// This is the last milestone, so any score above 800 matches no branch and the
			// background keeps whatever colour was set last.
			if(shift){
				float t= (Time.time - startTime) * speed;
				GetComponent<Camera>().backgroundColor = Color.Lerp(colorbank[0], colorbank[6], t);
			}
		}
	}

	/// <summary>
	/// Runs as a coroutine on this MonoBehaviour, so disabling or destroying the object stops it
	/// before shift is cleared.
	/// </summary>
	IEnumerator flashParticle(){
		ColorChangeParticle.SetActive(true);
		// The wait uses scaled time, so with Time.timeScale at 0 it does not end and shift stays
		// true.
		yield return new WaitForSeconds(0.09f);
		// Because shift is static, clearing it here halts the blend in every colorshifter, not
		// only this one.
		shift=false;
		ColorChangeParticle.SetActive(false);
	}
}
