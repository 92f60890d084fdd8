/*
 * Drives a semi-automatic rifle from mouse clicks. Each click on a "fire"-tagged object spends one
 * round and blocks the next shot for 0.25 s. A click on a "reload"-tagged object plays the reload
 * animation and sound. The magazine returns to 30 only after one second, so the old count stays on
 * the display until then. Every change to the count is written to PlayerPrefs under "gunMagazine".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cod_m14 : MonoBehaviour
{

    // Define as variaveis de controle
    public GameObject bv;
    public AnimationClip shooting_m14;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public bool esperando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_m14;
    public GameObject muzzle_m14_position;
    public GameObject balaReloading;
    public GUIText contagem_Bala;
    public int magazine;
    public bool m14;
    public AudioClip fire;
    public AudioClip reloadclip;

    // Use this for initialization
    public virtual void Start()
    {
        atirando = false;
        reloading = false;
        magazine = 30;
        PlayerPrefs.SetInt("gunMagazine", magazine);
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (!atirando) CancelInvoke();

        if ((Input.GetMouseButtonDown(0)))
        {
            RaycastHit hit;
            hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if ((Physics.Raycast(ray, out hit)))
            {

                if ((hit.transform.tag == "fire") && (reloading != true))
                    StartCoroutine_Auto(Atirando());

                if ((hit.transform.tag == "reload") && (atirando != true) && (reloading != true))
                {

                    reloading = true;
                    StartCoroutine_Auto(funcReload());

                }

            }

        }

        if ((Input.GetMouseButtonUp(0)))
        {
            Destroy((Object)balaClone);

            Quaternion rotation = bv.transform.rotation;
            rotation.z = 0;
            bv.transform.rotation = rotation;

            atirando = false;

        }


        if ((magazine <= -1 && reloading != true))
        {
            bv.animation.Stop("shooting_m14");
            magazine = 0;
            print(magazine);
            PlayerPrefs.SetInt("gunMagazine", magazine);
        }
    }

    public virtual IEnumerator Atirando()
    {

        // With a 0.25 s wait this allows at most four shots a second. esperando keeps the gate
        // closed even if mouse release clears atirando during the wait.
        if (!atirando && !esperando && !reloading && magazine >= 1)
        {
            atirando = true;
            esperando = true;
            Magazine();
            bv.animation.AddClip(shooting_m14, "shooting_m14");
            bv.animation.Play("shooting_m14");
            yield return new WaitForSeconds(0.25f);
            atirando = false;
            esperando = false;
        }

    }

    public virtual IEnumerator funcReload()
    {
        audio.clip = reloadclip;
        audio.Play();
        bv.animation.AddClip(reload, "reloading_m14");
        bv.animation.Play("reloading_m14");
        yield return new WaitForSeconds(1.0f);
        // reloading is cleared and the count set to 30 together after the wait, whereas cod_ak47
        // refills before its wait.
        reloading = false;
        magazine = 30;
        PlayerPrefs.SetInt("gunMagazine", magazine);
        print(magazine);
    }

    public virtual void Magazine()
    {
        // This guard keeps the count from dropping below 0 when Magazine is called with an empty
        // magazine.
        if (magazine >= 0)
        {
            magazine--;
            print(magazine);
            PlayerPrefs.SetInt("gunMagazine", magazine);
            StartCoroutine_Auto(muzzleFlash());
        }

    }

    public virtual IEnumerator muzzleFlash()
    {

        audio.clip = fire;
        audio.Play();
        muzzle_m14_position.renderer.enabled = true;
        // The flash lasts 0.02 s, about one frame at 50 frames per second.
        yield return new WaitForSeconds(0.02f);
        muzzle_m14_position.renderer.enabled = false;

    }
}
