/*
 * Loads the scene named "project" as soon as this component starts.
 */
using UnityEngine;
[System.Serializable]
public class loading : MonoBehaviour
{
    public virtual void Start()
    {
        Application.LoadLevel("project");
    }

    public virtual void Update()
    {
    }

}
