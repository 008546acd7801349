/*
 * Starts scene loads through Loading and resets Time.timeScale to 1. One path restores the saved
 * listener volume, and the other clears PL.loadfile first.
 */
using UnityEngine;

public class UI_loadScene : MonoBehaviour
{
    public void loadScene(string scenename)
    {
        AudioListener.volume = PlayerPrefs.GetFloat("AVolume");
        Loading.LoadScene(scenename);
        Time.timeScale = 1;
    }
    public void LoadSenneWithRestData(string scenename)
    {
        PL.loadfile = false;
        Loading.LoadScene(scenename);
        Time.timeScale = 1;
    }
}
