/*
 * Plays "Ray_ani" on two animators together and returns both to "idle", once briefly at start and
 * again on demand by key or call.
 */
using UnityEngine;
using System.Collections;

public class Ray_animation : MonoBehaviour {
    public Animator ani;
    public Animator ani1;
	void Start () {
        StartCoroutine(animatio_start_ply());
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Play_all_once();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            Stop_ani();
        }

	}
    public void Play_all_once()
    {
        ani.Play("Ray_ani");
        ani1.Play("Ray_ani");
    }
    public void Stop_ani()
    {
        ani.Play("idle");
        ani1.Play("idle");
        
    }

    IEnumerator animatio_start_ply()
    {
        ani.Play("Ray_ani");
        ani1.Play("Ray_ani");
        // After a quarter second, both animators go back to idle, so the startup play is a short
        // burst.
        yield return new WaitForSeconds(0.25f);
        ani.Play("idle");
        ani1.Play("idle");
    }
}
