/*
 * Drives a weapon from mouse clicks on tagged scene objects. A left click whose camera ray hits a
 * "fire" object plays the shooting clip and starts a repeating Magazine call. A click on a
 * "reload" object refills the weapon to 32 rounds and blocks firing for two seconds. Each shot
 * decrements magazine, copies it to the "gunMagazine" PlayerPrefs key and flashes the muzzle.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class cod_miniuzi : MonoBehaviour
{
    public GameObject ck;
    public AnimationClip shooting_miniuzi;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_miniuzi;
    public GameObject muzzle_miniuzi_position;
    public GUIText contagem_Bala;
    public int magazine;
    public bool miniuzi;
    public AudioClip fire;
    public AudioClip reloadclip;
    public virtual void Start()
    {
        atirando = false;
        reloading = false;
        magazine = 32;
        PlayerPrefs.SetInt("gunMagazine",magazine);
    }

    public virtual void Update()
    {
        // This runs every frame, so the repeating Magazine call lives only while atirando stays
        // true; releasing the button ends the burst.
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
                    ck.animation.AddClip(shooting_miniuzi, "shooting_miniuzi");
                    ck.animation.Play("shooting_miniuzi");
                    atirando = true;
                    StartCoroutine(Atirando());
                    }
                }

                if (hit.transform.tag == "reload")
                {
                    if (!atirando && !reloading)
                    {
                    ck.animation.AddClip(reload, "reload");
                    ck.animation.Play("reload");
                    reloading = true;
                    // The magazine is refilled at once; the wait in funcReload only keeps firing
                    // blocked.
                    magazine = 32;
                    StartCoroutine(funcReload());
                    PlayerPrefs.SetInt("gunMagazine",magazine);
                    }
                }
            }

        }

        if (Input.GetMouseButtonUp(0))
        {
            Destroy((Object)balaClone);
            ck.animation.Stop("shooting_miniuzi");
            Quaternion rotation = ck.transform.rotation;
            rotation.z = 0;
            ck.transform.rotation = rotation;
            atirando = false;
        }

        // Magazine ticks every 0.1 s and can push the count below zero: 32 rounds reach 0 at 3.2 s
        // and -1 at 3.3 s. This block clamps the count to 0 and cancels the ticks. atirando stays
        // true until the button is released, so reloading is still refused until then.
        if (magazine <= -1 && !reloading)
        {
        ck.animation.Stop("shooting_miniuzi");
        Quaternion resetRotation = ck.transform.rotation;
        resetRotation.z = 0;
        ck.transform.rotation = resetRotation;
        magazine = 0;
        print(magazine);
        CancelInvoke();
        PlayerPrefs.SetInt("gunMagazine",magazine);
        }
    }
    public virtual IEnumerator Atirando()
    {
        InvokeRepeating("Magazine", 0.1f, 0.1f);
        yield return new WaitForSeconds(0.5f);
    }

    public virtual IEnumerator funcReload()
    {
        // This is the same AudioSource that muzzleFlash uses, so each sound replaces the other's
        // clip.
        audio.clip = reloadclip;
        audio.Play();
        yield return new WaitForSeconds(2.0f);
        reloading = false;
    }

    public virtual void Magazine()
    {
        magazine--;
        // The mp5 and p90 scripts write this same key, so it holds the count of whichever weapon
        // wrote it last.
        PlayerPrefs.SetInt("gunMagazine",magazine);
        print(magazine);
        StartCoroutine(muzzleFlash());
    }

    public virtual IEnumerator muzzleFlash()
    {
        audio.clip = fire;
        audio.Play();
        // The flash stays visible for 0.03 s of each 0.1 s shot interval.
        muzzle_miniuzi_position.renderer.enabled = true;
        yield return new WaitForSeconds(0.03f);
        muzzle_miniuzi_position.renderer.enabled = false;
    }

}
