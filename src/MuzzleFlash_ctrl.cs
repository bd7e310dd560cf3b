/*
 * Flashes a muzzle renderer briefly: start_MuzzleFlash launches a coroutine by name that enables
 * MuzzleFlash_rend after time_delay seconds and disables it 0.04 seconds later. Each call runs its
 * own coroutine, so overlapping calls each produce a flash.
 */
using UnityEngine;
using System.Collections;

public class MuzzleFlash_ctrl : MonoBehaviour {

	public Renderer MuzzleFlash_rend;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

    public void start_MuzzleFlash(float time_delay){

        StartCoroutine ("start_muzFlash", time_delay);
    }

    IEnumerator start_muzFlash(float time_delay) { 

        yield return new WaitForSeconds (time_delay); MuzzleFlash_rend.enabled = true;

        yield return new WaitForSeconds (0.04f); MuzzleFlash_rend.enabled = false; 

    } 
}
