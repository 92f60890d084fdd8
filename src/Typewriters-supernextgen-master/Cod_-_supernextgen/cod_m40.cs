/*
 * Drives a weapon with a five-round magazine from mouse clicks. Each click on a "fire"-tagged
 * object fires one shot and then locks out firing for one second. A click on a "reload"-tagged
 * object plays only the reload sound. It clears the reloading flag and refills the magazine to 5
 * after just 0.1 s. Every change to the count is written to PlayerPrefs under "gunMagazine" for
 * the ammo display.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cod_m40 : MonoBehaviour
{

    // Define as variaveis de controle
    public GameObject cd;
    public AnimationClip shooting_m40;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public bool esperando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_m40;
    public GameObject muzzle_m40_position;
    public GameObject balaReloading;
    public GUIText contagem_Bala;
    public int magazine;
    public bool m40;
    public AudioClip fire;
    public AudioClip reloadclip;

    // Use this for initialization
    public virtual void Start()
    {
        atirando = false;
        reloading = false;
        magazine = 5;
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

            Quaternion rotation = cd.transform.rotation;
            rotation.z = 0;
            cd.transform.rotation = rotation;

            atirando = false;

        }


        if ((magazine <= -1 && reloading != true))
        {
            cd.animation.Stop("shooting_m40");
            magazine = 0;
            print(magazine);
            PlayerPrefs.SetInt("gunMagazine", magazine);
        }
    }

    public virtual IEnumerator Atirando()
    {

        // With a 1 s wait this allows at most one shot per second. esperando keeps the gate closed
        // even if mouse release clears atirando during the wait.
        if (!atirando && !esperando && !reloading && magazine >= 1)
        {
            atirando = true;
            esperando = true;
            Magazine();
            cd.animation.AddClip(shooting_m40, "shooting_m40");
            cd.animation.Play("shooting_m40");
            yield return new WaitForSeconds(1.0f);
            atirando = false;
            esperando = false;
        }

    }

    public virtual IEnumerator funcReload()
    {
        audio.clip = reloadclip;
        audio.Play();
        // After 0.1 s the count is set to 5 and saved, so a reload blocks firing only for that
        // short window.
        yield return new WaitForSeconds(0.1f);
        reloading = false;
        magazine = 5;
        PlayerPrefs.SetInt("gunMagazine", magazine);
        print(magazine);
    }

    public virtual void Magazine()
    {
        if (magazine >= 0)
        {
            // Example: starting from 5 rounds, five clicks spaced a second apart bring the count
            // to 0. After that, the magazine >= 1 gate in Atirando refuses further shots until a
            // reload.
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
        muzzle_m40_position.renderer.enabled = true;
        yield return new WaitForSeconds(0.02f);
        muzzle_m40_position.renderer.enabled = false;

    }
}
