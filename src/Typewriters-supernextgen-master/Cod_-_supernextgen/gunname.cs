/*
 * Shows the current weapon's name in the attached GUIText on every frame, chosen by the integer
 * PlayerPrefs key "gun". A value of 0 clears the text, as does a missing key, since GetInt then
 * returns 0.
 */
using UnityEngine;

[System.Serializable]
public class gunname : MonoBehaviour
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
        if (PlayerPrefs.GetInt("gun") == 1)
            guiText.text = "AK-47";
        if (PlayerPrefs.GetInt("gun") == 2)
            guiText.text = "Desert Eagle";
        if (PlayerPrefs.GetInt("gun") == 3)
            guiText.text = "Benelli Super 90";
        if (PlayerPrefs.GetInt("gun") == 4)
            guiText.text = "M40";
        if (PlayerPrefs.GetInt("gun") == 5)
            guiText.text = "MP5";
        if (PlayerPrefs.GetInt("gun") == 6)
            guiText.text = "M14";
        if (PlayerPrefs.GetInt("gun") == 7)
            guiText.text = "Mini-Uzi";
        // Values outside 0 to 8 match no branch and leave the previous text showing.
        if (PlayerPrefs.GetInt("gun") == 8)
            guiText.text = "P90";
    }
}
