/*
 * Handles firing and reloading for a 50-round weapon. A click ray that hits an object tagged
 * "fire" or "reload" starts the matching animation. Firing repeats Magazine every 0.1 s, which
 * decrements the count, writes it to "gunMagazine" and flashes the muzzle for 0.03 s. Reloading
 * refills to 50 and blocks firing for two seconds. Update stops the shots on release or when the
 * count drops past zero.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class cod_p90 : MonoBehaviour
{
    public GameObject cy;
    public AnimationClip shooting_p90;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_p90;
    public GameObject muzzle_p90_position;
    public GUIText contagem_Bala;
    public int magazine;
    public bool p90;
    public AudioClip fire;
    public AudioClip reloadclip;
    public virtual void Start()
    {
        atirando = false;
        reloading = false;
        magazine = 50;
        PlayerPrefs.SetInt("gunMagazine",magazine);
    }

    public virtual void Update()
    {
        // Any frame in which atirando is false cancels the repeating Magazine call.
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
                    cy.animation.AddClip(shooting_p90, "shooting_p90");
                    cy.animation.Play("shooting_p90");
                    atirando = true;
                    StartCoroutine(Atirando());
                    }
                }

                if (hit.transform.tag == "reload")
                {
                    if (!atirando && !reloading)
                    {
                    cy.animation.AddClip(reload, "reload");
                    cy.animation.Play("reload");
                    reloading = true;
                    // The full count is set immediately, and the reloading flag alone delays the
                    // next shot.
                    magazine = 50;
                    StartCoroutine(funcReload());
                    PlayerPrefs.SetInt("gunMagazine",magazine);
                    }
                }
            }

        }

        if (Input.GetMouseButtonUp(0))
        {
            Destroy((Object)balaClone);
            cy.animation.Stop("shooting_p90");
            Quaternion rotation = cy.transform.rotation;
            rotation.z = 0;
            cy.transform.rotation = rotation;
            atirando = false;
        }

        // Fifty rounds at one tick per 0.1 s reach 0 at 5.0 s and -1 at 5.1 s. Here the count is
        // clamped back to 0 and the ticks are cancelled.
        if (magazine <= -1 && !reloading)
        {
        cy.animation.Stop("shooting_p90");
        Quaternion resetRotation = cy.transform.rotation;
        resetRotation.z = 0;
        cy.transform.rotation = resetRotation;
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
        audio.clip = reloadclip;
        audio.Play();
        // Firing clicks stay refused until this two-second wait ends.
        yield return new WaitForSeconds(2.0f);
        reloading = false;
    }

    public virtual void Magazine()
    {
        magazine--;
        // cod_miniuzi and cod_mp5 write the same key, so this value is overwritten by whichever
        // runs last.
        PlayerPrefs.SetInt("gunMagazine",magazine);
        print(magazine);
        StartCoroutine(muzzleFlash());
    }

    public virtual IEnumerator muzzleFlash()
    {
        audio.clip = fire;
        audio.Play();
        // The flash is visible for 0.03 s per shot.
        muzzle_p90_position.renderer.enabled = true;
        yield return new WaitForSeconds(0.03f);
        muzzle_p90_position.renderer.enabled = false;
    }

}
