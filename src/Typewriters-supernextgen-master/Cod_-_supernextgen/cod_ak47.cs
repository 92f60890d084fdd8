/*
 * Drives a fully automatic weapon from mouse clicks. A click whose camera raycast hits an object
 * tagged "fire" starts the shooting animation and a repeating timer that spends one round every
 * 0.15 s, and releasing the button stops it. A click on a "reload"-tagged object refills the
 * magazine to 30 at once and blocks firing for one second while the reload sound plays. Every
 * change to the count is written to PlayerPrefs under "gunMagazine", which the ammo display reads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cod_ak47 : MonoBehaviour
{

    // Define as variaveis de controle
    public GameObject ba;
    public AnimationClip shooting_ak47;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_ak47;
    public GameObject muzzle_ak47_position;
    public GUIText contagem_Bala;
    public int magazine;
    public bool ak47;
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
        // Cancelling the repeating Magazine call on every frame is what ends automatic fire once
        // atirando is cleared, for example on mouse release.
        if (!atirando) CancelInvoke();

        if ((Input.GetMouseButtonDown(0)))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if ((Physics.Raycast(ray, out hit)))
            {

                // At least one round is needed to start, but the repeating timer keeps spending
                // rounds until the button is released.
                if ((hit.transform.tag == "fire") && (reloading != true) && (magazine >= 1))
                {

                    //shooting ak-47
                    ba.animation.AddClip(shooting_ak47, "shooting_ak47");
                    ba.animation.Play("shooting_ak47");
                    atirando = true;
                    StartCoroutine_Auto(Atirando());

                }

                if ((hit.transform.tag == "reload") && (atirando != true) && (reloading != true))
                {

                    ba.animation.AddClip(reload, "reload");
                    ba.animation.Play("reload");
                    reloading = true;
                    // The count is refilled before the one-second delay, so the display already
                    // shows 30 while reloading is still true.
                    magazine = 30;
                    StartCoroutine_Auto(funcReload());
                    PlayerPrefs.SetInt("gunMagazine", magazine);

                }

            }

        }

        if ((Input.GetMouseButtonUp(0)))
        {
            Destroy((Object)balaClone);
            ba.animation.Stop("shooting_ak47");

            Quaternion rotation = ba.transform.rotation;
            // Quaternion is a struct, so the raw z component is zeroed on a copy and the copy is
            // assigned back.
            rotation.z = 0;
            ba.transform.rotation = rotation;

            atirando = false;

        }



        // Automatic fire can overshoot. With 1 round left, ticks at 0.15 s and 0.30 s leave the
        // count at 0 and then -1. This block then stops the animation and the timer and sets the
        // count back to 0.
        if ((magazine <= -1 && reloading != true))
        {
            ba.animation.Stop("shooting_ak47");

            Quaternion resetRotation = ba.transform.rotation;
            resetRotation.z = 0;
            ba.transform.rotation = resetRotation;

            magazine = 0;
            print(magazine);
            CancelInvoke();
            PlayerPrefs.SetInt("gunMagazine", magazine);
        }
    }

    public virtual IEnumerator Atirando()
    {

        // The first round is spent after 0.15 s, then one more every 0.15 s, until CancelInvoke in
        // Update stops it.
        InvokeRepeating("Magazine", 0.15f, 0.15f);
        yield return new WaitForSeconds(0.5f);

    }

    public virtual IEnumerator funcReload()
    {
        audio.clip = reloadclip;
        audio.Play();
        yield return new WaitForSeconds(1.0f);
        reloading = false;
    }

    public virtual void Magazine()
    {
        magazine--;
        PlayerPrefs.SetInt("gunMagazine", magazine);
        print(magazine);
        StartCoroutine_Auto(muzzleFlash());
    }

    public virtual IEnumerator muzzleFlash()
    {

        audio.clip = fire;
        audio.Play();
        Instantiate(muzzle_ak47, muzzle_ak47_position.transform.position, muzzle_ak47_position.transform.rotation);
        muzzle_ak47_position.renderer.enabled = true;
        yield return new WaitForSeconds(0.08f);
        muzzle_ak47_position.renderer.enabled = false;

    }
}
