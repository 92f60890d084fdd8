/*
 * Shows the ammo count as "current / capacity" on every frame. The current count is read from the
 * PlayerPrefs key "gunMagazine", which the cod_ weapon scripts update, and the capacity is chosen
 * by the "gun" key.
 */
using UnityEngine;

[System.Serializable]
public class shell : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start()
    {
        guiText.text = string.Empty;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        if (PlayerPrefs.GetInt("gun") == 0)
            guiText.text = string.Empty;
        // Example: gun 1 with gunMagazine 12 shows "12 / 30". A gun value of 0 clears the text,
        // and values above 8 leave the text unchanged.
        if (PlayerPrefs.GetInt("gun") == 1)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 30";
        if (PlayerPrefs.GetInt("gun") == 2)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 7";
        if (PlayerPrefs.GetInt("gun") == 3)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 4";
        if (PlayerPrefs.GetInt("gun") == 4)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 5";
        if (PlayerPrefs.GetInt("gun") == 5)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 30";
        if (PlayerPrefs.GetInt("gun") == 6)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 30";
        if (PlayerPrefs.GetInt("gun") == 7)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 32";
        if (PlayerPrefs.GetInt("gun") == 8)
            guiText.text = PlayerPrefs.GetInt("gunMagazine") + " / 50";

    }
}
