/*
 * Runs the same click-driven fire and reload cycle as the other gun scripts, but with a 30-round
 * magazine. Its reload lock lasts one second and its muzzle flash 0.05 s. Shots come from a
 * Magazine call repeated every 0.1 s. That call decrements the count, publishes it under
 * "gunMagazine" and shows the flash. Update cancels the repetition when the button is released or
 * the count runs past zero.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class cod_mp5 : MonoBehaviour
{
    public GameObject cr;
    public AnimationClip shooting_mp5;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_mp5;
    public GameObject muzzle_mp5_position;
    public GUIText contagem_Bala;
    public int magazine;
    public bool mp5;
    public AudioClip fire;
    public AudioClip reloadclip;
    public virtual void Start()
    {
        atirando = false;
        reloading = false;
        magazine = 30;
        PlayerPrefs.SetInt("gunMagazine",magazine);
    }

    public virtual void Update()
    {
        // Checking this every frame stops the Magazine ticks in the first Update after atirando
        // turns false.
        if (!atirando) CancelInvoke();
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.tag == "fire")
                {
                    if (!reloading && magazine >= 1)
                    {
                    cr.animation.AddClip(shooting_mp5, "shooting_mp5");
                    cr.animation.Play("shooting_mp5");
                    atirando = true;
                    StartCoroutine(Atirando());
                    }
                }

                if (hit.transform.tag == "reload")
                {
                    if (!atirando && !reloading)
                    {
                    cr.animation.AddClip(reload, "reload");
                    cr.animation.Play("reload");
                    reloading = true;
                    // The count is reset here, before the one-second lock starts.
                    magazine = 30;
                    StartCoroutine(funcReload());
                    PlayerPrefs.SetInt("gunMagazine",magazine);
                    }
                }
            }

        }

        if (Input.GetMouseButtonUp(0))
        {
            Destroy((Object)balaClone);
            cr.animation.Stop("shooting_mp5");
            Quaternion rotation = cr.transform.rotation;
            rotation.z = 0;
            cr.transform.rotation = rotation;
            atirando = false;
        }

        // With 30 rounds, ticking every 0.1 s, the count reaches 0 at 3.0 s and -1 at 3.1 s. This
        // block clamps it to 0, cancels the ticks and saves 0 to PlayerPrefs.
        if (magazine <= -1 && !reloading)
        {
        cr.animation.Stop("shooting_mp5");
        Quaternion resetRotation = cr.transform.rotation;
        resetRotation.z = 0;
        cr.transform.rotation = resetRotation;
        magazine = 0;
        print(magazine);
        CancelInvoke();
        PlayerPrefs.SetInt("gunMagazine",magazine);
        }
    }
    public virtual IEnumerator Atirando()
    {
        // The first tick comes after 0.1 s and later ones every 0.1 s, until CancelInvoke in
        // Update.
        InvokeRepeating("Magazine", 0.1f, 0.1f);
        yield return new WaitForSeconds(0.5f);
    }

    public virtual IEnumerator funcReload()
    {
        // Assigning the clip overrides any fire sound that muzzleFlash set on this shared
        // AudioSource.
        audio.clip = reloadclip;
        audio.Play();
        yield return new WaitForSeconds(1.0f);
        reloading = false;
    }

    public virtual void Magazine()
    {
        magazine--;
        // The cod_miniuzi and cod_p90 scripts use the same key, so the last writer wins.
        PlayerPrefs.SetInt("gunMagazine",magazine);
        print(magazine);
        StartCoroutine(muzzleFlash());
    }

    public virtual IEnumerator muzzleFlash()
    {
        audio.clip = fire;
        audio.Play();
        // The flash is lit for 0.05 s, half the 0.1 s interval between shots.
        muzzle_mp5_position.renderer.enabled = true;
        yield return new WaitForSeconds(0.05f);
        muzzle_mp5_position.renderer.enabled = false;
    }

}
