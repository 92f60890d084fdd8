/*
 * Drives a single-shot pistol from mouse clicks. Each click whose raycast hits a "fire"-tagged
 * object spends one round, plays the shot animation and locks out further shots for one second. A
 * click on a "reload"-tagged object is allowed only when not shooting or reloading. It refills the
 * magazine to 7 at once and blocks firing for one second while the reload sound plays. Every
 * change to the count is written to PlayerPrefs under "gunMagazine" for the ammo display.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cod_deagle : MonoBehaviour
{

    // Define as variaveis de controle
    public GameObject bh;
    public AnimationClip shooting_deagle;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public bool esperando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_deagle;
    public GameObject muzzle_deagle_position;
    public GUIText contagem_Bala;
    public int magazine;
    public bool deagle;
    public AudioClip fire;
    public AudioClip reloadclip;

    // Use this for initialization
    public virtual void Start()
    {
        atirando = false;
        reloading = false;
        magazine = 7;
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

                    bh.animation.AddClip(reload, "reload");
                    bh.animation.Play("reload");
                    reloading = true;
                    // The count is refilled before the one-second delay, so the display shows 7
                    // while firing is still blocked.
                    magazine = 7;
                    StartCoroutine_Auto(funcReload());
                    PlayerPrefs.SetInt("gunMagazine", magazine);

                }

            }

        }

        if ((Input.GetMouseButtonUp(0)))
        {
            Destroy((Object)balaClone);

            Quaternion rotation = bh.transform.rotation;
            rotation.z = 0;
            bh.transform.rotation = rotation;

            atirando = false;

        }


        if ((magazine <= -1 && reloading != true))
        {
            bh.animation.Stop("shooting_deagle");
            magazine = 0;
            print(magazine);
            PlayerPrefs.SetInt("gunMagazine", magazine);
        }
    }

    public virtual IEnumerator Atirando()
    {
        // A shot needs all four conditions. esperando stays set for the full second even if mouse
        // release clears atirando first, so it is the flag that keeps shots one second apart.
        if (!atirando && !esperando && !reloading && magazine >= 1)
        {
            atirando = true;
            esperando = true;
            // Magazine only decrements from 0 or above, and this branch needs at least 1 round, so
            // on this path the count stops at 0.
            Magazine();
            bh.animation.AddClip(shooting_deagle, "shooting_deagle");
            bh.animation.Play("shooting_deagle");
            yield return new WaitForSeconds(1.0f);
            atirando = false;
            esperando = false;
        }
    }

    public virtual IEnumerator funcReload()
    {
        audio.clip = reloadclip;
        audio.Play();
        yield return new WaitForSeconds(1.0f);
        reloading = false;
        print(magazine);
    }

    public virtual void Magazine()
    {
        if (magazine >= 0)
        {
            magazine--;
            PlayerPrefs.SetInt("gunMagazine", magazine);
            print(magazine);
            StartCoroutine_Auto(muzzleFlash());
        }

    }

    public virtual IEnumerator muzzleFlash()
    {

        audio.clip = fire;
        audio.Play();
        // The flash renderer is shown for 0.08 s per shot.
        muzzle_deagle_position.renderer.enabled = true;
        yield return new WaitForSeconds(0.08f);
        muzzle_deagle_position.renderer.enabled = false;

    }
}
