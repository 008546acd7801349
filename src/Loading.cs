/*
 * LoadScene stores the target in a static and opens the "loading" scene; that scene's Loading
 * instance then loads the stored target in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
    static string scene="003";
    public static void LoadScene(string SceneName)
    {

        scene = SceneName;
        SceneManager.LoadSceneAsync("loading");
    }
	// Use this for initialization
	void Start ()
    {
        SceneManager.LoadSceneAsync(scene);
    }

}
