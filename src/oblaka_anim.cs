/*
 * Spawns background clouds. When CREATE_ON is false, Update sets it and starts two coroutines, and
 * each one puts one cloud under the container at a random size and height and schedules its
 * removal. Each coroutine clears CREATE_ON after five seconds, so a new pair appears about every
 * five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class oblaka_anim : MonoBehaviour {

    public GameObject Oblaka;
    public GameObject Oblaka2;
    public Transform Oblaka_container;
    public bool CREATE_ON;

    void Update()
    {
        if (CREATE_ON == false)
        {
            CREATE_ON = true;
            StartCoroutine(Crate_Oblaka());
            StartCoroutine(Crate_Oblaka2());
        }
    }

    public IEnumerator Crate_Oblaka()
    {        

        GameObject cloud = Instantiate(Oblaka);
        cloud.transform.SetParent(Oblaka_container);
        // Integer Random.Range leaves out the maximum, so the size multiplier is 1, 2 or 3, and
        // the height offset is 50 to 549.
        cloud.transform.localScale = Oblaka.transform.localScale * UnityEngine.Random.Range(1, 4);        
        cloud.transform.position = new Vector3(Oblaka.transform.position.x, (Oblaka.transform.position.y + (UnityEngine.Random.Range(50, 550))), Oblaka.transform.position.z);

        cloud.GetComponent<Oblako_destroy>().StartDestroy();

        yield return new WaitForSeconds(5f);

        CREATE_ON = false;
    }

    public IEnumerator Crate_Oblaka2()
    {        
        GameObject cloud = Instantiate(Oblaka2);
        cloud.transform.SetParent(Oblaka_container);
        // The multiplier here is 1 or 2. The position is taken from the first prefab, as for the
        // other cloud.
        cloud.transform.localScale = Oblaka2.transform.localScale * UnityEngine.Random.Range(1, 3);
        cloud.transform.position = new Vector3(Oblaka.transform.position.x, (Oblaka.transform.position.y + (UnityEngine.Random.Range(-50, 350))), Oblaka.transform.position.z);

        cloud.GetComponent<Oblako_destroy>().StartDestroy();

        yield return new WaitForSeconds(5f);

        CREATE_ON = false;
    }
}
