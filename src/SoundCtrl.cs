/*
 * Toggles global audio between muted and full volume from a UI button, saves the choice to
 * PlayerPrefs, and shows a localized label followed by the app version.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundCtrl : MonoBehaviour
{
    public Sprite On;
    public Sprite Off;
    public Image img;
    public Text versiontext;
    public void UI_VolumeCtrl()
    {
        if (AudioListener.volume > 0)
        {
            AudioListener.volume = 0;
            img.sprite = Off;
        }
        else
        {
            AudioListener.volume = 1;
            img.sprite = On;
        }
        PlayerPrefs.SetFloat("AVolume", AudioListener.volume);
    }


    void Start()
    {
        // GetFloat returns 0 when the key was never saved, so a first launch starts muted.
        if (PlayerPrefs.GetFloat("AVolume") == 0)
        {
            img.sprite = Off;
            AudioListener.volume = 0;
        }
        versiontext.text = Data.languages[Language.LanguageID].ch[5] + Application.version;
    }
}
