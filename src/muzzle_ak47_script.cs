/*
 * Destroys its own GameObject 0.05 seconds after starting, so each spawned instance lasts only
 * that long.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class muzzle_ak47_script : MonoBehaviour
{
    public virtual void Start()
    {
        StartCoroutine(Contar());
    }

    public virtual IEnumerator Contar()
    {
        yield return new WaitForSeconds(0.05f);
        Destroy(gameObject);
    }

}
