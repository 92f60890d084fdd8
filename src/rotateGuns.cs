/*
 * Spins the object about its own up axis at 100 degrees per second, independent of frame rate.
 */
using UnityEngine;
[System.Serializable]
public class rotateGuns : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * 100);
    }

}
