/*
 * Destroys its own game object 24 seconds after StartDestroy starts the waiting coroutine on this
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Oblako_destroy : MonoBehaviour {

	
    public void StartDestroy()
    {
        StartCoroutine(Destroy_Oblaka());
    }

    public IEnumerator Destroy_Oblaka()
    {
        yield return new WaitForSeconds(24f);
        Destroy(this.gameObject);
    }
}
