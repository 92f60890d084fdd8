/*
 * Drives a weapon with a four-round magazine from mouse clicks. Each click on a "fire"-tagged
 * object fires one shot and then locks out firing for one second. A click on a "reload"-tagged
 * object plays a reload animation on balaReloading, not on bo, along with the reload sound. It
 * blocks firing for four seconds, then refills the magazine to 4 and stops that animation. Every
 * change to the count is written to PlayerPrefs under "gunMagazine".
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cod_super90 : MonoBehaviour
{

    // Define as variaveis de controle
    public GameObject bo;
    public AnimationClip shooting_super90;
    public GameObject bala;
    public GameObject posicao_bala_ak;
    public object balaClone;
    public bool atirando;
    public bool esperando;
    public AnimationClip reload;
    public bool reloading;
    public GameObject muzzle_super90;
    public GameObject muzzle_super90_position;
    public GameObject balaReloading;
    public GUIText contagem_Bala;
    public int magazine;
    public bool super90;
    public AudioClip fire;
    public AudioClip reloadclip;

    // Use this for initialization
    public virtual void Start()
    {
        atirando = false;
        reloading = false;
        magazine = 4;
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
                    // The animation runs on balaReloading, and funcReload stops it by the same
                    // clip name "reload" when the four seconds end.
                    balaReloading.animation.AddClip(reload, "reload");
                    balaReloading.animation.Play("reload");
                    reloading = true;
                    StartCoroutine_Auto(funcReload());

                }

            }

        }

        if ((Input.GetMouseButtonUp(0)))
        {
            Destroy((Object)balaClone);

            Quaternion rotation = bo.transform.rotation;
            rotation.z = 0;
            bo.transform.rotation = rotation;

            atirando = false;

        }


        if ((magazine <= -1 && reloading != true))
        {
            bo.animation.Stop("shooting_super90");
            magazine = 0;
            print(magazine);
            PlayerPrefs.SetInt("gunMagazine", magazine);
        }
    }

    public virtual IEnumerator Atirando()
    {
        // This is the same gate as the other single-shot scripts: one round per accepted click,
        // then a one-second lockout held by esperando.
        if (!atirando && !esperando && !reloading && magazine >= 1)
        {
            atirando = true;
            esperando = true;
            Magazine();
            bo.animation.AddClip(shooting_super90, "shooting_super90");
            bo.animation.Play("shooting_super90");
            yield return new WaitForSeconds(1.0f);
            atirando = false;
            esperando = false;
        }
    }

    public virtual IEnumerator funcReload()
    {
        audio.clip = reloadclip;
        audio.Play();
        // Firing stays blocked for the full 4 s. The display keeps the old count until the
        // magazine is set to 4 after the wait.
        yield return new WaitForSeconds(4.0f);
        reloading = false;
        magazine = 4;
        PlayerPrefs.SetInt("gunMagazine", magazine);
        print(magazine);
        balaReloading.animation.Stop("reload");
    }

    public virtual void Magazine()
    {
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
        muzzle_super90_position.renderer.enabled = true;
        yield return new WaitForSeconds(0.02f);
        muzzle_super90_position.renderer.enabled = false;

    }
}
