/*
 * Pauses or resumes the game by setting Time.timeScale to 0 or 1; the static and instance versions
 * do the same thing.
 */
using UnityEngine;

public class TimeCtrl : MonoBehaviour
{
    public static void GamePause()
    {
        Time.timeScale = 0;
    }

    public static void GameContinue()
    {
        Time.timeScale = 1;
    }

    public void UI_GamePause()
    {
        Time.timeScale = 0;
    }

    public void UI_GameContinue()
    {
        Time.timeScale = 1;
    }
}
